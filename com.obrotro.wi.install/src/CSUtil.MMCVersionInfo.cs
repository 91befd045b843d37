namespace com.obrotro.wi.install
{
    public partial class CSUtil
    {
        /// <summary>
        /// MMC's version information COM class, which implements IMMCVersionInfo. It exists only
        /// where MMC 3 is installed; elsewhere creating it fails.
        /// </summary>
        [System.Runtime.InteropServices.ComImportAttribute()]
        [System.Runtime.InteropServices.GuidAttribute("D6FEDB1D-CF21-4BD9-AF3B-C5468E9C6684")]
        private class MMCVersionInfo
        {
        }
    }
}

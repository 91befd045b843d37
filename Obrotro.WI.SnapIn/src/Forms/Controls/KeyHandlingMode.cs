namespace Obrotro.WI.SnapIn.Forms.Controls
{
    /// <summary>
    /// Summary for KeyHandlingMode
    /// </summary>
    public enum KeyHandlingMode
    {
        /// <summary>
        /// MMC result pane
        /// </summary>
        MmcResultPane,

        /// <summary>
        /// Dialog
        /// </summary>
        Dialog
    }
}

/*
 * Holds one option for allowing font smoothing, which is on by default.
 */
namespace Obrotro.WI.ConfigModel.Client
{
    public class ClearTypeRemotingConfiguration
    {
        internal const bool defaultAllowFontSmoothing = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClearTypeRemotingConfiguration()
        {
            this.AllowFontSmoothing = defaultAllowFontSmoothing;
        }


        public bool AllowFontSmoothing { get; set; }
    }
}

namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// Handles configuration refresh when polling is enabled.
    /// </summary>
    public class Polling
    {
        /// <summary>
        /// Defaults are false and 0 until the owner sets them.
        /// </summary>
        public Polling()
        {
        }
        /// <summary>
        /// Gets or sets whether the enumeration is refreshed regularily.
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }
        /// <summary>
        /// get or sets the period between each polling. unit is hour
        /// </summary>
        public int Period
        {
            // Period is in hours; no range is enforced here.
            get;
            set;
        }
        /// <summary>
        /// get or sets polling option is user settable.
        /// </summary>
        public bool Modifiable
        {
            get;
            set;
        }
    }
}

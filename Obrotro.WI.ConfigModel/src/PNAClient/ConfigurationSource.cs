namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// Handles configuration source Url.
    /// </summary>
    public class ConfigurationSource
    {
        private RedirectableURL source;
        private RefreshPolicy refresh;

        /// <summary>
        /// Contructor defines the server configuration fallback & refresh option available to the administrator.
        /// </summary>
        public ConfigurationSource(PNAClientConfiguration config)
        {
            source = new RedirectableURL(config);
            refresh = new RefreshPolicy();

            // Initialize refresh policy
            refresh.OnApplicationEnumeration.Value = false;
            // Refresh on launch is on by default and refresh on enumeration is off, so the
            // regenerated configuration is still used.
            refresh.OnApplicationEnumeration.Modifiable = true;
            refresh.OnApplicationEnumeration.ForceDefault = false;
            refresh.OnApplicationLaunch.Value = true;
            refresh.OnApplicationLaunch.Modifiable = true;
            refresh.OnApplicationLaunch.ForceDefault = false;
            refresh.Poll.Enabled = false;
            refresh.Poll.Modifiable = true;
            // Period is in hours, so polling every 8 hours applies once polling is enabled.
            refresh.Poll.Period = 8; //the default val is 8 hours
        }

        /// <summary>
        /// Stores server url source and its backup path.
        /// </summary>
        public RedirectableURL Source
        {
            get
            {
                return source;
            }
        }

        /// <summary>
        /// Stores how often user interface will refresh.
        /// </summary>
        public RefreshPolicy Refresh
        {
            get
            {
                return refresh;
            }
        }
    }
}

/*
 * Concrete configuration for a WI site. On import, ParseConfiguration first resets this class's
 * sections to defaults and then hands Settings to WIConfigurationParser; export text comes from
 * WIConfigurationGenerator. Each reset creates new section objects, so references taken before a
 * re-import no longer belong to this configuration. The base class's sections, such as
 * GlobalConfig and the farm list, are not reset here.
 */
using System;
using Obrotro.WI.ConfigModel.AccountSelfService;
using Obrotro.WI.ConfigModel.Parsing;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.ConfigModel
{
	public class WIConfiguration : Configuration
	{
	    internal const bool defaultAllowCustomizeSettings = true;
        internal const bool defaultKioskMode = false;
        internal const bool defaultPassthroughURLs = false;

        /// <summary>
        /// Timeouts are counted in units of 60, giving a default of 1200 and a minimum of 60.
        /// </summary>
        internal const int webSessionTimeoutUnit = 60;
        internal const int defaultWebSessionTimeout = 20 * webSessionTimeoutUnit;
        internal const int minWebSessionTimeout = webSessionTimeoutUnit;

		/// <summary>
		/// Also sets ApplicationDeployment, whose setter is protected in the base class.
		/// MinimumWebSessionTimeout is set before the timeout, and the timeout is written straight
		/// to its field, bypassing the setter's check.
		/// </summary>
		private void InitBlock()
		{
			AllowCustomizeSettings = defaultAllowCustomizeSettings;
            KioskMode = defaultKioskMode;
            EnablePassthroughURLs = defaultPassthroughURLs;
            MinimumWebSessionTimeout = minWebSessionTimeout;
            webSessionTimeout = defaultWebSessionTimeout;
			ApplicationDeployment = new ApplicationDeploymentConfiguration();
			BrandingConfiguration = new BrandingConfiguration();
			UIConfiguration = new WIUIConfiguration();
			WorkspaceControlConfiguration = new WorkspaceControlConfiguration();
			AccountSelfServiceConfiguration = new AccountSelfServiceConfiguration();
		}

		protected internal WIConfiguration()
		{
			InitBlock();
		}

		/// <summary>
		/// ErrorLog and the base-class sections are left untouched by this reset.
		/// </summary>
		internal override void ClearConfiguration()
		{
			InitBlock();
		}

		/// <summary>
		/// The reset must come first so that keys missing from Settings fall back to defaults
		/// rather than keeping values from an earlier import.
		/// </summary>
		internal override void ParseConfiguration()
		{
			ClearConfiguration();

			WIConfigurationParser.BuildWIConfiguration(this, this.Settings);
		}

		protected override string GetConfiguration() 
		{
			return WIConfigurationGenerator.GetWIConfiguration(this);
		}

        public override SiteType Type
        {
            get { return SiteType.WI; }
        }

		public virtual BrandingConfiguration BrandingConfiguration
		{
			get { return brandingConfig; }
			set
			{
				// Null is refused with ArgumentException; the UIConfiguration setter does the
				// same.
				if (value == null)
					throw new ArgumentException();
				this.brandingConfig = value;
			}
		}

		public virtual WIUIConfiguration UIConfiguration
		{
			get { return uiConfig; }
			set
			{
				if (value == null)
					throw new ArgumentException();
				this.uiConfig = value;
			}
		}
  
		public virtual WorkspaceControlConfiguration WorkspaceControlConfiguration
		{
			get;
			private set;
		}
  
		public virtual bool AllowCustomizeSettings
		{
			get;
            set;
		}

		public virtual bool KioskMode
		{
			get;
			set;
		}
        
        public  AccountSelfServiceConfiguration AccountSelfServiceConfiguration
		{
			get;
			private set;
		}

        public bool EnablePassthroughURLs
        {
            get;
            set;
        }

        public int WebSessionTimeout
        {
            get
            {
                return this.webSessionTimeout;
            }
            set
            {
                // Values below MinimumWebSessionTimeout, which is 60, throw ArgumentException and
                // leave the old value in place; for example, 59 is refused and 60 is accepted.
                if (value >= this.MinimumWebSessionTimeout){
                    this.webSessionTimeout = value;
                }
                else{
                    throw new ArgumentException("WIConfiguration WebSessionTimeout Invalid value");
                }
            }
        }

        public int MinimumWebSessionTimeout
        {
            get;
            private set;
        }

        private BrandingConfiguration brandingConfig;
        /// <summary>
        /// Protected, so subclasses can assign it directly without the setter's null check.
        /// </summary>
        protected WIUIConfiguration uiConfig;
        /// <summary>
        /// Reset by InitBlock, so parsing text that has no timeout key falls back to the default.
        /// </summary>
        private int webSessionTimeout = defaultWebSessionTimeout;
	}
}

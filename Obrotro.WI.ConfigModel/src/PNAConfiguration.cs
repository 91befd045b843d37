namespace Obrotro.WI.ConfigModel
{
	using System;
	using Obrotro.WI.ConfigModel.PNAClient.Authentication;
	using Obrotro.WI.ConfigModel.Authentication;
	using Obrotro.WI.ConfigModel.Client;
	using Obrotro.WI.ConfigModel.Parsing;

	/// <summary>
	/// This class contains all information specific to Presentation Servers and the Obrotro PNA Client.
	/// It can be used to manipulate and examine all attributes needed to describe the
	/// contents of a Conf/<project name>Site_PNAgent.config configuration file.  The open, save, and
	/// import methods provide a mechanism for using this class to edit PtoS configuration files on
	/// disk, and for editing PtoS config data directly.  Classes that use the PtoS configuration class
	/// for editing PtoS configuration files must check for error conditions as described below.
	/// </summary>
	public class PNAConfiguration : Configuration
	{
		// Configuration file defaults for items specific to the PNAgent Plugin.
		internal const bool defaultEnableFileTypeAssociation = true;
		internal const bool defaultLocalConfigCheckDisabled = false;
		/// <summary>
		/// Used by InitBlock as the reset value for MaxRequestBytes.
		/// </summary>
		internal const int defaultMaxRequestBytes = 8360;

		/// <summary>
		/// Stays set until UpdateFromClientConfig reads it and clears it, so that every change in
		/// one pass is reported once.
		/// </summary>
		private bool modifiedDueToClientChange = false;

		internal PNAConfiguration() : base()
		{
			// Defaults are applied through InitBlock so that construction and ClearConfiguration
			// give the same state.
			InitBlock();
		}

		#region Configuration abstract methods

		/// <summary>
		/// Resets the site configuration parameters to their default values.
		/// The site settings are not affected.
		/// </summary>
		internal override void ClearConfiguration()
		{
			// Resets only the values that InitBlock sets; site settings are left as they are.
			InitBlock();
		}

		/// <summary>
		/// Populates the site configuration (not the site settings) from its saved
		/// internal format.
		/// </summary>
		internal override void ParseConfiguration()
		{
			// The values are cleared first so that anything missing from Settings falls back to
			// its default rather than keeping a stale value.
			ClearConfiguration();
			WIConfigurationParser.BuildPNAConfiguration(this, Settings);
		}

		/// <summary>
		/// Generates the internally saved format that represents the complete
		/// state of a PNAConfiguration object (both site settings and site configuration).
		/// </summary>
		protected override string GetConfiguration()
		{
			return WIConfigurationGenerator.GetPNAConfiguration(this);
		}

		#endregion

		/// <summary>
		/// Gets the enumeration value describing the type of the site.
		/// </summary>
		public override SiteType Type
		{
			get
			{
				return SiteType.PNA;
			}
		}

		/// <summary>
		/// Setting this true will cause the local configuration file check to be 
		/// disabled in all client PluginApplicationLoader.cfg files.
		/// Default value is false
		/// </summary>
		public virtual bool LocalConfigCheckDisabled { get; set; }

		#region PNAgent configuration options

		/// <summary>
		/// Maximum number of outstanding PNAgent requests
		/// Default value is 8360
		/// </summary>
		public virtual int MaxRequestBytes { get; set; }

		/// <summary>
		/// Gets and sets the client dialog box with which this configuration is associated.
		/// </summary>
		public PNAClientConfiguration ClientConfiguration { get; set; }

		/// <summary>
		/// Forces configuration options to be correct for a specified client configuration.
		/// </summary>
		/// <returns>True if options were invalid before update.</returns>
		public virtual bool UpdateFromClientConfig()
		{
			// Each authentication method may change this configuration to match the client; every
			// method runs, even after an earlier one has reported a change.
			UpdateFromClientConfig(AuthenticationConfiguration.Anonymous);
			UpdateFromClientConfig(AuthenticationConfiguration.ExplicitNDS);
			UpdateFromClientConfig(AuthenticationConfiguration.ExplicitUDP);
			UpdateFromClientConfig(AuthenticationConfiguration.SingleSignOn);
			UpdateFromClientConfig(AuthenticationConfiguration.SmartCard);
			UpdateFromClientConfig(AuthenticationConfiguration.SmartCardSingleSignOn);
			
			// Reads the flag and clears it, so a second call with nothing changed returns false.
			bool tmp = modifiedDueToClientChange;
			modifiedDueToClientChange = false;

			return tmp;
		}

		/// <summary>
		/// Controls the validity of determination of the availability of a connection via a file type
		/// association rather than an application shortcut.
		/// </summary>
		public bool EnableFileTypeAssociation { get; set; }

		/// <summary>
		/// Controls how the Web site supports the change of password facility.
		/// </summary>
		public PNAClient.Authentication.ChangePasswordMethod ChangePasswordMethod { get; set; }
		#endregion

		#region Implementation

		internal void UpdateFromClientConfig(AuthMethod method)
		{
			if (ClientConfiguration != null)
			{
				// The flag is ORed after the call so that the method always runs and an earlier
				// true is never lost.
				modifiedDueToClientChange = method.UpdateFromClientConfig(ClientConfiguration, this) || modifiedDueToClientChange;
			}
		}

		/// <summary>
		/// ApplicationDeployment is created new here, so a reset drops any previous deployment
		/// object.
		/// </summary>
		private void InitBlock()
		{
			EnableFileTypeAssociation = defaultEnableFileTypeAssociation;
			ApplicationDeployment = new ApplicationDeploymentConfiguration(this);
			// Password changes go direct only by default.
			ChangePasswordMethod = PNAClient.Authentication.ChangePasswordMethod.DIRECT_ONLY;
			EnableFileTypeAssociation = defaultEnableFileTypeAssociation;
			LocalConfigCheckDisabled = defaultLocalConfigCheckDisabled;
			MaxRequestBytes = defaultMaxRequestBytes;
		}
		#endregion
	}
}

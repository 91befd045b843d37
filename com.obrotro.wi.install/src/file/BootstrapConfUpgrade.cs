/*
 * Upgrades bootstrap configuration by changing settings in place and writing them into a template.
 * updateSettings edits a BootstrapConfiguration: it sets the configuration location every time,
 * and sets the authentication point to third-party when federation is on. writeConfiguration reads
 * the config's values and replaces template tokens with them, writing the result to destPath. If
 * updateSettings runs first, writeConfiguration writes out its values.
 */
namespace com.obrotro.wi.install.file 
{
	using System;
	using java.io;
	using java.util;
	using com.obrotro.wi.install;
	using com.obrotro.wi.install.logging;

	/// <summary> <P>This class upgrades old boostrap configuration and template files</P>. 
	/// </summary>
	public partial class BootstrapConfUpgrade
	{

		/// <summary>
		/// The private constructor stops code outside the class from creating instances, so its
		/// static methods are called directly.
		/// </summary>
		private BootstrapConfUpgrade()
		{}
		
		/// <summary> Update bootstrap settings.</summary>
		/// <param name="config">        The configuration containing the settings.
		/// </param>
        private static void updateSettings(BootstrapConfiguration config)
        {
			System.String fedEnabled = config.getPropertyValue(BootstrapConfiguration.PROP_FEDERATED);
			// The match ignores case, so "ON", "on" and "On" all turn federation on; a missing
			// Federated property counts as off.
			if (fedEnabled != null && String.Equals(fedEnabled, ConfFile.PROPVAL_ON, StringComparison.OrdinalIgnoreCase))
			{
				// This replaces any authentication point that was already read from the file.
				config.setPropertyValue(BootstrapConfiguration.PROP_AUTHENTICATION_POINT, BootstrapConfiguration.PROP_VAL_AUTH_POINT_3RDPARTY);
			}
			
			// This is set every time, replacing whatever location the old file held.
			config.setPropertyValue(BootstrapConfiguration.PROP_CONFIGURATION_LOCATION, "WebInterface.conf");
        }

		/// <summary> Write the configuration to file.
		/// 
		/// </summary>
		/// <param name="config">        The configuration to write.
		/// </param>
		/// <param name="destPath">        The destination path.
		/// </param>
		/// <param name="templatePath">        The source path.
		/// </param>
		/// <throws>  IOException </throws>
		/// <summary>            If errors occur while writing
		/// </summary>
        private static void writeConfiguration(BootstrapConfiguration config, System.String destPath, System.String templatePath)
        {
            System.String configLocation = config.getPropertyValue(BootstrapConfiguration.PROP_CONFIGURATION_LOCATION);
            System.String siteIDRoot = config.getPropertyValue(BootstrapConfiguration.PROP_SITE_ID_ROOT);
            System.String siteName = config.getPropertyValue(BootstrapConfiguration.PROP_SITE_NAME);
            System.String defaultLocale = config.getPropertyValue(BootstrapConfiguration.PROP_DEFAULT_LOCALE);
            System.String authenticationPoint = config.getPropertyValue(BootstrapConfiguration.PROP_AUTHENTICATION_POINT);
            System.String agPromptPassword = config.getPropertyValue(BootstrapConfiguration.PROP_AG_PROMPT_PASSWORD);
            System.String agAuthServiceURL = config.getPropertyValue(BootstrapConfiguration.PROP_AG_AUTH_SVC_URL);
			
            System.String inputFile = templatePath;
            System.String outputFile = destPath;
            // The template is read and written as UTF8.
            System.String inputEncoding = "UTF8";
            System.String outputEncoding = "UTF8";
			
            // Optional settings become a whole "name=value" line, such as
            // "AuthenticationPoint=3rdParty", or an empty string when absent, so the output has no
            // stray keys; substitutions run in array order over the full file text.
            new FileCustomizer(inputFile, outputFile, inputEncoding, outputEncoding, new FileCustomization[]{new TokenSubstitution("[CONFIG_LOCATION]", configLocation), new TokenSubstitution("[SITE_ID_ROOT]", siteIDRoot), new TokenSubstitution("[SITE_NAME]", siteName), new TokenSubstitution("[DEFAULT_LOCALE]", defaultLocale), new TokenSubstitution("[AUTH_POINT]", authenticationPoint != null?BootstrapConfiguration.PROP_AUTHENTICATION_POINT + "=" + authenticationPoint:""), new TokenSubstitution("[AG_PROMPT_PASSWORD]", agPromptPassword != null?BootstrapConfiguration.PROP_AG_PROMPT_PASSWORD + "=" + agPromptPassword:""), new TokenSubstitution("[AG_AUTH_SERVICE_URL]", agAuthServiceURL != null?BootstrapConfiguration.PROP_AG_AUTH_SVC_URL + "=" + agAuthServiceURL:"")}).customize();
        }
	}
}

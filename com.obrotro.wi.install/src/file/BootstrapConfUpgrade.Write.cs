namespace com.obrotro.wi.install.file
{
	using System;

	public partial class BootstrapConfUpgrade
	{
		/// <summary> Write a site's bootstrap configuration from its template; for an upgrade the
		/// old settings are brought up to date first.</summary>
		/// <throws>  SiteLibException If the file cannot be written </throws>
		public static void writeBootstrapConf(BootstrapConfiguration config, System.String destPath, System.String templatePath, bool upgrade)
		{
			if (upgrade)
			{
				updateSettings(config);
			}
			try
			{
				writeConfiguration(config, destPath, templatePath);
			}
			catch (java.io.IOException e)
			{
				throw new SiteLibException(SiteLibException.CUSTOMIZATION_FAILED, destPath + ": " + e.getMessage());
			}
		}
	}
}

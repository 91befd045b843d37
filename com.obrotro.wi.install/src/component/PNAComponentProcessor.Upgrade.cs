using System;
using File = java.io.File;
using com.obrotro.wi.install.@file;

namespace com.obrotro.wi.install.component
{
	public partial class PNAComponentProcessor
	{
		/// <summary>
		/// Writes the upgraded form of an old PNA configuration file into the new site's conf
		/// folder; the main file becomes the site's config.xml, the others keep their names.
		/// </summary>
		private void upgradePNAConfFile(ActionEnvironment actEnv, File oldConfFile, bool isMainConfigFile, String sitePath)
		{
			String newName = isMainConfigFile ? InstallConstants.DEFAULT_CLIENT_CONFIG_FILE : oldConfFile.getName();
			File newConfFile = new File(getPNAClientConfLocation(sitePath), newName);
			PNAConfUpgrade.upgradePNAConf(oldConfFile.getAbsolutePath(), newConfFile.getAbsolutePath());
		}
	}
}

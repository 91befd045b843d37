using System;
using System.Windows.Forms;
using com.obrotro.wi.install.config;
using com.obrotro.wi.install.file;
using com.obrotro.wi.install.gui;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;

namespace com.obrotro.wi.install.remote
{
	/// <summary>
	/// A registered site whose configuration is held by a remote configuration service: its
	/// bootstrap.conf names the service (servers, port, transport) instead of WebInterface.conf.
	/// </summary>
	public class RemoteSite
	{
		/// <summary>Milliseconds allowed for reaching the configuration service.</summary>
		private const int CONNECT_TIMEOUT = 5000;

		private RemoteSite()
		{
		}

		public static bool isRemoteSite(RegisteredSite site)
		{
			return getServiceSource(site) != null;
		}

		/// <summary>
		/// Whether one of the site's configuration servers accepts a connection on its port.
		/// </summary>
		public static bool isConfigAvailable(RegisteredSite site)
		{
			ServiceSource source = getServiceSource(site);
			java.util.Iterator servers = source == null ? new java.util.ArrayList().iterator() : source.getServices().iterator();
			while (servers.hasNext())
			{
				String server = (String) servers.next();
				try
				{
					using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
					{
						if (client.ConnectAsync(server, source.getServicePort()).Wait(CONNECT_TIMEOUT))
							return true;
					}
				}
				catch (Exception e)
				{
					Logger.getLogger().log(java.lang.Class.FromType(typeof(RemoteSite)), "Configuration server " + server + " of " + site.getLocation() + " cannot be reached: " + e.Message, MessageSeverity.WARNING);
				}
			}
			return false;
		}

		/// <summary>
		/// Saves the site's own configuration file, the bootstrap.conf that names its configuration
		/// service, so that the upgraded site uses the same service.
		/// </summary>
		public static void saveConfigFilesTo(RegisteredSite site, String backupLocation)
		{
			Util.copyFile(getBootstrapConfPath(site), backupLocation + "\\" + InstallConstants.BOOTSTRAP_CONF_FILE);
		}

		/// <summary>
		/// Tells the user which remote sites can be upgraded with their configuration and which
		/// cannot; true when the user chooses to stop. Nothing is shown when there are none.
		/// </summary>
		public static bool showWarningMessage(ActionEnvironment actEnv, java.util.List sitesWithConfig, java.util.List sitesWithoutConfig)
		{
			if (sitesWithConfig.isEmpty() && sitesWithoutConfig.isEmpty())
			{
				return false;
			}
			String message = actEnv.getLocalizedString("RemoteSiteWarningMessage") + "\n\n"
				+ actEnv.getLocalizedString("RemoteSitesContactable") + "\n" + list(actEnv, sitesWithConfig) + "\n"
				+ actEnv.getLocalizedString("RemoteSitesUncontactable") + "\n" + list(actEnv, sitesWithoutConfig) + "\n"
				+ actEnv.getLocalizedString("BackupConfigText");
			return MessageBox.Show(ForegroundWindowWrapper.Handle, message, actEnv.getLocalizedString("WindowTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
		}

		private static String list(ActionEnvironment actEnv, java.util.List locations)
		{
			if (locations.isEmpty())
			{
				return actEnv.getLocalizedString("RemoteSitesNoneListed") + "\n";
			}
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			java.util.Iterator it = locations.iterator();
			while (it.hasNext())
			{
				text.Append(it.next()).Append("\n");
			}
			return text.ToString();
		}

		private static String getBootstrapConfPath(RegisteredSite site)
		{
			return IISUtil.getWebappFSPath(site.getLocation()) + "\\" + InstallConstants.SITE_CONF_DIRECTORY + "\\" + InstallConstants.BOOTSTRAP_CONF_FILE;
		}

		/// <summary>
		/// The configuration service that the site's bootstrap.conf names, or null for a site with
		/// a local configuration or without a readable bootstrap.conf.
		/// </summary>
		private static ServiceSource getServiceSource(RegisteredSite site)
		{
			try
			{
				BootstrapConfiguration bootstrap = new BootstrapConfiguration(getBootstrapConfPath(site));
				String location = bootstrap.getPropertyValue(BootstrapConfiguration.PROP_CONFIGURATION_LOCATION);
				return location == null ? null : ConfigurationSourceFactory.createFromBootstrapParameterString(location);
			}
			catch (SiteLibException e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof(RemoteSite)), "No bootstrap configuration for " + site.getLocation() + ": " + e.Message, MessageSeverity.WARNING);
			}
			catch (java.lang.IllegalArgumentException e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof(RemoteSite)), "Unreadable configuration location of " + site.getLocation() + ": " + e.getMessage(), MessageSeverity.WARNING);
			}
			return null;
		}
	}
}

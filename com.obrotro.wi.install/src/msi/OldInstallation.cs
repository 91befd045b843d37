using System;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.remote;
using com.obrotro.wi.util;

namespace com.obrotro.wi.install.msi
{
	/// <summary>
	/// An earlier product installation: backs up its sites' configuration into upgrade settings,
	/// then uninstalls it and deletes what it leaves behind.
	/// </summary>
	public class OldInstallation
	{
		private String productCode;
		private String upgradeCode;
		private VersionNumber version;
		private String tempLocation;
		private String productName;

		/// <summary>
		/// The common files components of an old installation: its site files and its site tool.
		/// </summary>
		private static readonly String[] WI_COMPONENTS_TO_WIPE = { "{911F7A03-F3B1-4EF5-BAD6-170E5A2DB9E8}", "{2337EE14-FC0F-D3E8-74E6-5171CFBEF8FA}" };

		public OldInstallation()
		{}

		public virtual void setProductCode(String productCode)
		{
			this.productCode = productCode;
		}

		public virtual void setUpgradeCode(String upgradeCode)
		{
			this.upgradeCode = upgradeCode;
		}

		public virtual void setVersion(int versionMajor, int versionMinor)
		{
			version = new VersionNumber(new[] { versionMajor, versionMinor });
		}

		public virtual void setVersion(VersionNumber version)
		{
			this.version = version;
		}

		public virtual VersionNumber getVersion()
		{
			return version;
		}

		public virtual void setProductName(String productName)
		{
			this.productName = productName;
		}

		/// <summary>
		/// createTempDirectory must run first, because buildUpgDefMap backs up into tempLocation. A
		/// failure to invoke the site tool stops all remaining sites of this version, while other
		/// site errors only warn and skip that site.
		/// </summary>
		public virtual java.util.List getUpgradeDefMaps(ActionEnvironment actEnv)
		{
			// We return a List of Maps, to account for the possibility of 
			// multiple web interface sites and/or PNAgent sites installed
			java.util.ArrayList upgradeDefMaps = new java.util.ArrayList();
			// First, we need to create a temporary directory to store
			// backed-up configuration files
			createTempDirectory();
			Logger.getLogger().log(this, "Searching for installed sites for existing installation of Web Interface " + version.ToString(),
								   MessageSeverity.INFO);
			var siteIter = RegistryUtil.getRegisteredSites(version).iterator();
			while (siteIter.hasNext())
			{
				var site = (RegisteredSite)siteIter.next();
				Logger.getLogger().log(this, "Found a site at " + site.getLocation(),
									   MessageSeverity.INFO);
				try
				{
					var currentUpgradeDefMap = buildUpgDefMap(site);
					upgradeDefMaps.add(currentUpgradeDefMap);
				}
				catch (SiteLibInvocationException e)
				{
					Logger.getLogger().log(this, "Failed to invoke site tool for version " + e.getVersion() + "; " + "Problem loading " + e.getPath() + ". Upgrade of this version of Web Interface will not continue.",
										   MessageSeverity.ERROR);
					Warner.getWarner().warn(actEnv, Warner.PRODUCT_UPGRADE_FAILED, version.ToString(), productName);
					break;
				}
				catch (SiteLibException sle)
				{
					Warner.getWarner().warn(actEnv, Warner.SITE_UPGRADE_FAILED, site.getLocation().ToString(), actEnv.getLocalizedErrorMessage(sle));
				}
			}
			return upgradeDefMaps;
		}

		// (SiteLibException, SiteLibInvocationException)
		private java.util.Map buildUpgDefMap(RegisteredSite site)
		{
			var result = new java.util.HashMap();
			String siteType = site.getSiteType();
			if (!site.isMCM())
			{
				// Create a unique path underneath the temp location by site type
				// that we will back up the config to
				String backupLocation = Util.generateUniqueFilename(tempLocation + "\\" + siteType, "");
				try
				{
					System.IO.Directory.CreateDirectory(backupLocation);
				}
				catch (Exception ex)
				{
					throw new SiteLibException(SiteLibException.IO_ERROR, ex.Message);
				}

				Logger.getLogger().log(this, "Backup location: " + backupLocation, MessageSeverity.INFO);
				result.put(siteType + "Dest", site.getLocation());
				result.put("UpgradeFromVersionMajor", new java.lang.Integer(version.getComponent(0)));
				result.put("UpgradeFromVersionMinor", new java.lang.Integer(version.getComponent(1)));
				result.put("WIDefaultSite", site.isDefaultSite() ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE);
				// If this is a remote site, we need to back up the config
				// files from the remote machine
				if (RemoteSite.isRemoteSite(site) && RemoteSite.isConfigAvailable(site))
				{
					try
					{
						RemoteSite.saveConfigFilesTo(site, backupLocation);
					}
					catch (java.io.IOException e)
					{
						throw new SiteLibException(SiteLibException.CONF_BACKUP_FAILED, site.getLocation().ToString());
					}
				}
				// Back up sites command: try to read the existing site configuration
				// into the temp location
				String commandLine = "-" + "r" + " \"" + siteType + "Current" + "=" +
									 site.getLocation() + "," + siteType + "BackupConfPath" + "=" + backupLocation + "\"";
				var tool = new RemoteSiteTool(version);
				// 0 = success, anything else is an error
				int ret = tool.runCommand(commandLine);
				if (ret != 0)
				{
					Logger.getLogger().log(this, "Site tool for version " + version + " returned an error code of " + ret,
										   MessageSeverity.ERROR);
					throw new SiteLibException(SiteLibException.REMOTE_SITE_TOOL_FAILED);
				}
				// MSI allows only one PNAgent Site
				if (siteType.Equals("PNA", StringComparison.OrdinalIgnoreCase))
				{
					result.put("OldPNAConfPath", backupLocation);
				}
				// We set the OldConfPath and OldBootstrapConfPath to the same
				// location if we back up the site, as both of these files will
				// be backed up into the same temporary location
				// Old conf path(s)
				result.put(siteType + "OldConfPath", backupLocation);

				// Old bootstrap conf path(s)
				result.put(siteType + "OldBootstrapConfPath", backupLocation);
			}
			return result;
		}

		public virtual void createTempDirectory()
		{
			try
			{
				tempLocation = Util.generateUniqueFilename(System.IO.Path.GetTempPath() + "\\" + com.ms.vjsharp.lang.ObjectImpl.getClass(this).getName() + "_" + productCode,
														   "");
				System.IO.Directory.CreateDirectory(tempLocation);
			}
			catch (Exception ex)
			{
				throw new SiteLibException(SiteLibException.IO_ERROR, ex.Message);
			}
		}

		public virtual void uninstallOldProduct(ActionEnvironment actEnv)
		{
			// Paths are collected before the uninstall, because after removal the installer can no
			// longer report the component paths.
			String[] pathsToWipe = getPathsToWipe();
			// MSI sequence starts here...
			uninstallMSIProduct(actEnv);
			//Remove the Web Interface Registry Tree for this version
			wipePaths(pathsToWipe);
			// The registry key is deleted only after the uninstall has been attempted and the
			// paths wiped; a failed uninstall only warns, so this step still runs.
			RegistryUtil.deleteWISubKey(version);
		}

		private String[] getPathsToWipe()
		{
			java.util.List pathsToWipe = new java.util.ArrayList();
			// First, add the components we obtain by querying Windows Installer
			int i;
			for (i = 0; i < WI_COMPONENTS_TO_WIPE.Length; i++)
			{
				String componentPath = InstallUtils.getComponentPath(productCode, WI_COMPONENTS_TO_WIPE[i]);
				if (componentPath != null)
				{
					try
					{
						if (System.IO.Directory.Exists(componentPath))
						{
							Logger.getLogger().log(this, "Got directory path to wipe " + componentPath + " from component " + WI_COMPONENTS_TO_WIPE[i],
												   MessageSeverity.INFO);
							pathsToWipe.add(componentPath);
						}
						else if (System.IO.File.Exists(componentPath))
						{
							// The path is a file path. Add the parent path, which is most likely a folder
							String parentPath = System.IO.Directory.GetParent(componentPath).FullName;
							Logger.getLogger().log(this, "Got file path to wipe " + componentPath + " from component " + WI_COMPONENTS_TO_WIPE[i] + "; adding parent path " +
														 parentPath, MessageSeverity.INFO);
							pathsToWipe.add(parentPath);
						}
						else
						{
							Logger.getLogger().log(this, "Cannot find path " + componentPath + " from component " + WI_COMPONENTS_TO_WIPE[i] + "; ignoring", MessageSeverity.INFO);
						}
					}
					catch (Exception e)
					{
						// Just keep going, ignoring the exception
						Logger.getLogger().log(this, "An error occurred: " + e.Message + "; ignoring and continuing",
											   MessageSeverity.WARNING);
						Logger.getLogger().log(this, e.StackTrace, MessageSeverity.WARNING);
					}
				}
			}
			// Next, we should get the IIS paths to the web applications
			java.util.Iterator siteIter = RegistryUtil.getRegisteredSites(version).iterator();
			while (siteIter.hasNext())
			{
				var site = (RegisteredSite)siteIter.next();
				try
				{
					pathsToWipe.add(IISUtil.getWebappFSPath(site.getLocation()));
				}
				catch (Exception e)
				{
					Logger.getLogger().log(this, "An error occurred: " + e.Message + "; ignoring and continuing",
										   MessageSeverity.WARNING);
					Logger.getLogger().log(this, e.StackTrace, MessageSeverity.WARNING);
				}
			}
			// The list may contain duplicates; deleting a path twice makes only the second attempt
			// fail, and that failure is logged and ignored.
			return (String[])pathsToWipe.toArray(new String[0]);
		}

		private void uninstallMSIProduct(ActionEnvironment actEnv)
		{
			var msiWrapper = new WebInterfaceInstallerWrapper();
			msiWrapper.setCachedMsiFile(productCode);
			msiWrapper.addProperty("REMOVE", "ALL");
			try
			{
				msiWrapper.run(false);
			}
			catch (SiteLibException e)
			{
				Warner.getWarner().warn(actEnv, Warner.CANNOT_UNINSTALL_OLD_PRODUCT);
			}
		}

		private void wipePaths(String[] pathsToWipe)
		{
			for (int i = 0; i < pathsToWipe.Length; i++)
			{
				try
				{
					Logger.getLogger().log(this, "Got path " + pathsToWipe[i] + " to delete", MessageSeverity.INFO);
					// Read-only files would make the recursive delete fail.
					CSUtil.ensureNoReadOnlyFiles(pathsToWipe[i]);
					System.IO.Directory.Delete(pathsToWipe[i], true);
				}
				catch (Exception e)
				{
					Logger.getLogger().log(this, "An error occurred: " + e.Message + "; ignoring and continuing",
										   MessageSeverity.WARNING);
					Logger.getLogger().log(this, e.StackTrace, MessageSeverity.WARNING);
				}
			}
		}

		/// <summary>
		/// Fills the two caller-supplied lists with remote site locations, split by whether their
		/// configuration is reachable.
		/// </summary>
		public virtual bool getRemoteSites(java.util.List remoteSitesWithConfig, java.util.List remoteSitesWithoutConfig)
		{
			// Returns true if there are any remote sites for this version of WI
			bool remoteSitesExist = false;
			var siteIter = RegistryUtil.getRegisteredSites(version).iterator();
			while (siteIter.hasNext())
			{
				var site = (RegisteredSite)siteIter.next();
				if (RemoteSite.isRemoteSite(site))
				{
					remoteSitesExist = true;
					if (RemoteSite.isConfigAvailable(site))
					{
						remoteSitesWithConfig.add(site.getLocation());
					}
					else
					{
						remoteSitesWithoutConfig.add(site.getLocation());
					}
				}
			}
			return remoteSitesExist;
		}

		public virtual bool hasMCMSites()
		{
			var siteIter = RegistryUtil.getRegisteredSites(version).iterator();
			while (siteIter.hasNext())
			{
				var site = (RegisteredSite)siteIter.next();
				// Check for an old MCM Site from a previous version
				if (site.isMCM())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the backup directory and everything in it, so call this only once the upgrade
		/// settings are no longer needed. A null tempLocation just logs a warning.
		/// </summary>
		public virtual void close()
		{
			try
			{
				System.IO.Directory.Delete(tempLocation, true);
			}
			catch (Exception e)
			{
				Logger.getLogger().log(this, "Could not clear out temporary location: " + e.Message, MessageSeverity.WARNING);
			}
		}

		#region java.lang.Object Methods
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		#endregion
	}
}

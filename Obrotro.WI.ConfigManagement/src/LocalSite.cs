using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.ConfigManagement
{
	/// <summary>
	/// Used to specify a website.
	/// </summary>
	public class IISSite
	{
		private int m_WebServerSiteId;
		private string m_Description;

		public IISSite(int webServerSiteId, string description)
		{
			m_WebServerSiteId = webServerSiteId;
			m_Description = description;
		}
		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		public int ID
		{
			get
			{
				return m_WebServerSiteId;
			}
		}
	}

	/// <summary>
	/// Contains information about an installed local site.
	/// </summary>
	public class LocalSite
	{
		#region CONSTANTS
		private const string SITE_REMOVE_LOG_FILE_NAME = "removesitelog.txt";
		private const string SITE_MODIFY_LOG_FILE_NAME = "modifysitelog.txt";
		private const string SITE_REPAIR_LOG_FILE_NAME = "repairsitelog.txt";
		private const string CONF_FOLDER_NAME = "conf\\";
		private const string BOOTSTRAP_FILE_NAME = "bootstrap.conf";
		#endregion

		#region FIELDS
		private Configuration m_SiteConfiguration = null;

		/// <summary>
		/// Contains all the command line arguments related to this site.
		/// </summary>
		private SiteSpecificCmdLineArgs m_CmdLineArgs;

		/// <summary>
		/// Holds the contents of the bootstrap file.
		/// </summary>
		internal BootstrapData m_BootstrapData;

		internal LocalSiteManager m_LocalSiteManager;

		internal string m_LoginURL;
		#endregion

		#region LIFETIME MANAGEMENT
		/// <summary>
		/// CONSTRUCTOR
		/// </summary>
		internal LocalSite(LocalSiteManager mgr, IISSite iisSite, string sitePath, SiteType siteType, string localPath,bool isDefaultSite)
		{
			m_LocalSiteManager = mgr;

			IISSite = iisSite;
			SitePath = sitePath;
			Type = siteType;
			LocalPath = localPath;
			IsDefaultSite = isDefaultSite;

			// LocalPath must end with a separator, because the folder name is appended directly.
			string bootstrapFilePath = LocalPath + CONF_FOLDER_NAME + BOOTSTRAP_FILE_NAME;
			StreamReader sr = new StreamReader(bootstrapFilePath);
			m_BootstrapData = new BootstrapData();
			m_BootstrapData.LoadFrom(sr);
			AuthPoint = m_BootstrapData.AuthPoint;

			m_CmdLineArgs = SiteSpecificCmdLineArgs.FromSiteType(Type);

			// Matches a path that starts with a slash or backslash, or has a colon followed later
			// by a slash, such as "C:\x\site.xml" or "\\host\share\x".
			Regex slashRE = new Regex(@"^[/\\]|:.*[/\\]");
			// A shared configuration is treated as a full path; otherwise the file name is taken
			// as relative to the conf folder.
			IsSharedConfiguration = slashRE.IsMatch(m_BootstrapData.LocalConfigurationFileName);
		}

		internal void SaveBootstrapData()
		{
			string bootstrapFilePath = LocalPath + CONF_FOLDER_NAME + BOOTSTRAP_FILE_NAME;
			// This overwrites the whole file with the current table, and SaveTo closes the writer.
			StreamWriter sw = new StreamWriter(bootstrapFilePath);
			m_BootstrapData.SaveTo(sw);
		}

		internal string GetLocalConfigPath()
		{
			string filename = m_BootstrapData.LocalConfigurationFileName;

			// A null value means the bootstrap file has no configuration location key.
			if (filename == null)
			{
				throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.LOCAL_CONFIG_NOT_FOUND));
			}

			if (!IsSharedConfiguration)
			{
				return LocalPath + CONF_FOLDER_NAME + filename;
			}
			else
			{
				return filename;
			}
		}

		internal DirectoryInfo GetLocalClientConfigPath()
		{
			string p = LocalPath + CONF_FOLDER_NAME;
			return new DirectoryInfo(p);
		}
		#endregion

		#region BOOTSTRAP ACCESSORS
		public string CompoundDisplayName
		{
			get
			{
				string dispName = DisplayName;
				if (string.IsNullOrEmpty(dispName))
				{
					// Falls back to the URL when no name is set, and the result is empty when
					// neither is available.
					dispName = LoginURL;
				}
				else
				{
					dispName = dispName.Trim();
				}

				return dispName == null ? string.Empty : dispName;
			}
			set
			{
				DisplayName = value;
			}
		}

		public AuthPoint AuthPoint
		{
			get;
			private set;
		}
		#endregion

		#region ACCESSORS
		public string LoginURL
		{
			get
			{
				// A failed lookup is swallowed and retried on the next read, because the field
				// stays null.
				if (m_LoginURL == null)
				{
					try
					{
						m_LoginURL = m_LocalSiteManager.SuggestFullURL(IISSite, SitePath);
					}
					catch
					{
					}
				}

				return m_LoginURL;
			}
		}
		#endregion

		#region PRIVATE METHODS
		public override string ToString()
		{
			return CompoundDisplayName;
		}
		#endregion

		#region HOSTING
		/// <summary>
		/// Change the web hosting. When changing a WI or custom site, may affect the WI Default Site.
		/// </summary>
		/// <param name="makeDefaultSite">Makes the site the WI Default Site, or not, regardless of including in I.I.S.</param>
		public string ChangeWebHosting(IISSite newWebSite, string newSitePath, bool makeDefaultSite)
		{
			bool virtualPathDiffers = false;
			bool iisSiteDiffers = newWebSite.ID != IISSite.ID;
			// The default-site flag only applies to WI and custom sites, so a change requested for
			// other types is ignored.
			bool widefaultSiteDiffers = ((Type == SiteType.WI) || (Type == SiteType.DAC)) && (makeDefaultSite != IsDefaultSite);
			// Trailing slashes are ignored, so "/Site/" and "/Site" count as the same path.
			if (SitePath.TrimEnd('/') != newSitePath.TrimEnd('/'))
			{
				virtualPathDiffers = true;
			}

			string output = null;
			// When nothing differs, no command is run and null is returned.
			if (virtualPathDiffers || iisSiteDiffers || widefaultSiteDiffers)
			{
				// The site specifiers and options share one quoted argument, separated by commas.
				StringBuilder cmdLine = new StringBuilder("-n \"");

				cmdLine.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));

				if (virtualPathDiffers || iisSiteDiffers)
				{
					cmdLine.Append(",");
					cmdLine.Append(CreateSiteSpecifier(m_CmdLineArgs.DestinationArg, newWebSite.ID.ToString(), newSitePath));
				}

				if (widefaultSiteDiffers)
				{
					cmdLine.Append(",WIDefaultSite=");
					cmdLine.Append(makeDefaultSite ? "Yes" : "No");
				}

				cmdLine.Append('"');

				cmdLine.Append(CreateLogFileOption(SITE_MODIFY_LOG_FILE_NAME));

				m_LocalSiteManager.Launch(cmdLine.ToString(), out output);
			}

			return output;
		}
		#endregion
		#region Uninstall

		/// <summary>
		/// Deletes the Local Site Manager protected site.
		/// </summary>
		public string Uninstall()
		{
			string output;

			StringBuilder cmdLine  = new StringBuilder("-r \"");
			cmdLine.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));
			cmdLine.Append('"');

			cmdLine.Append(CreateLogFileOption(SITE_REMOVE_LOG_FILE_NAME));

			m_LocalSiteManager.Launch(cmdLine.ToString(), out output);

			return output;
		}

		#endregion

		#region	Repair
		public string Repair()
		{
			string output;

			StringBuilder cmdLine = new StringBuilder("-m \"");
			cmdLine.Append(CreateSiteSpecifier(m_CmdLineArgs.CurrentArg));
			cmdLine.Append('"');

			cmdLine.Append(CreateLogFileOption(SITE_REPAIR_LOG_FILE_NAME));

			m_LocalSiteManager.Launch(cmdLine.ToString(), out output);

			return output;
		}
		#endregion
		#region PUBLIC PROPERTIES
		/// <summary>
		/// ID in the Local I.I.S. system. Used to uniquiely identify a site within the I.I.S. server context.
		/// </summary>
		public IISSite IISSite
		{
			get;
			internal set;
		}

		public string SitePath
		{
			get;
			internal set;
		}

		public string LocalPath
		{
			get;
			internal set;
		}

		public bool IsDefaultSite
		{
			get;
			internal set;
		}

		public SiteType Type
		{
			get;
			internal set;
		}

		public bool IsSharedConfiguration
		{
			get;
			internal set;
		}

		public string DisplayName
		{
			get
			{
				return m_BootstrapData.DisplayName;
			}
			set
			{
				m_BootstrapData.DisplayName = value;
				// Every change to the name rewrites the bootstrap file at once.
				SaveBootstrapData();
			}
		}

		public Configuration Configuration
		{
			get
			{
				// A missing or unreadable file leaves this null on every read, so the read is
				// tried again each time.
				if (m_SiteConfiguration == null)
				{
					string configData = null;
					// Attempt to read configuration. If not possible - just leave the configuration
					// blank, so that the user can create a new site configuration.
					try
					{
						string path = GetLocalConfigPath();

						if (File.Exists(path))
						{
							configData = File.ReadAllText(path, Encoding.UTF8);
						}
					}
					catch (Exception)
					{
					}

					if (configData != null)
					{
						InitializeConfiguration(configData);
					}
				}

				return m_SiteConfiguration;
			}
		}

		public DateTime? CreationDate
		{
			get
			{
				// Throws when the bootstrap file has no configuration location, unlike the
				// Configuration getter.
				string path = GetLocalConfigPath();

				if (File.Exists(path))
				{
					return File.GetCreationTime(path);
				}
				else
				{
					return null;
				}
			}
		}

		public DateTime? ModificationDate
		{
			get
			{
				string path = GetLocalConfigPath();

				if (!File.Exists(path))
				{
					return null;
				}

				DateTime siteConfigDate = File.GetLastWriteTime(path);
				
				switch (Type)
				{
					case SiteType.WI:
					case SiteType.DAC:
						return siteConfigDate;

					// For these sites the date is the later of the site and client config dates,
					// and null when the client file is missing.
					case SiteType.PNA:
						DirectoryInfo di = GetLocalClientConfigPath();
						string clientConfigFileName = di.FullName + "\\" + "config.xml";
						if (!File.Exists(clientConfigFileName))
						{
							return null;
						}

						DateTime clientConfigDate = File.GetLastWriteTime(clientConfigFileName);

						return clientConfigDate > siteConfigDate ? clientConfigDate : siteConfigDate;

					// Other site types report no date.
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Writes the site configuration to the configuration file.
		/// Throws LocalSiteManagerException.
		/// </summary>
		private void SaveSiteConfiguration()
		{
			// Nothing is written when no configuration has been loaded or created.
			if (m_SiteConfiguration != null)
			{
				// Write the configuration into the config file.
				String xmlConfig;
				m_SiteConfiguration.ExportConfiguration(out xmlConfig);
				try
				{
					File.WriteAllText(GetLocalConfigPath(), xmlConfig, Encoding.UTF8);
				}
				catch (Exception)
				{
					throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.LOCAL_CONFIG_NOT_WRITTEN));
				}
			}
		}

		/// <summary>
		/// Writes the site configuration and the client configuration (if available) to the
		/// respective configuration files.
		/// </summary>
		/// <exception cref="LocalSiteManagerException">
		/// On any category failure.
		/// </exception>
		public void SaveAllConfigurations()
		{
			SaveSiteConfiguration();

			// Is this a PNA site
			if (Type == SiteType.PNA)
			{
				SaveClientConfig();
			}
		}

		/// <summary>
		/// Initializes an empty configuration for an unconfigured site.
		/// </summary>
		/// <returns>
		/// The new configuration object.
		/// </returns>
		public Configuration CreateConfiguration()
		{
			InitializeConfiguration(null);

			return m_SiteConfiguration;
		}

		private void InitializeConfiguration(string configData)
		{
			ConfigurationFactory.ConfigType factoryInput = new ConfigurationFactory.ConfigType(Type);

			factoryInput.bootstrapAuthPoint = null;
			// The bootstrap auth point is only used to build a new, empty configuration; loaded
			// data takes its own.
			if (configData == null)
			{
				factoryInput.bootstrapAuthPoint = m_BootstrapData.AuthPoint;
			}

			factoryInput.configData = configData;
			m_SiteConfiguration = ConfigurationFactory.FromConfigType(factoryInput);

			if (m_SiteConfiguration != null)
			{
				if (Type == SiteType.PNA)
				{
					// Assumes the factory returns a PNAConfiguration for this type, because the
					// cast throws otherwise.
					InitializeClientConfig((PNAConfiguration)m_SiteConfiguration);
				}
			}
		}
		#endregion

		#region PRIVATE METHODS
		public PNAClientConfiguration CreateClientConfig()
		{
			PNAConfiguration pnaConfig = Configuration as PNAConfiguration;

			PNAClientConfiguration clientConfig = null;

			if (pnaConfig != null)
			{
				// Passing null creates a default client configuration, which is written to disk at
				// once.
				clientConfig = ConfigurationFactory.CreateClientConfiguration(pnaConfig, null);
				SaveClientConfig(clientConfig);
			}

			return clientConfig;
		}

		public PNAClientConfiguration ClientConfiguration
		{
			get
			{
				// Throws for sites whose configuration is not a PNA one, and throws a
				// NullReferenceException when no configuration exists.
				PNAConfiguration pnaConfig = (PNAConfiguration)Configuration;

				return pnaConfig.ClientConfiguration;
			}
		}

		private void SaveClientConfig()
		{
			SaveClientConfig(ClientConfiguration);
		}

		/// <summary>
		/// Uses the specified client configuration object to write the client config for this PNA site
		/// </summary>
		private void SaveClientConfig(PNAClientConfiguration clientConfig)
		{
			DirectoryInfo directoryInfo = GetLocalClientConfigPath();

			string fullName = Path.Combine(directoryInfo.FullName, "config.xml");

			string xmlConfig;
			clientConfig.ExportConfiguration(out xmlConfig);
			try
			{
				File.WriteAllText(fullName, xmlConfig, Encoding.UTF8);
			}
			catch (Exception)
			{
				throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.LOCAL_CONFIG_NOT_WRITTEN));
			}
		}

		/// <summary>
		/// Loads the client configuration of this PNA site into the site configuration, if the
		/// client config file can be read.
		/// </summary>
		internal void InitializeClientConfig(PNAConfiguration siteConfig)
		{
			DirectoryInfo directoryInfo = GetLocalClientConfigPath();
			FileInfo file = new FileInfo(directoryInfo.FullName + "\\" + "config.xml");
			String xmlConfig = null;
			try
			{
				// A missing or unreadable client file leaves the site configuration without client
				// settings.
				xmlConfig = File.ReadAllText(file.FullName, Encoding.UTF8);
			}
			catch
			{
			}

			if (xmlConfig != null)
			{
				ConfigurationFactory.CreateClientConfiguration(siteConfig, xmlConfig);
			}

		}

		/// <summary>
		/// This creates a site specifier to be used in command lines to specify this site.
		/// </summary>
		/// <param name="option">Specifies the action to take on this site.</param>
		/// <returns>The site specifier.</returns>
		private string CreateSiteSpecifier(string option, string siteId, string sitePath)
		{
			StringBuilder sb = new StringBuilder(option);
			sb.Append('=');
			sb.Append(siteId);
			sb.Append(':');
			// Produces "option=id:path", for example "WICurrent=1:/Site", with the path escaped
			// for the command line.
			sb.Append(LocalSiteManager.EscapeString(sitePath));
			return sb.ToString();

		}

		/// <summary>
		/// This creates a site specifier to be used in command lines to specify this site.
		/// </summary>
		private string CreateSiteSpecifier(string option)
		{
			return CreateSiteSpecifier(option, IISSite.ID.ToString(), SitePath);
		}

		private string CreateLogFileOption(string logfilename)
		{
			StringBuilder sb = new StringBuilder(" -g ");
			sb.Append('"');
			// The log file goes in the manager's binary folder.
			sb.Append(LocalSiteManager.EscapeString(m_LocalSiteManager.GetBinaryFolder() + "\\" + logfilename));
			sb.Append('"');
			return sb.ToString();
		}
		#endregion
	}
}

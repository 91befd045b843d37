/*
 * Describes a PNA site to the shared ComponentProcessor flow: its field prefix, event source,
 * initial request URL and timeout. On install it builds the web app and sets IIS authentication on
 * each file whose name starts with smartcard_ or integrated_. During config backup it records the
 * old PNA conf folder in the site definition under OldPNAConfPath, but only if no value is there
 * yet. customizeConfigFiles later reads that entry and either copies or upgrades the old client
 * XML files into the new site's conf folder. getConfigFiles adds those XML files to the base list.
 */
using System;
using System.IO;
using System.Collections;
using File = java.io.File;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
namespace com.obrotro.wi.install.component
{
	public partial class PNAComponentProcessor : ComponentProcessor
	{
		public const string PNA_FIELD_PREFIX = "PNA";

		public const string EVENT_SOURCE_NAME = "XenApp Services";

		private const string CONFIG_FILE_BACKUP_SUFFIX = ".bak";

		public String siteDefType;

		public SiteDefinition siteDef;

        private const int PNA_REQUEST_TIMEOUT = 120000; // 120 seconds

		public PNAComponentProcessor(String siteDefType, SiteDefinition siteDef)
		{
			this.siteDefType = siteDefType;
			this.siteDef = siteDef;
		}

		public override String getFieldPrefix()
		{
			return PNA_FIELD_PREFIX;
		}

		public override String getSiteDefType()
		{
			return siteDefType;
		}

		public override SiteDefinition getSiteDef()
		{
			return siteDef;
		}

        public override void createEmptyDirectories(String sitePath)
        {
            Directory.CreateDirectory(sitePath + "\\languages");
        }

		public virtual String getPNAClientConfLocation(String rootPath)
		{
			// For a root of C:\Sites\PNA this gives C:\Sites\PNA\conf, using the separator from
			// java.io.File.
			return rootPath + File.separator + "conf";
		}

		public override String getEventSourceName()
		{
			return EVENT_SOURCE_NAME;
		}

		public override String getInitialRequestUrl(IISLocation siteLoc)
		{
			String defaultRequestUrl = IISUtil.guessURL(siteLoc);
            String initRequestUrl = defaultRequestUrl + "/" + "enum.aspx";
			return initRequestUrl;
		}

        public override int getInitialRequestTimeout() 
        {
            return PNA_REQUEST_TIMEOUT;
        }

        /// <summary>
        /// This is left empty, so a PNA reinstall does not carry over the WIDefaultSite flag the
        /// way the web UI processor does.
        /// </summary>
        public override void populateSiteDefForReinstall(SiteDefinition siteDef)
        {
        }

        public override void setConfigBackupLocation(SiteDefinition siteDef, String backupLocation)
        {
            base.setConfigBackupLocation(siteDef, backupLocation);
            // back up the old config location of the PNA as well - we use this in customizing
            // the new PNA sites.
            if (siteDef.get("OldPNAConfPath") == null)
            {
                // The first location recorded is kept, so a later backup call cannot replace it.
                siteDef.put("OldPNAConfPath", backupLocation);                
            }
        }

        public override void setDummyConfigBackupLocation(SiteDefinition siteDef, String siteCurrentPath)
        {
            base.setDummyConfigBackupLocation(siteDef, siteCurrentPath);
            // back up the old config location of the PNA as well - we use this in customizing
            // the new PNA sites.
            if (siteDef.get("OldPNAConfPath") == null)
            {
                // This points at the conf folder under the current site path rather than at a
                // backup copy.
                siteDef.put("OldPNAConfPath", getPNAClientConfLocation(siteCurrentPath));
            }
        }

        public override void setupSiteInIIS(ActionEnvironment actEnv, IISLocation loc, String path, bool install)
        {
            if (install)
            {
                makeWebApp(actEnv, loc, path, true);

                // now set up the settings common to smartcard access.
                File[] smarts = filesStarting("smartcard_", path);
                int i;
                for (i = 0; i < smarts.Length; i++)
                {
                    // Each match becomes an IIS file location named after the file, for example
                    // smartcard_enum.aspx under loc. listFiles returns only direct children of
                    // path, so subfolders are not searched.
                    setPNSmartcardSettings("IIsWebFile", new IISLocation(loc, smarts[i].getName()));
                }
                File[] integrateds = filesStarting("integrated_", path);
                for (int j = 0; j < integrateds.Length; j++)
                {
                    setPNIntegratedSettings("IIsWebFile", new IISLocation(loc, integrateds[j].getName()));
                }
                // This blocks remote access to the serverscripts directory whether or not any
                // prefixed files were found.
                setNoRemoteAccess("IIsWebDirectory", new IISLocation(loc, "serverscripts"));
            }
        }

        public override java.util.List getExtensionsForAspNetMapping()
        {
            java.util.List exts = base.getExtensionsForAspNetMapping();
            // The extensions are added to whatever list the base class returns, and that same list
            // object is returned.
            exts.add(".xml");
            exts.add(".dtd");
            return exts;
        }

        public virtual void setPNSmartcardSettings(String type, IISLocation loc)
        {
            IISObject obj = IISObject.get(type, loc);

            // The SSL flags are set first, then AuthFlags is set to 4 whatever its earlier value.
            setCertificateLoginSSLFlags(obj);

            // set the AuthFlags to 0x000004.
            obj.setPropertyValue("AuthFlags", 4);
        }

        public virtual void setPNIntegratedSettings(String type, IISLocation loc)
        {
            IISObject obj = IISObject.get(type, loc);

            // Unlike the smartcard case, the SSL flags are left unchanged here.
            obj.setPropertyValue("AuthFlags", 4);
        }

        private File[] filesStarting(String prefix, String folderPath)
        {
            // If folderPath is not a directory, this empty array is returned.
            File[] matches = new File[0];

            File folder = new File(folderPath);

            if (folder.isDirectory())
            {
                java.io.FileFilter fileFilt = getNamePrefixFileFilter(prefix);
                matches = folder.listFiles(fileFilt);
            }

            return matches;
        }

        private java.io.FileFilter getNamePrefixFileFilter(String prefix)
        {
            // The prefix is lowered once here, and accept lowers each file name, so the match
            // ignores case: SmartCard_Login.aspx matches smartcard_.
            String lowerPrefix = prefix.ToLower();
            java.io.FileFilter fileFilt = new PNAComponentProcessor.AnonymousClassFileFilter(this, lowerPrefix);
            return fileFilt;
        }

        public class AnonymousClassFileFilter : java.io.FileFilter
        {
            public readonly String lowerPrefix;

            public virtual bool accept(File file)
            {
                // Directories are rejected even when their names match, and the comparison is
                // ordinal on the lowered strings.
                return (file.isFile() && file.getName().ToLower().StartsWith(lowerPrefix, StringComparison.Ordinal));
            }

            private PNAComponentProcessor enclosingInstance;

            public AnonymousClassFileFilter(PNAComponentProcessor enclosingInstance, String lowerPrefix)
            {
                this.enclosingInstance = enclosingInstance;
                this.lowerPrefix = lowerPrefix;
            }
        }

        public override void customizeConfigFiles(ActionEnvironment actEnv, String sitePath)
        {
            customizeBootstrapConf(actEnv, sitePath);
            customizeWebInterfaceConf(actEnv, sitePath);
            // This step reads the OldPNAConfPath value stored during backup, so it does nothing on
            // a fresh install.
            customizePNAXMLConf(actEnv, sitePath);
            customizeWebConfig(sitePath);
        }

        private void customizePNAXMLConf(ActionEnvironment actEnv, String sitePath)
        {
            String oldConfigPath = siteDef.getString("OldPNAConfPath");
            if (oldConfigPath != null) // set only in upgrade and reinstall
            {
                File oldPnaConfFile = new File(oldConfigPath);
                // listFiles returns null when the old path is not a directory, and the check below
                // handles that case and an empty folder the same way.
                File[] oldConfFiles = oldPnaConfFile.listFiles(Util.getXmlFileFilter());
                if (oldConfFiles != null && oldConfFiles.Length > 0)
                {
                    // copy the config files into the given folder path.  Upgrade the required ones.
                    if (siteDef.isUpgrade())
                    {
                        // On upgrade each file goes through upgradePNAConfFile; otherwise every
                        // file is copied byte for byte.
                        upgradePNAXMLConf(actEnv, oldConfFiles, sitePath);
                    }
                    else
                    {
                        // copy the conf files as they are.
                        for (int i = 0; i < oldConfFiles.Length; i++)
                        {
                            File oldConfFile = oldConfFiles[i];
                            // Each file keeps its name and moves to the new conf folder, so
                            // old\conf\config.xml becomes sitePath\conf\config.xml.
                            File newConfFile = new File(getPNAClientConfLocation(sitePath), oldConfFile.getName());
                            try
                            {
                                Util.copyFile(oldConfFile, newConfFile);
                            }
                            catch (java.io.IOException ioe)
                            {
                                // A failed copy ends the loop, so no later file is copied. The
                                // exception carries both absolute paths and the I/O message.
                                throw new SiteLibException(SiteLibException.CONF_COPY_FAILED, 
                                    oldConfFile.getAbsolutePath(), newConfFile.getAbsolutePath(), ioe.getMessage());
                            }
                        }
                    }
                }
            }
        }

        private void upgradePNAXMLConf(ActionEnvironment actEnv, File[] oldPNAXmlFiles, String sitePath)
        {
            // pull them into an array list and save them in sorted order
            java.util.ArrayList fileList = new java.util.ArrayList(java.util.Arrays.asList(oldPNAXmlFiles));
            // Sorting uses File's natural path ordering, so files are upgraded in a fixed order
            // and the fallback main file is stable.
            java.util.Collections.sort(fileList);
            File mainConfigFile = getMainXmlConfigFile(fileList);
            java.util.Iterator it = fileList.iterator();
            while (it.hasNext())
            {
                File currentXmlFile = (File) it.next();
                // Only one file in the list equals mainConfigFile, so only that one is upgraded as
                // the main config.
                bool isMainConfigFile = currentXmlFile.Equals(mainConfigFile);
                upgradePNAConfFile(actEnv, currentXmlFile, isMainConfigFile, sitePath);
            }
        }

        private File getMainXmlConfigFile(java.util.ArrayList pnaConfigFiles)
        {
            // The list must not be empty, since get(0) would throw. The caller checks for at least
            // one file first. The name match ignores case. For example, [a.xml, Config.XML] picks
            // Config.XML, while [a.xml, b.xml] falls back to a.xml.
            File mainXmlFile = (File) pnaConfigFiles.get(0);
            java.util.Iterator it = pnaConfigFiles.iterator();
            while (it.hasNext())
            {
                File currentXmlFile = (File) it.next();
                if ("config.xml".Equals(currentXmlFile.getName().ToLower()))
                {
                    mainXmlFile = currentXmlFile;
                    break;
                }
            }
            return mainXmlFile;
        }

        public override java.util.List getConfigFiles(String path)
        {
            java.util.List configFiles = base.getConfigFiles(path);

            File pnaClientDir = new File(getPNAClientConfLocation(path));
            // If the conf folder is missing, listFiles returns null and only the base list is
            // returned.
            File[] pnaClientXmlFiles = pnaClientDir.listFiles(Util.getXmlFileFilter());
            if (pnaClientXmlFiles != null)
            {
                configFiles.addAll(java.util.Arrays.asList(pnaClientXmlFiles));
            }
            return configFiles;
        }
	}
}

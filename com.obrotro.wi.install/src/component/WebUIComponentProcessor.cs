using System;
using System.IO;
using System.Text;
using Directory = System.IO.Directory;
using File = System.IO.File;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.@file;
namespace com.obrotro.wi.install.component
{
    public abstract class WebUIComponentProcessor:ComponentProcessor
    {
        private const string DEFAULT_DOC_FILENAME_DEFAULT = "WebInterface.htm.default";
        private const string DEFAULT_DOC_FILENAME = "WebInterface.htm";
        
         public const string EVENT_SOURCE_NAME = "Obrotro Web Interface";

        private string siteDefType;
        private SiteDefinition siteDef;

        public WebUIComponentProcessor(string siteDefType, SiteDefinition siteDef)
        {
            this.siteDefType = siteDefType;
            this.siteDef = siteDef;
        }

        public override String getSiteDefType()
        {
            return siteDefType;
        }

        public override SiteDefinition getSiteDef()
        {
            return siteDef;
        }

        public override String getEventSourceName()
        {
            return EVENT_SOURCE_NAME;
        }

        public override String getInitialRequestUrl(IISLocation siteLoc)
        {
            String defaultRequestUrl = IISUtil.guessURL(siteLoc);

            String initRequestUrl = defaultRequestUrl + "/auth/login.aspx";

            return initRequestUrl;
        }

        public override void populateSiteDefForReinstall(SiteDefinition siteDef)
        {
            IISLocation loc = (IISLocation) siteDef.get(getFieldPrefix() + "Current");
            RegisteredSite rs = RegistryUtil.getRegisteredSite(loc);
            // A site that was already the default keeps that role on reinstall unless the
            // definition sets WIDefaultSite explicitly. An explicit FALSE is left alone.
            bool isDefaultWebsite = rs != null && rs.isDefaultSite();
            bool defWebSiteSpecified = siteDef.get("WIDefaultSite") != null;
            if (isDefaultWebsite && !defWebSiteSpecified)
            {
                siteDef.put("WIDefaultSite", java.lang.Boolean.TRUE);
            }
        }

        public override void createEmptyDirectories(String sitePath)
        {
            Directory.CreateDirectory(sitePath + "\\languages");
        }

        public override void setupSiteInIIS(ActionEnvironment actEnv, IISLocation loc, String path, bool install)
        {
            if (install)
            {
                makeWebApp(actEnv, loc, path, true);
                setupDisallowedAccessPathsInIIS(loc);
            }
            // This runs on both install and reinstall, so the default-site choice is applied again
            // every time.
            setupDefaultLocationInIIS(loc);
        }

        public override java.util.List getExtensionsForAspNetMapping()
        {
            java.util.List exts = base.getExtensionsForAspNetMapping();
            // .ica is added to the base list, so those requests are mapped to ASP.NET.
            exts.add(".ica");
            return exts;
        }

        private void setupDisallowedAccessPathsInIIS(IISLocation loc)
        {
            // These folders are blocked from remote access at the IIS directory level. The paths
            // are relative to the site location.
            setNoRemoteAccess("IIsWebDirectory", new IISLocation(loc, "auth/include"));
            setNoRemoteAccess("IIsWebDirectory",new IISLocation(loc, "auth/serverscripts"));
            setNoRemoteAccess("IIsWebDirectory",new IISLocation(loc, "site/include"));
            setNoRemoteAccess("IIsWebDirectory",new IISLocation(loc, "site/serverscripts"));
        }

        private void setupDefaultLocationInIIS(IISLocation loc)
        {
            // There are three states. If WIDefaultSite is missing, nothing changes. TRUE makes the
            // site the default, and FALSE removes it. Any other value is ignored.
            Object wiDefaultSite = siteDef.get("WIDefaultSite");
            if (wiDefaultSite != null)
            {
                if (wiDefaultSite.Equals(java.lang.Boolean.TRUE))
                {
                    setDefaultDoc(loc);
                }
                else if (wiDefaultSite.Equals(java.lang.Boolean.FALSE))
                {
                    try
                    {
                        removeDefaultDoc(loc);
                    }
                    catch (SiteLibException e)
                    {
                        Logger.getLogger().log(this, "Unable to remove default doc: " + e.Message + "; continuing", MessageSeverity.WARNING);
                    }
                }
            }
        }

        /**
         * Make the site the default site for this IIS instance.  This is accomplished
         * by adding "WebInterface.htm" to the IIS default document list.
         */
        private void setDefaultDoc(IISLocation loc)
        {
            // Add "WebInterface.htm" as the first default document if not already there.

            // Get the IIS site instance property to modify the default document value
            IISObject obj = IISObject.get(IISLocation.getIISSiteRoot(loc.getSite()));

            // First set the directory browsing property  to (DirBrowse value | 0x40000000)
            int dirBrowseFlags = obj.getIntegerPropertyValue("DirBrowseFlags");
            // Setting this bit leaves the other directory browsing flags as they were. The code
            // gives no meaning for the bit, so it is only ORed in, never cleared.
            dirBrowseFlags |= 0x40000000;
            obj.setPropertyValue("DirBrowseFlags", dirBrowseFlags);

            // Now change the defaultDoc property to "WebInterface.htm," + defaultDoc property value.
            String initialDefaultDocVal = obj.getStringPropertyValue("DefaultDoc");
            StringBuilder defaultDocValBldr = new StringBuilder();


            // The list is split on commas only. Any whitespace around a name stays part of the
            // token, so " WebInterface.htm" would not match the file name.
            java.util.StringTokenizer st = new java.util.StringTokenizer(initialDefaultDocVal, ",");
            String str;
            // add "WebInterface.htm,"
            if (st.hasMoreTokens())
            {
                str = st.nextToken();
                // The first entry is handled on its own so that WebInterface.htm goes in front of
                // it. If it is already first, it is kept once and not added again. Example:
                // "a.htm,WebInterface.htm" becomes "WebInterface.htm,a.htm".
                if (!str.Equals(DEFAULT_DOC_FILENAME, StringComparison.OrdinalIgnoreCase))
                {
                    defaultDocValBldr.Append(DEFAULT_DOC_FILENAME + ",");
                }
                defaultDocValBldr.Append(str);
                if (st.hasMoreTokens())
                {
                    defaultDocValBldr.Append(",");
                }
            }
            // Later copies of WebInterface.htm are dropped, so running this again never duplicates
            // the entry.
            while (st.hasMoreTokens())
            {
                str = st.nextToken();
                if (!str.Equals(DEFAULT_DOC_FILENAME, StringComparison.OrdinalIgnoreCase))
                {
                    defaultDocValBldr.Append(str);
                    // The comma is added only if more tokens follow. If the last token is a
                    // dropped WebInterface.htm, the result keeps a trailing comma, as in
                    // "WebInterface.htm,a.htm,".
                    if (st.hasMoreTokens())
                    {
                        defaultDocValBldr.Append(",");
                    }
                }
            }
            String newDefaultDocVal = defaultDocValBldr.ToString();
            obj.setPropertyValue("DefaultDoc", newDefaultDocVal);

            // now copy the WebInterface.htm.default file into the IIS site root,
            // substituting the path of the site.
            String siteRoot = obj.getStringPropertyValue("Path");
            String source = RegistryUtil.getCommonFilesLocation() + "\\" + DEFAULT_DOC_FILENAME_DEFAULT;
            String target = siteRoot + "\\" + DEFAULT_DOC_FILENAME;
            String sourceEncoding = "UTF8";
            String targetEncoding = "UTF8";
            // The template in the common files folder is written into the site root with
            // [SITE_PATH] replaced by this site's path. The page is written over on every run.
            FileCustomizer defDocCust = new FileCustomizer(source, target, sourceEncoding, targetEncoding, new FileCustomization[] { new TokenSubstitution("[SITE_PATH]", loc.getPath()) });
            try
            {
                defDocCust.customize();
            }
            catch (java.io.IOException e)
            {
                throw new SiteLibException(SiteLibException.IO_ERROR, e.getMessage());
            }

            // The registry flag is set only after IIS and the page have been updated. If the site
            // is unregistered, the IIS changes made above stay in place when the exception is
            // thrown.
            RegisteredSite site = RegistryUtil.getRegisteredSite(loc);
            if (site != null)
            {
                site.setDefaultSite(true);
            }
            else
            {
                throw new SiteLibException(SiteLibException.INTERNAL_ERROR, loc.ToString(), "Site not registered");
            }
        }

        /**
         * Removes the site from IIS and, if it was the default site, removes
         * "WebInterface.htm" from the default document list.
         */

        public override void removeSiteFromIIS(IISLocation loc)
        {
            // The base removal runs first. Removing the default doc afterwards needs the registry
            // entry, because it reads isDefaultSite from there.
            base.removeSiteFromIIS(loc);

            try
            {
                removeDefaultDoc(loc);
            }
            catch (SiteLibException e)
            {
                Logger.getLogger().log(this, "Unable to remove default doc: " + e.Message + "; continuing", MessageSeverity.WARNING);
            }
        }

        private void removeDefaultDoc(IISLocation loc)
        {
            // Get the WI registry key for this site and ask whether it is the default site or not.
            // if it's not, then simply return, or else remove "WebInterface.htm" from the default document list.
            RegisteredSite site = RegistryUtil.getRegisteredSite(loc);
            // The list is edited only when the registry marks this site as the default. This keeps
            // other sites' use of WebInterface.htm untouched.
            if (site != null && site.isDefaultSite())
            {
                // The flag is cleared before IIS is changed. If the IIS update fails, the registry
                // already says the site is not the default.
                site.setDefaultSite(false);

                // At this point, we are sure that the site is the default site and hence now
                // we remove the entry "WebInterface.htm" from the IIS default document list.
                // Get the IIS web site instance property to modify the default document value

                IISObject obj = IISObject.get(IISLocation.getIISSiteRoot(loc.getSite()));
                String initialDefaultDocVal = obj.getStringPropertyValue("DefaultDoc");
                StringBuilder defaultDocValBldr = new StringBuilder();

                java.util.StringTokenizer st = new java.util.StringTokenizer(initialDefaultDocVal, ",");
                String str;
                // remove "WebInterface.htm"
                while (st.hasMoreTokens())
                {
                    str = st.nextToken();
                    if (!str.Equals(DEFAULT_DOC_FILENAME, StringComparison.OrdinalIgnoreCase))
                    {
                        defaultDocValBldr.Append(str);
                        // The trailing-comma case here works as it does in setDefaultDoc.
                        if (st.hasMoreTokens())
                        {
                            defaultDocValBldr.Append(",");
                        }
                    }
                }

                String newDefaultDocVal = defaultDocValBldr.ToString();
                obj.setPropertyValue("DefaultDoc", newDefaultDocVal);
            }
        }

        public override void customizeConfigFiles(ActionEnvironment actEnv, String sitePath)
        {
            customizeBootstrapConf(actEnv, sitePath);
            customizeWebInterfaceConf(actEnv, sitePath);
            localizeHtml(actEnv, sitePath);

            /*
             * default.htm gets overwritten, so it is localized from default.htm.default
             * rather than in place.
             */
            String defaultHtml = sitePath + "\\default.htm";
            localizeHtmlFile(actEnv, defaultHtml + ".default", defaultHtml);

            customizeWebConfig(sitePath);
        }
    }
}

using System;
using System.IO;

using com.obrotro.wi.install.file;
using com.obrotro.wi.install.iis;

namespace com.obrotro.wi.install.config
{
	public class ConfigUtils
	{
        /// <summary>
        /// Returns the configuration for the site's conf\WebInterface.conf under its file system
        /// path; the file is not checked for here.
        /// </summary>
        public static WIConfiguration getSiteConfiguration(IISLocation siteLoc)
        {
            //get the fs path for site(webapp)
			String webAppPath = IISUtil.getWebappFSPath(siteLoc);

			//create a path to the conf directory of the site
			String confPath	= webAppPath + Path.DirectorySeparatorChar + "conf";

			//create a path to WebInterface.conf
			String confFile = confPath + Path.DirectorySeparatorChar + "WebInterface.conf";

            return new WIConfiguration(confFile);
        }
    }
}

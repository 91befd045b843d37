/*
 * Option that must appear alone and prints one tab-separated line per site registered in the
 * registry. Each line holds the IIS location, site type, guessed URL, a version string that is the
 * same for every site, the web application's file-system path, and "Default" for the default site.
 */
using System;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install;
using Iterator = java.util.Iterator;
namespace com.obrotro.wi.install.cli
{
	public class InfoOption:Option
	{
		public InfoOption()
		{
		}
		
		public override bool mustBeOnlyOption()
		{
			return true;
		}
		
		public  override void  actOn(ActionEnvironment actEnv)
		{
			
			java.util.List regSites = RegistryUtil.getRegisteredSites();
			
			java.util.Iterator iter = regSites.iterator();
			
			while (iter.hasNext())
			{
				
				RegisteredSite site = (RegisteredSite) iter.next();
				IISLocation location = site.getLocation();
				System.String siteType = site.getSiteType();
				System.String url = IISUtil.guessURL(location);
				System.String versionInstalled = "5.3.0.34";
				System.String path = IISUtil.getWebappFSPath(location);
				
				// The trailing tab is written even when "Default" is not, so every line has six
				// fields and the last may be empty.
				OutputWriter.getOutputWriter().write(location.ToString() + "\t" + siteType + "\t" + url + "\t" + versionInstalled + "\t" + path + "\t");
				if (site.isDefaultSite())
					OutputWriter.getOutputWriter().write("Default");
				OutputWriter.getOutputWriter().writeLine();
			}
			return ;
		}
		
		public override System.String ToString()
		{
			return "Info";
		}
	}
}

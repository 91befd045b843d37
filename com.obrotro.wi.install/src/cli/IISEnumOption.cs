/*
 * Option that must appear alone and lists the IIS web servers passing serverCanHostWI, one
 * tab-separated id and description per line. A server is skipped when any virtual directory has
 * one of three marks. The marks are a Path equal to the serverappliance\web folder under the
 * system directory, an AppPoolId of StsAdminAppPool, or a custom header containing
 * MicrosoftSharePointTeamServices. Each check compares case-insensitively. An exception while
 * reading a server's children or properties ends that check as a non-match.
 */
using System;
using com.obrotro.wi.install.iis;
using Directory = java.io.File;
using Iterator = java.util.Iterator;
namespace com.obrotro.wi.install.cli
{
	public class IISEnumOption:Option
	{
		public IISEnumOption()
		{
		}
		
		public override bool mustBeOnlyOption()
		{
			return true;
		}
		
        public override void actOn(ActionEnvironment actEnv)
		{
			
			IISEnumOption _this = this;
            java.util.List webServers = IISWebServer.getAllWebServers();
			
			java.util.Iterator iter = webServers.iterator();
			
			while (iter.hasNext())
			{
				IISWebServer webServer = (IISWebServer) iter.next();
				
				if (_this.serverCanHostWI(webServer))
					OutputWriter.getOutputWriter().writeLine(webServer.getId() + "\t" + webServer.getDescription());
			}
		}
		
		public override System.String ToString()
		{
			return "IISEnum";
		}
		
		private bool serverCanHostWI(IISWebServer webServer)
		{
			
			IISEnumOption _this = this;
			// A server qualifies only when all three checks return false. For example, a server
			// with one plain directory and one directory in StsAdminAppPool is excluded.
			return _this.isIISAdminSite(webServer) || _this.isWSSAdminSite(webServer) || _this.isWSSSite(webServer) ? false : true;
		}
		
		private bool isIISAdminSite(IISObject iisObj)
		{
			// On a typical system this is C:\Windows\system32\serverappliance\web. The comparison
			// below uses equality, so a directory under a subfolder of this path does not match.
			System.String iisAdminDir = System.Environment.SystemDirectory + Directory.separator + "serverappliance" + Directory.separator + "web";
			
			try
			{
                java.util.Iterator iter = iisObj.getChildren("IIsWebVirtualDir").iterator();
				
				while (iter.hasNext())
				{
					IISObject iisVDir = (IISObject) iter.next();
					
					System.String webPath = iisVDir.getStringPropertyValue("Path");
					
					if (webPath.ToLower().Equals(((System.String) iisAdminDir.ToLower())))
					{
						return true;
					}
				}
			}
			catch (System.Exception e)
			{
			}
			
			return false;
		}
		
		private bool isWSSAdminSite(IISObject iisObj)
		{
			System.String wssAdminAppPool = "StsAdminAppPool";
			
			try
			{
				java.util.Iterator iter = iisObj.getChildren("IIsWebVirtualDir").iterator();
				
				while (iter.hasNext())
				{
					IISObject iisVDir = (IISObject) iter.next();
					
					System.String appPool = iisVDir.getStringPropertyValue("AppPoolId");
					
					// Equality after lowercasing, so "stsadminapppool" also matches.
					if (appPool.ToLower().Equals(((System.String) wssAdminAppPool.ToLower())))
					{
						return true;
					}
				}
			}
			catch (System.Exception e)
			{
			}
			
			return false;
		}
		
		private bool isWSSSite(IISObject iisObj)
		{
			System.String wssHeader = "MicrosoftSharePointTeamServices";
			
			try
			{
				java.util.Iterator iter = iisObj.getChildren("IIsWebVirtualDir").iterator();
				
				while (iter.hasNext())
				{
					IISObject iisVDir = (IISObject) iter.next();
					
					System.Object[] httpCustomHeaders = iisVDir.getArrayPropertyValue("HttpCustomHeaders");
					
					// A substring test, so a full header line that carries the name together with
					// a value still matches.
					for (int i = 0; i < httpCustomHeaders.Length; i++)
					{
						if (((System.String) httpCustomHeaders[i]).ToLower().Contains(((System.String) wssHeader.ToLower())))
						{
							return true;
						}
					}
				}
			}
			catch (System.Exception e)
			{
			}
			
			return false;
		}
	}
}

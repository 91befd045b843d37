using System;
using System.IO;
using System.Collections;

using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.config;
using com.obrotro.wi.install.file;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.protocoltransition;

/*
 * Processes the following type of component:
 *
 * Web interface site component : This component is equivalent to some of the AccessPlatformComponent functionality <p>
 */

namespace com.obrotro.wi.install.component
{
	/// <summary>
	/// Handles the web interface site component, adding its folders, virtual directories, error
	/// pages, authentication flags and smart-card logon service handling on top of the shared web
	/// UI processing.
	/// </summary>
	public class WIComponentProcessor : WebUIComponentProcessor
	{
		public const string WI_FIELD_PREFIX = "WI";

		public WIComponentProcessor(string siteDefType,
			com.obrotro.wi.install.cli.SiteDefinition siteDef) : base(siteDefType, siteDef)
		{
		}

		public override string getFieldPrefix()
		{
			return WI_FIELD_PREFIX;
		}


		/// <summary>
		/// Runs before the site is removed for reinstall or move, so it reads the current site's
		/// WebInterface.conf and keeps its authentication settings in the site definition for the
		/// new install.
		/// </summary>
		public override void populateSiteDefForReinstall(com.obrotro.wi.install.cli.SiteDefinition siteDef)
		{
			base.populateSiteDefForReinstall(siteDef);

			// The current location is stored under the field prefix, so with "WI" the key is
			// "WICurrent".
			IISLocation siteLoc = (IISLocation)siteDef.get(getFieldPrefix() + "Current");

			/* Get the existing configuration */
			WIConfiguration siteConfig = ConfigUtils.getSiteConfiguration(siteLoc);

			// Create AuthPoint object with the necessary information
			AuthPoint authPointValue = new AuthPoint();
			String authPoint = siteConfig.getPropertyValue("AuthenticationPoint");
			authPointValue.setAuthPointType(authPoint);
			String agePrompt = siteConfig.getPropertyValue("AGEPromptPassword");
			authPointValue.setAGPromptPassword(agePrompt);
			String authMethod = siteConfig.getPropertyValue("AGAuthenticationMethod");
			authPointValue.setAGAuthenticationMethod(authMethod);

			siteDef.put("AuthenticationPoint", authPointValue );

			String ageAuthServiceURL = siteConfig.getPropertyValue("AGEWebServiceURL");
			siteDef.put("AGAuthServiceURL", ageAuthServiceURL );

			// If ADFS authentication is enabled, build ADFSWEbAgentConfiguration object and
			// store in Sitedef.  Object will be used later for setup.
			bool isADFS = "ADFS".Equals(authPoint, StringComparison.OrdinalIgnoreCase);
			// Only ADFS sites carry a web agent configuration worth keeping; other authentication
			// points skip the lookup entirely.
			if( isADFS == true )
			{
				addADFSFieldsForReinstall( siteDef, siteLoc );
			}
		}

		/// <summary>
		/// Reads the ADFS web agent settings from IIS and stores them under "ADFSWebAgentConfig". A
		/// missing configuration or any SiteLibException ends as CONF_BACKUP_FAILED, so a reinstall
		/// never goes on without the ADFS settings.
		/// </summary>
		private void addADFSFieldsForReinstall(com.obrotro.wi.install.cli.SiteDefinition siteDef, IISLocation siteLoc )
		{
			try
			{
				ADFSWebAgentConfiguration config = null;
	
				// IIS 7 and later keep this configuration through a different API than the older
				// metabase access.
				if( IISUtil.getIISMajorVersion() >= 7 )
				{
					config = IIS7Util.getADFSWebAgentConfig(siteLoc);
				}
				else
				{
					config = IISUtil.getADFSWebAgentConfig(siteLoc);
				}
	
				if( config != null )
				{
				    /* In the case of move, we want to store the default value for cookiePath
				       and return url, not the old value. This is to prevent a mismatch with the
					   new location */ 
                    if (isMove(siteDef))
                    {
                        // Nulled values make setup fall back to defaults derived from the new
                        // location rather than carrying the old path.
                        config.setCookiePath(null);
                        config.setReturnUrl(null);
                    }
					// Need to store the configuration, as later on the site will be removed
					siteDef.put( "ADFSWebAgentConfig", config );
				}
				else
				{
					Logger.getLogger().log( this, "addADFSFieldsForReinstall: AD FS web agent configuration was null", MessageSeverity.ERROR );
					throw new SiteLibException( SiteLibException.CONF_BACKUP_FAILED, "AD FS web agent configuration" );
				}
			}
			catch( SiteLibException e )
			{
				Logger.getLogger().log( this, "addADFSFieldsForReinstall: Error while retrieving AD FS web agent configuration", MessageSeverity.ERROR );
				throw new SiteLibException( SiteLibException.CONF_BACKUP_FAILED, "AD FS web agent configuration" );
			}
		}

		/// <summary>
		/// A move means both the current and destination locations are set and differ; a missing
		/// location on either side counts as no move.
		/// </summary>
		private bool isMove(com.obrotro.wi.install.cli.SiteDefinition siteDef)
        {
			bool isMove = false;
			IISLocation siteLoc = (IISLocation)siteDef.get(getFieldPrefix() + "Current");
			IISLocation destLoc = (IISLocation)siteDef.get(getFieldPrefix() + "Dest");
			isMove = (siteLoc == null || destLoc == null || siteLoc.Equals(destLoc)) ? false : true;
			return isMove;
		}


		/// <summary>
		/// These folders are the targets of the virtual directories created in setupSiteInIIS.
		/// </summary>
		public override void createEmptyDirectories(String sitePath)
		{
			base.createEmptyDirectories(sitePath);
			
			Directory.CreateDirectory(sitePath + "\\" + "Clients");
			Directory.CreateDirectory(sitePath + "\\clientDetection\\help");
			Directory.CreateDirectory(sitePath + "\\clientDetection\\localizedContent");
		}

		/// <summary>
		/// The virtual directories and error pages set here must match what removal takes down, or
		/// uninstall leaves them behind.
		/// </summary>
		public override void setupSiteInIIS(ActionEnvironment actEnv, IISLocation loc, String path, bool install)
		{
			base.setupSiteInIIS( actEnv, loc, path, install);
			
			// Configure IIS Virtual Directories
			//
			// NOTE!! Must keep VirtualDirectories in sync with uninstall (webuiGenericComponentProcessor's processRemove)
			//
			if (install)
			{
				Logger.getLogger().log(this, "Create Virtual directories", MessageSeverity.INFO);

				// Common Client Directory
				makeCommonVirtualDir(loc, "Clients", "Clients_common");

				// Common Help Directory
				makeCommonVirtualDir(loc, "clientDetection\\help", "wizardhelp_common");

				// Common Media Directory
				makeCommonVirtualDir(loc, "clientDetection\\media", "wizardmedia_common");

				// Mobile User agents redirect
				makeMobileRedirect(loc);
				
				// Add MIME Mapping for DMG, for mac installer.
				IISUtil.setMimeMapping(loc, ".dmg", "application/x-apple-diskimage");

				// Configure IIS Error Pages
				//
				// NOTE!! Must keep Error Pages in sync with uninstall (webuiGenericComponentProcessor's processRemove)
				//
				ArrayList errorPageFormatList = setupErrorPagesInIIS( loc, path );		//Store returned information to pass to addHTTPErrorHandlers

				// Set up HTTP Error Handlers
				IISObject siteIISObject = IISObject.get( "IIsWebDirectory", loc );
				// The list holds strings in the form "code,subcode,type,target", for example
				// "403,4,URL,/site/auth/certificateError.aspx".
				addHTTPErrorHandlers( siteIISObject, errorPageFormatList.ToArray());

				//Check whether ADFS auth is configured.  If it is, then call ADFS Sharedlib
				//code to setup ADFS support

				AuthPoint authPoint = (AuthPoint)getSiteDef().get("AuthenticationPoint");

				// A configuration saved on reinstall or an ADFS authentication point each triggers
				// ADFS setup; with a fresh ADFS install the config is null and setup receives
				// null.
				ADFSWebAgentConfiguration config = (ADFSWebAgentConfiguration)getSiteDef().get("ADFSWebAgentConfig");
				if( config != null || AuthPoint.IsADFS( getSiteDef() ) )
				{
					try
					{
						// Before IIS 7 the metabase path is used; from 7 on the newer
						// administration API is used.
						if( com.obrotro.wi.install.iis.IISUtil.getIISMajorVersion() < 7 )
						{
							com.obrotro.wi.install.iis.IISUtil.setupADFS(loc, config);
						}
						else
						{
							com.obrotro.wi.install.iis.IIS7Util.setupADFS(loc, config);
						}
					}
					catch( SiteLibException e )
					{
						// The original error detail is replaced by IIS_NO_ADFS.
						throw new SiteLibException( SiteLibException.IIS_NO_ADFS );
					}
				}

				IISObject siteIISObj = IISObject.get("IIsWebFile", 
					new IISLocation(loc, "auth/certificate.aspx"));
				// Only the certificate page gets SSL client certificate flags, and its AuthFlags
				// of 0 then turns off every other IIS authentication method for it.
				setCertificateLoginSSLFlags(siteIISObj);

				siteIISObj.setPropertyValue("AuthFlags", 0);

				IISObject siteIISObj1 = IISObject.get("IIsWebFile", 
					new IISLocation(loc, "auth/integrated.aspx"));
                
				// AuthFlags 4 allows integrated Windows authentication only; 1 on the next pages
				// allows anonymous access only.
				siteIISObj1.setPropertyValue("AuthFlags", 4);

				IISObject siteIISObj2 = IISObject.get("IIsWebFile", 
					new IISLocation(loc, "auth/agesso.aspx"));

				siteIISObj2.setPropertyValue("AuthFlags", 1);

				IISObject siteIISObj3 = IISObject.get("IIsWebFile", 
					new IISLocation(loc, "auth/agepassword.aspx"));
		       
				siteIISObj3.setPropertyValue("AuthFlags", 1);

				IISObject siteIISObj4 = IISObject.get("IIsWebFile",
					new IISLocation(loc, "auth/federated.aspx"));

				// The comparison ignores case and a missing authentication point falls to the
				// anonymous branch.
				if( authPoint != null && StringComparer.OrdinalIgnoreCase.Equals(authPoint.getAuthPointType(), "WebServer") )
				{
					// If webserver auth enabled, allow only integrated for federated.aspx
					siteIISObj4.setPropertyValue("AuthFlags", 4);
				}
				else
				{
					// Otherwise allow anonymous for federated.aspx
					siteIISObj4.setPropertyValue("AuthFlags", 1);
				}
			}
		}

		// Camino support
		public override java.util.List getExtensionsForAspNetMapping()
		{
			java.util.List arrExtensions = base.getExtensionsForAspNetMapping();
			// Adds ".rad" to the extensions that are mapped to ASP.NET.
			arrExtensions.add(".rad");

			return arrExtensions;
		}
		
		/// <summary>
		/// 403 subcodes go to the certificate error page as a URL relative to the site; 401.1 and
		/// 401.2 are served as a static file from the site's folder on disk.
		/// </summary>
		private ArrayList setupErrorPagesInIIS(IISLocation loc, String path)
		{
			String errorUrl = (new IISLocation(loc, "auth/certificateError.aspx")).getPath();
			String errorType = "URL";
			ArrayList errorPageStringList = new ArrayList();
			errorPageStringList.Add("403,4,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,5,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,7,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,12,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,13,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,15,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,16,"+errorType+","+errorUrl);
			errorPageStringList.Add("403,17,"+errorType+","+errorUrl);

			// 401 errors
			errorType = "File";
			errorUrl = path + "\\html\\accessDeniedError.html";
			errorPageStringList.Add("401,1,"+errorType+","+errorUrl);
			errorPageStringList.Add("401,2,"+errorType+","+errorUrl);
			return errorPageStringList;
		}

		/// <summary>
		/// This method localizes the default HTML files of the site.
		/// </summary>
		/// <param name="sitePath"> path of the site in the local file system
		/// </param>
		/// <exception >com.obrotro.wi.install.SiteLibException if there is any errors while generating the files
		/// </exception>
		public override void customizeConfigFiles(ActionEnvironment actEnv, String sitePath)
		{
			base.customizeConfigFiles(actEnv, sitePath);
			
			// Localize default files (targeted at server config)
			String datafile = sitePath + "\\auth\\default.htm";
			// Each page is generated from its ".default" template next to it, for example
			// auth\default.htm from auth\default.htm.default.
			localizeHtmlFile( actEnv, datafile + ".default", datafile );

			datafile = sitePath + "\\loading.htm";
			localizeHtmlFile( actEnv, datafile + ".default", datafile );

			datafile = sitePath + "\\compactLoading.htm";
			localizeHtmlFile( actEnv, datafile + ".default", datafile );
 		}

		//
		// Site operation methods
		//
		public override void processCreate(ActionEnvironment actEnv, IISLocation destLoc)
		{
			base.processCreate(actEnv, destLoc);

			// Runs after the base create so the site exists before the smart-card logon service is
			// enabled for it.
			processPTSOnCreate( actEnv, destLoc );
		}


		public override void processReinstall(ActionEnvironment actEnv, IISLocation currentLoc, IISLocation destLoc)
		{
			base.processReinstall(actEnv, currentLoc, destLoc);
			
			processPTSOnCreate( actEnv, destLoc );
		}

		public override void processChange(ActionEnvironment actEnv, IISLocation currentLoc, IISLocation destLoc)
		{
			// Runs before the base change writes the new method, as it compares it with the site's.
			processPTSOnChange( actEnv, destLoc );

			base.processChange(actEnv, currentLoc, destLoc);
		}

		public override void processRemove(ActionEnvironment actEnv, IISLocation currentLoc)
		{
			// Runs before the base removal because it reads the site's WebInterface.conf, which
			// removal deletes.
			processPTSOnRemove( actEnv, currentLoc );
			
			base.processRemove(actEnv, currentLoc);
		}

		//
		// Private methods
		//
		private void processPTSOnCreate( ActionEnvironment actEnv, IISLocation siteLoc )
		{
			// If smartcard/kerberos on the remote server is enabled, enable the PTS Service on the CA
			AuthPoint authPoint = (AuthPoint)getSiteDef().get("AuthenticationPoint");
			// Only the SmartCardKerberos method, compared without case, enables the service.
			if( authPoint != null && 
				StringComparer.OrdinalIgnoreCase.Equals("SmartCardKerberos", authPoint.getAGAuthenticationMethod()) )
			{
				com.obrotro.wi.install.protocoltransition
					.ProtocolTransitionServiceManager.enableServiceForSite( actEnv, siteLoc );
			}

		}

		/// <summary>
		/// Enables or disables the service only when the method changes; a null new method, or one
		/// equal to the old one ignoring case, leaves it alone.
		/// </summary>
		private void processPTSOnChange(ActionEnvironment actEnv, IISLocation siteLoc)
		{
			String newAuthMethod = getSiteDef().getString("AGAuthenticationMethod");
			
			//Get the old auth method - ASSUMPTION - Current site will have a file called
			//WebInterface.conf with the property AGAuthenticationMethod
			WIConfiguration siteConfig = ConfigUtils.getSiteConfiguration(siteLoc);

			// This is read from the site before the change is applied, so it holds the old method.
			String oldAuthMethod = siteConfig.getPropertyValue("AGAuthenticationMethod");

			//Call the API to enable or disable the SC/K auth based on 
			//this change.
			if( newAuthMethod != null && ! StringComparer.OrdinalIgnoreCase.Equals(newAuthMethod, oldAuthMethod ) )
			{
				if( StringComparer.OrdinalIgnoreCase.Equals("SmartCardKerberos", newAuthMethod ) )
				{
					com.obrotro.wi.install.protocoltransition
						.ProtocolTransitionServiceManager.enableServiceForSite( actEnv, siteLoc );
				}
				else
				{
					com.obrotro.wi.install.protocoltransition
						.ProtocolTransitionServiceManager.disableServiceForSite( actEnv, siteLoc );
				}	
			}
					
		}

		private void processPTSOnRemove(ActionEnvironment actEnv, IISLocation siteLoc)
		{
			//Get the auth method. If it is SmartCardKerberos auth , call the site removal
			//code of PTS.
			
			//Get the old auth method - ASSUMPTION - Current site will have a file called
			//WebInterface.conf with the property AGAuthenticationMethod
			WIConfiguration siteConfig = null;
			// A missing or unreadable configuration is only a warning, so removal still goes on
			// without touching the service.
			try
			{
				siteConfig = ConfigUtils.getSiteConfiguration(siteLoc);
			}
			catch( SiteLibException e )
			{
				Logger.getLogger().log(this, "Could not obtain site configuration for " + siteLoc, MessageSeverity.WARNING );
			}

			if( siteConfig != null )
			{
				String authMethod = siteConfig.getPropertyValue("AGAuthenticationMethod");

				if( StringComparer.OrdinalIgnoreCase.Equals("SmartCardKerberos", authMethod ) )
				{
					com.obrotro.wi.install.protocoltransition
						.ProtocolTransitionServiceManager.disableServiceForSite( actEnv, siteLoc );
				}
			}
		}
	}

}

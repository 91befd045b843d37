/*--------------------------------------------------------------------------
 * Name:
 *   MPSLaunchImpl.java
 *
 * Description:
 *   Implementation of an MPSLaunch.
 */

using  System;

namespace com.obrotro.wing.core.mpssourceimpl
{
   using AppAccessMethod = com.obrotro.wing.types.AppAccessMethod;
   using AppDisplaySize = com.obrotro.wing.types.AppDisplaySize;
   using AudioQuality = com.obrotro.wing.types.AudioQuality;
   using ClientCookie = com.obrotro.wing.types.ClientCookie;
   using ClientType = com.obrotro.wing.types.ClientType;
   using ColorDepth = com.obrotro.wing.types.ColorDepth;
   using DesktopUnavailableErrorType = com.obrotro.wing.types.DesktopUnavailableErrorType;
   using EncryptionLevel = com.obrotro.wing.types.EncryptionLevel;
   using MPSConnectionConfig = com.obrotro.wing.config.MPSConnectionConfig;
   using NetConnection = com.obrotro.wing.config.MPSConnectionConfig;
   using StringUtils = com.obrotro.wing.util.StringUtils;
   using StreamingLicenseType = com.obrotro.wing.types.StreamingLicenseType;
   using MPSFarmConfig = com.obrotro.wing.config.MPSFarmConfig;
   using MPSAddressingType = com.obrotro.wing.config.MPSAddressingType;
   using XmlClientException = com.obrotro.wing.core.xmlclient.types.XmlClientException;
   using AccessStatusConverter = com.obrotro.wing.core.xmlclient.util.AccessStatusConverter;
   using NameValuePair = com.obrotro.wing.core.xmlclient.util.NameValuePair;
   using XmlClientServerName = com.obrotro.wing.core.xmlclient.types.XmlClientServerName;
   using SSLConnectionMode = com.obrotro.wing.types.SSLConnectionMode;
   using AccessTokenConverter = com.obrotro.wing.core.xmlclient.util.AccessTokenConverter;
   using AccessToken = com.obrotro.authentication.tokens.AccessToken;
   using AccessTokenAccountIdentity = com.obrotro.wing.core.xmlclient.types.AccessTokenAccountIdentity;
   using AccountIdentity = com.obrotro.authentication.AccountIdentity;
   using GuestToken = com.obrotro.authentication.tokens.GuestToken;
   using HashMap = java.util.HashMap;
   using Iterator = java.util.Iterator;
   using SessionIdAccessToken = com.obrotro.wing.core.xmlclient.types.SessionIdAccessToken;
   using MPSAuthTicket = com.obrotro.authentication.tokens.MPSAuthTicket;
   using SupportsTicketing = com.obrotro.authentication.tokens.SupportsTicketing;
   using TransactionStatusException = com.obrotro.wing.core.xmlclient.types.TransactionStatusException;
   using ArrayList = java.util.ArrayList;
   using Arrays = java.util.Arrays;
   using List = java.util.List;
   using Capability = com.obrotro.wing.core.mpssource.Capability;
   using FarmHandling = com.obrotro.wing.util.farmhandling.FarmHandling;
   using FarmFacadeListener = com.obrotro.wing.util.farmhandling.FarmFacadeListener;
   using SimpleServiceExceptionListener = com.obrotro.wing.util.farmhandling.SimpleServiceExceptionListener;
   using LocalizableString = com.obrotro.wing.util.LocalizableString;
   using NameValueStringUtils = com.obrotro.wing.util.NameValueStringUtils;

   /// <summary>
   /// Implementation of an MPSLaunch.
   /// </summary>
   public class MPSLaunchImpl : com.obrotro.wing.core.mpssource.MPSLaunch
   {
       /// <summary>
       /// Lists the two launch types as fixed instances. The private constructor keeps the set
       /// closed, and getName supplies the string that getLaunchRef passes to the farm facade.
       /// </summary>
       private class LaunchType
       {
           /// <summary>
           /// The name sent on the wire for this launch type, set once by the constructor.
           /// </summary>
           private System.String name;
           /// <summary>
           /// getLaunchRef sends this name, not the instance itself, to the farm facade.
           /// </summary>
           public virtual System.String getName()
           {
               return name;
           }
           /// <summary>
           /// The constructor is private, so ICA and RADE are the only instances and can be
           /// compared by reference.
           /// </summary>
           private LaunchType(System.String name)
           {
               this.name = name;
           }
           /// <summary>
           /// launchRemoted uses this type when it asks for a launch reference for a remote launch.
           /// </summary>
           public static readonly LaunchType ICA = new LaunchType("Ica30");
           /// <summary>
           /// launchStreamed uses this type when it asks for a launch reference for a streamed
           /// launch.
           /// </summary>
           public static readonly LaunchType RADE = new LaunchType("Program");
       }
           
       
        /// <summary>
        /// This is the ticket type asked of the farm in launchRemoted when ticketing applies.
        /// </summary>
        private const System.String TICKET_TYPE_CTX_LOGON = "CtxLogon";
        
       
        public const System.Char DOMAIN_FIELD_TICKET_ID = '\\';
        
       
        /// <summary>
        /// Logged at ERROR level with the farm name when the address reply carries no ticket tag.
        /// </summary>
        private const  System.String MSGKEY_NO_TICKETING = "MPSLaunch.Launch.TicketingNotSupported";
        /// <summary>
        /// Logged at ERROR level with the farm name when a launch reference could not be obtained
        /// but is needed.
        /// </summary>
        private const  System.String MSGKEY_NO_LAUNCH_REFS = "MPSLaunch.Launch.LaunchReferencesNotSupported";
        /// <summary>
        /// Logged at WARNING level with the resource's Obrotro.IdAtSource when a disabled resource
        /// reaches launchRemoted.
        /// </summary>
        private const  System.String MSGKEY_DISABLED_APP = "MPSLaunch.Launch.LaunchedDisabledApp";
        /// <summary>
        /// Supplies the global and farm configuration, the farm facade that runs every transaction,
        /// the name under which the caller's access token is looked up, and the static adaptor used
        /// for logging.
        /// </summary>
        private MPSSourceImpl mpsSource;
        /// <summary>
        /// Every launch is driven by this resource's attributes. They are only read here, never
        /// changed.
        /// </summary>
        private Resource resource;


        /// <summary>
        /// Both references are stored as given, with no null checks. A null value only shows up
        /// when launch first dereferences it.
        /// </summary>
        public MPSLaunchImpl(MPSSourceImpl mpsSource, Resource resource)
        {
            
            // buffer the reference to the MPSSourceImpl providing us the launch
            this.mpsSource = mpsSource;
            
            // buffer the resource metadata to launch
            this.resource = resource;
        }


        // mpsLaunch - @java.impl
        
        //
        // Launch-relevant Application Metadata Attributes.
        //
        // The following resource attributes are required in order to provide a
        // successful launch:
        //
        //       Attribute                         Attribute Type
        //   -------------------------             --------------
        //   Obrotro.MPS.AccessClient               ClientType[]        *Req
        //
        // If the launch client type uses remote access, the following
        // attributes are used for launch:
        //
        //       Attribute                         Attribute Type
        //   -------------------------             --------------
        //   Obrotro.MPS.AudioQuality               AudioQuality         *Req
        //   Obrotro.MPS.ColorDepth                 ColorDepth           *Req
        //   Obrotro.MPS.AppDisplaySize             AppDisplaySize       *Req
        //   Obrotro.MPS.Encryption                 EncryptionLevel      *Req
        //   Obrotro.MPS.Cookies                    ClientCookie[]        Opt
        //   Obrotro.MPS.SSLEnabled                 Boolean               Opt
        //	 Obrotro.MPS.AppIsDesktop			   Boolean				 Opt
        //   Obrotro.MPS.DesktopCanPowerOff		   Boolean				 Opt
        //
        // If the launch client type uses streaming, the following
        // attributes are used for launch:
        //
        //       Attribute                         Attribute Type
        //   -------------------------             --------------
        //   Obrotro.MPS.RadeExtraCmdLine           String               *Req
        //   Obrotro.MPS.RadeRunSaferLevel          String               *Req
        //   Obrotro.MPS.RadeLicenseType            StreamingLicenseType *Req
        //   Obrotro.MPS.PublisherName              String               *Req
        //   Obrotro.MPS.RadeInitialApp             String               *Req
        //   Obrotro.MPS.Cookies                    ClientCookie[]        Opt
        

        // mpsLaunch - @java.impl
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
        public virtual com.obrotro.wing.CommonAppLaunchInfo launch(java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
        {
            // A plain alias for this. Calls through it behave exactly as calls on this.
            MPSLaunchImpl _this = this;
            // Both dispatch paths below assign this variable and the third path throws, so it is
            // always set by the time return is reached.
            com.obrotro.wing.CommonAppLaunchInfo info;
            {
                // we do our own resource access type checking here since it is
                // completely source dependent.
                
                // assume they're doing a launch, so check that the resource
                // supports the requested launch client type
                java.util.List allowedClientTypeList =
                        java.util.Arrays.asList(resource.getAttributeValues("Obrotro.MPS.AccessClient"));
                // The requested client type must be one of the types published in
                // Obrotro.MPS.AccessClient. Otherwise the launch is refused before any farm call
                // is made.
                if ((!allowedClientTypeList.contains(appLaunchParams.getLaunchClientType())))
                {
                    // The exception message names the rejected client type, and the resource's
                    // Obrotro.Id is passed with it so the caller can tell which resource refused.
                    throw new com.obrotro.wing.UnsupportedResourceOperationException("Cannot launch resource using ClientType " + appLaunchParams.getLaunchClientType(), resource.getAttributeString("Obrotro.Id"));
                }
                
                // determine how to build the launch info based on the requested
                // REMOTE or STREAMING Launch

                AppAccessMethod appLaunchMethod = appLaunchParams.getLaunchClientType().getAppAccessMethod();
                // The access method comes from the requested client type, not from the resource.
                // For example, a client type whose method is STREAMING goes to launchStreamed even
                // if the resource also lists remote client types.
                if (appLaunchMethod == com.obrotro.wing.types.AppAccessMethod.STREAMING)
                {
                    // Returns a StreamedAppLaunchInfo, which launch hands back through its
                    // CommonAppLaunchInfo return type.
                    info = _this.launchStreamed(@params, env, appLaunchParams);
                } 
                else if (appLaunchMethod == com.obrotro.wing.types.AppAccessMethod.REMOTE)
                {
                    // Returns an AppLaunchInfo built from ICA attributes, address data, an
                    // optional launch reference and the chosen access token.
                    info = _this.launchRemoted(@params, env, appLaunchParams);
                } 
                else
                {
                    // Any access method other than STREAMING or REMOTE, null included, ends here
                    // even though the client-type check has already passed.
                    throw new java.lang.IllegalArgumentException("Unsupported AppAccessMethod: " + appLaunchMethod);
                }
            }
            return info;
        }


        // mpsLaunch - @java.impl
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
        private com.obrotro.wing.StreamedAppLaunchInfo launchStreamed(java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
        {
            // A plain alias for this, used for the private helper calls below.
            MPSLaunchImpl _this = this;
            // Build the common launch info, then launch the streaming app
            com.obrotro.wing.StreamedAppLaunchInfo info = new com.obrotro.wing.StreamedAppLaunchInfo();
            // Obrotro.IdAtSource is also the application name sent in the address transaction
            // further down.
            info.setInternalName((System.String)resource.getAttribute("Obrotro.IdAtSource"));
            info.setFriendlyName((System.String)resource.getAttribute("Obrotro.DisplayName"));

            // get streaming-relevant attributes
            info.setExtraCmdLine((System.String)resource.getAttribute("Obrotro.MPS.RadeExtraCmdLine"));
            // Each of these values is cast to String, so an attribute stored with another type
            // makes the cast fail here.
            info.setRunSaferLevel((System.String)resource.getAttribute("Obrotro.MPS.RadeRunSaferLevel"));
            info.setPublisherName((System.String)resource.getAttribute("Obrotro.MPS.PublisherName"));
            info.setInitialApp((System.String)resource.getAttribute("Obrotro.MPS.RadeInitialApp"));
            // The desktop viewer flag comes from global configuration, not from the resource, so
            // it is the same for every resource of this source.
            info.setShowDesktopViewer(mpsSource.getGlobalConfig().getShowDesktopViewer());
            
            // Determine the streaming license type that we are asking for. This
            // is based not only the license types provided by the service, but
            // also on whether the client has requested streaming or offline
            // launches.
            StreamingLicenseType licenseType = (com.obrotro.wing.types.StreamingLicenseType)
                    resource.getAttribute("Obrotro.MPS.RadeLicenseType");
            // If the client cannot launch offline, offline license types are lowered to their
            // online counterparts: OFFLINE becomes ONLINE and OFFLINE_STREAMING becomes
            // ONLINE_STREAMING. Any other type is kept, and so is every type when offline launch
            // is supported.
            if(! appLaunchParams.getSupportOfflineStreamingLaunch())
                {
                    if(licenseType == com.obrotro.wing.types.StreamingLicenseType.OFFLINE)
                        licenseType = com.obrotro.wing.types.StreamingLicenseType.ONLINE;
                    else if (licenseType == com.obrotro.wing.types.StreamingLicenseType.OFFLINE_STREAMING)
                        licenseType = com.obrotro.wing.types.StreamingLicenseType.ONLINE_STREAMING;
                }
            
            // This is set after the downgrade, so the launch info holds the license actually
            // requested rather than the published one.
            info.setLicenseType(licenseType);
            
            
            // get the address
            AddressInfoAndMPSService addressInfoAndMPSService = _this.getAddress(env,
		        (System.String)resource.getAttribute("Obrotro.IdAtSource"),
		        env.getClientDeviceInfo().getClientName(),
		        false /* !allowAlternate */,
		        com.obrotro.wing.config.MPSAddressingType.URI,
                        (System.String)resource.getAttribute("Obrotro.DisplayName"), null, null, null,
		        _this.filterCookies((com.obrotro.wing.types.ClientCookie[]) 
		            resource.getAttribute("Obrotro.MPS.Cookies")),
                appLaunchParams.getLaunchClientType().ToString(),
                appLaunchParams.getLaunchRetryKey());

            // The address transaction above never uses the alternate address and always asks for
            // URI addressing. It sends no host id, host id type or session id, and forwards only
            // cookies whose target is "next".
            AddressInfo addressInfo = addressInfoAndMPSService.getAddressInfo();
            // This is the service that answered the address transaction. The launch reference
            // below is requested from that same service.
            com.obrotro.wing.core.mpssource.MPSService mpsService = addressInfoAndMPSService.getMPSService();

            // get server address
            info.setPackageLocation(addressInfo.getServerAddress().getHost().ToString());

            // get the routing string for logging
            info.setRouting("WIFarm:" + resource.getAttribute("Obrotro.NameOfSource") + "," + addressInfo.getTicketTag());
			
            // obtain a launch reference for the streamed application
            System.String launchReference = null;
            // A null or empty ticket tag means the farm gave no tag for this launch. Streaming
            // cannot go on without one, so the launch fails here before any launch reference
            // transaction.
            if ((addressInfo.getTicketTag() == null) || (addressInfo.getTicketTag().Length == 0))
            {
                _this.logMessage(com.obrotro.wing.MessageType.ERROR,
                    MPSLaunchImpl.MSGKEY_NO_TICKETING,
                    mpsSource.getFarmConfig().getName());
                // The message is logged first so the farm name appears in the diagnostic log, and
                // the caller still receives a SourceIOException.
                throw new com.obrotro.wing.SourceIOException("Ticketing not supported");
            }
            
            // Streamed launches use the RADE-specific ticket time to live from farm configuration,
            // not the general one used for remote launches.
            int ticketTimeToLive = mpsSource.getFarmConfig().getRadeTicketTimeToLive();
            
            // rade-specific time to live
            launchReference = _this.getLaunchRef(env, MPSLaunchImpl.LaunchType.RADE, addressInfo.getTicketTag(), ticketTimeToLive, true, mpsService);
            
            // A null reference from the farm counts as a failure, because a streamed launch always
            // needs one.
            if (launchReference == null)
            {
                _this.logMessage(com.obrotro.wing.MessageType.ERROR,
                    MPSLaunchImpl.MSGKEY_NO_LAUNCH_REFS,
                    mpsSource.getFarmConfig().getName());
                // As with a missing tag, the logged farm name is kept in the diagnostic log while
                // the caller only sees a SourceIOException.
                throw new com.obrotro.wing.SourceIOException("RADE launch references not supported");
            }
            // The launch reference becomes the streaming launch ticket.
            info.setLaunchTicket(launchReference);
            
            // Insert the user name, domain 
            AccountIdentity userInfo = AccessTokenConverter.getRadeAccountIdentity(env.getAccessToken(mpsSource.getName()));
            // If the converter yields no identity, the user name, domain and domain type stay
            // unset and the launch still succeeds.
            if (userInfo != null)
            {
                // The account maps to the user name, the authority to the domain, and the
                // authority type to the domain type.
                info.setUserName(userInfo.getAccount());
                info.setDomain(userInfo.getAuthority());
                info.setDomainType(userInfo.getAuthorityType());
            }
            return info;
        }


        // mpsLaunch - @java.impl
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
        private com.obrotro.wing.AppLaunchInfo launchRemoted(java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
        {
            // A plain alias for this, used for the private helper calls below.
            MPSLaunchImpl _this = this;
            // add a common info to the info, so that applications can
            // be "launched" as well.
            com.obrotro.wing.AppLaunchInfo info = new com.obrotro.wing.AppLaunchInfo();

            // check the config to see whether or not we should override the client name.
            if (mpsSource.getGlobalConfig().getOverrideIcaClientname())
            {
                // If we have to override the client name, then
                // please overwrite it...
                info.setClientName(env.getClientDeviceInfo().getClientName());
                // With this flag set, the launch info carries the client name just stored.
                // Otherwise the name is left out.
                info.setIncludeClientName(true);
            }
            else
            {
                info.setIncludeClientName(false);
            }

            // set the overlayCredentialsWithTicket attribute if needed
            info.setOverlayCredentialsWithTicket(mpsSource.getGlobalConfig().getOverlayAutologonCredsWithTicket());

            // grab ICA-relevant attributes
            info.setAudioQuality((com.obrotro.wing.types.AudioQuality)resource.getAttribute("Obrotro.MPS.AudioQuality"));
            // These casts require each attribute to hold exactly the named type, or the cast fails
            // before any farm transaction.
            info.setColorDepth((com.obrotro.wing.types.ColorDepth)resource.getAttribute("Obrotro.MPS.ColorDepth"));
            info.setPublishedDisplaySize((com.obrotro.wing.types.AppDisplaySize)resource.getAttribute("Obrotro.MPS.AppDisplaySize"));
            // The published size is used twice: once as the published value, and once as the
            // display size, which starts out equal to it.
            info.setDisplaySize((com.obrotro.wing.types.AppDisplaySize)resource.getAttribute("Obrotro.MPS.AppDisplaySize"));
            info.setEncryptionLevel((com.obrotro.wing.types.EncryptionLevel) resource.getAttribute("Obrotro.MPS.Encryption"));
            info.setInternalName((System.String)resource.getAttribute("Obrotro.IdAtSource"));
            info.setFriendlyName((System.String)resource.getAttribute("Obrotro.DisplayName"));
            info.setPublisherName((System.String)resource.getAttribute("Obrotro.MPS.PublisherName")); 
            info.setNameOfSource((System.String)resource.getAttribute("Obrotro.NameOfSource"));
            // SSLEnabled defaults to false when the resource does not publish it. The SSL
            // connection mode itself comes from global configuration.
            info.setSSLEnabled(resource.getBooleanAttribute("Obrotro.MPS.SSLEnabled", false));
            info.setSSLConnectionMode(mpsSource.getGlobalConfig().getRequestClientSSLMode());
            info.setShowDesktopViewer(mpsSource.getGlobalConfig().getShowDesktopViewer());
            
            // Kept in a local because it also decides, further down, whether a launch reference
            // request is sent.
            bool appIsDesktop = resource.getBooleanAttribute("Obrotro.MPS.AppIsDesktop", false);
            info.setIsDesktop(appIsDesktop);

            // A desktop that can power off is reported as one whose restart is allowed. If the
            // attribute is absent, this defaults to false.
            bool desktopCanPowerOff = resource.getBooleanAttribute("Obrotro.MPS.DesktopCanPowerOff", false);
            info.setDesktopRestartAllowed(desktopCanPowerOff);

            // Before we attempt to do any launch, check to see whether or not the
            // launched application is actually disabled, error if it is.
            if (!resource.getBooleanAttribute("Obrotro.Enabled", true))
            {
                // Only an explicit false for Obrotro.Enabled reaches here, because a missing
                // attribute defaults to true.
                _this.logMessage(com.obrotro.wing.MessageType.WARNING, 
                            MPSLaunchImpl.MSGKEY_DISABLED_APP, 
                            resource.getAttribute("Obrotro.IdAtSource"));
                // Thrown after the ICA attributes are copied but before any farm transaction, so a
                // disabled resource never reaches the farm.
                throw new com.obrotro.wing.SourceIOException("User tried to launch a disabled application and was not caught.");
            }
            
            // Check through the parameters to see if we have anything
            // interesting to talk about.
            java.lang.Boolean overrideAlternate = null;
            // Both overrides stay null when @params is null or lacks the key.
            MPSAddressingType overrideAddressType = null;
            if (@params != null)
            {
                // "UseAlternate" must hold a java.lang.Boolean and "AddressType" an
                // MPSAddressingType. A value of any other type makes the cast fail.
                overrideAlternate = (java.lang.Boolean)@params.get("UseAlternate");
                overrideAddressType = (com.obrotro.wing.config.MPSAddressingType)@params.get("AddressType");
            }
            
            // An address type supplied by the caller wins. Otherwise the global address resolution
            // type applies.
            if (overrideAddressType == null)
            {
                overrideAddressType = mpsSource.getGlobalConfig().getMPSAddressResolutionType();
            }
            
            // Start time in milliseconds, read back after getAddress to record how long name
            // resolution took.
            long addressTransactionDuration = java.lang.System.currentTimeMillis();
            // A second plain alias for this.
            MPSLaunchImpl _this0 = this;
            // Unlike the streamed path, this call passes the caller's alternate choice (false when
            // unset), the resolved address type, and the resource's host id, host id type and
            // session id strings.
            AddressInfoAndMPSService addressInfoAndMPSService = _this0.getAddress(env,
		        (System.String)resource.getAttribute("Obrotro.IdAtSource"),
		        env.getClientDeviceInfo().getClientName(),
		        overrideAlternate != null ? overrideAlternate.booleanValue() : false,
                overrideAddressType,
                        (System.String)resource.getAttribute("Obrotro.DisplayName"),
                        resource.getAttributeString("Obrotro.MPS.HostId"),
                        resource.getAttributeString("Obrotro.MPS.HostId.Type"),
                        resource.getAttributeString("Obrotro.MPS.SessionId"), 
                        _this.filterCookies((com.obrotro.wing.types.ClientCookie[]) 
		            resource.getAttribute("Obrotro.MPS.Cookies")),
                        appLaunchParams.getLaunchClientType().ToString(),
                        appLaunchParams.getLaunchRetryKey());

            // The address info supplies the addresses copied below, the ticket tag and the
            // connection used. The service is kept so that later transactions go to the same
            // service.
            AddressInfo addressInfo = addressInfoAndMPSService.getAddressInfo();
            com.obrotro.wing.core.mpssource.MPSService mpsService = addressInfoAndMPSService.getMPSService();
            
		    // Elapsed milliseconds for the address transaction alone. If getAddress throws, no
		    // duration is recorded.
		    info.setNameResolutionDuration(java.lang.System.currentTimeMillis() - addressTransactionDuration);

            // get server address
            info.setServerAddress(addressInfo.getServerAddress());

            // get ssl address
            info.setSSLAddress(addressInfo.getSSLRelayAddress());
				
            // get CGP parameters
            info.setCGPEnabled(addressInfo.getCGPAddress() != null);
            // CGP counts as enabled exactly when the reply carries a CGP address, so the two
            // fields always agree.
            info.setCGPAddress(addressInfo.getCGPAddress());
            // The internal address is the server address's own address component, kept apart from
            // the full server address set above.
            info.setInternalServerAddress(addressInfo.getServerAddress().getAddress());
            // Records which configured connection answered, taken from the connection in the
            // address info.
            info.setMPSConnectionUsed(addressInfo.getConnection().getAddress());
            
            // Stays null unless a launch reference request is sent and answered. The value is also
            // passed on to the ticket request.
            System.String launchReference = null;
            // By default we won't require a launch reference just yet, not
            // unless we are in "Security" mode...
            bool requireLaunchReference = mpsSource.getGlobalConfig().getRequireLaunchReference();
            // Read again here because overriding the client name also decides whether a launch
            // reference request is sent.
            bool overrideIcaClientname = mpsSource.getGlobalConfig().getOverrideIcaClientname();
            System.String ticketTag = addressInfo.getTicketTag();
            // A null tag and an empty tag both count as no tag.
            bool haveTicketTag = ticketTag != null && ticketTag.Length != 0;
            bool useTicketing = mpsSource.getFarmConfig().getUseTicketing();
            AccessToken accessToken = env.getAccessToken(mpsSource.getName());
            // True only for tokens that support ticketing and have it switched on.
            bool canUseTicketing = _this.checkCanUseTicketing(accessToken);
            // Ticketing is planned only when the farm is configured for it, the server returned a
            // tag, and the token allows it.
            bool willUseTicketing = useTicketing && haveTicketTag && canUseTicketing;
		
            // Should we send a launch reference request for this launch?
            //
            // A request is sent unless the client name is overridden, no launch
            // reference is required, and the application is either not a
            // desktop or will be accessed with a ticket.
            bool sendLaunchReferenceRequest = requireLaunchReference || !overrideIcaClientname || (appIsDesktop && !willUseTicketing);

            // Example: with requireLaunchReference false and the client name overridden, a desktop
            // launched without ticketing still sends a request. A desktop launched with ticketing
            // does not, and neither does any non-desktop.
            if (sendLaunchReferenceRequest)
            {
                // Without a ticket tag no request is made. The required-reference check below then
                // decides whether that is an error.
                if (haveTicketTag) 
                {   
                    //  the identity is only sent for users that are not guests
                    int ticketTimeToLive = mpsSource.getFarmConfig().getTicketTimeToLive();
                    // Guest tokens send no identity, so getLaunchRef skips its access-token
                    // requirement for them.
                    bool sendSessionId = !(env.getAccessToken(mpsSource.getName()) is GuestToken);
                    // Remote launches use the general ticket time to live, not the RADE one.
                    launchReference = _this.getLaunchRef(env, MPSLaunchImpl.LaunchType.ICA, ticketTag, ticketTimeToLive, sendSessionId, mpsService);
                    // A null reply simply leaves the launch reference unset.
                    if (launchReference != null)
                    {
                        // Storing the reference in info is what the required-reference check below
                        // tests.
                        info.setLaunchReference(launchReference);
                    }
                }
            }

            // Now, if we're required by the policy, error out if we couldn't
            // get one.
            if (requireLaunchReference && info.getLaunchReference() == null)
            {
                // Reached when a reference is required but either there was no ticket tag, no
                // request was sent, or the farm returned null.
                _this.logMessage(com.obrotro.wing.MessageType.ERROR,
                    MPSLaunchImpl.MSGKEY_NO_LAUNCH_REFS,
                    mpsSource.getFarmConfig().getName());
                throw new com.obrotro.wing.SourceIOException("Unable to obtain launch reference");
            }
            
            // What kind of ticketing are we going to do?
            // sets the access token in the launch info as well
            if(useTicketing)
            {
                // Ticketing configured on the farm with no tag from the server is an error, even
                // when the token itself could not use ticketing.
                if(!haveTicketTag)
                {
                    // ticketing not supported on this server
                    _this.logMessage(com.obrotro.wing.MessageType.ERROR,
                                                                     MSGKEY_NO_TICKETING, 
                                                                     mpsSource.getFarmConfig().getName());
                    // Same outcome as a missing tag on the streamed path: the farm name is logged
                    // and the caller gets a SourceIOException.
                    throw new com.obrotro.wing.SourceIOException("Ticketing not supported");
                }
                
                
                // we can do ticketing with this farm, proceed
                if(canUseTicketing)
                {
                    // now we know whether or not we're supposed to be able to
                    // talk to the server with a ticket, so get a ticket for it
                    MPSAuthTicket mpsTicket = null;

                    // Start time in milliseconds for the ticket request duration.
                    long ticketTransactionDuration = java.lang.System.currentTimeMillis();
                    // Read separately from the value used for the launch reference, because it may
                    // grow below.
                    int ticketTimeToLive = mpsSource.getFarmConfig().getTicketTimeToLive();
                    // When the primary client is RADE, the RADE time to live is added on top. For
                    // example, a ticket time to live of 100 plus a RADE one of 200 gives 300, in
                    // whatever units the farm configuration uses.
                    if(appLaunchParams.getPrimaryClientType() == ClientType.RADE)
                        ticketTimeToLive += mpsSource.getFarmConfig().getRadeTicketTimeToLive();
                    
                    // launchReference may still be null here if no request was sent or none came
                    // back. The summed time to live is the one requested.
                    mpsTicket = _this.getTicket(env, MPSLaunchImpl.TICKET_TYPE_CTX_LOGON,
                        addressInfo.getTicketTag(), ticketTimeToLive, launchReference, mpsService);
                    
                    // store the returned ticket and its data 
                    TicketCache ticketCache = TicketCache.getTicketCache(env.getUserEnvironment(), mpsSource.getFarmConfig().getName(), accessToken);
                    // If there is no cache for this user environment, farm and token, the ticket
                    // is used but not stored. Otherwise the tag, ticket value and time to live are
                    // stored together.
                    if(ticketCache != null)
                        ticketCache.storeTicketAndTag(ticketTag, mpsTicket.getTicketValue(), ticketTimeToLive);
                    
                    // The duration covers both the ticket transaction and the cache store.
                    info.setTicketRequestDuration(java.lang.System.currentTimeMillis() - ticketTransactionDuration);
                    // The ticket replaces the user's token as the access token in the launch info.
                    // In every other case the original token is used.
                    info.setAccessToken(mpsTicket);
                }
                else
                    info.setAccessToken(accessToken);
            }
            else
                info.setAccessToken(accessToken);

            return info;
        }


        // mpsLaunch - @java.impl
        private bool checkCanUseTicketing(AccessToken accessToken)
        {
            // A null token fails the is test, so the result is false without attempting the cast.
            return (accessToken is SupportsTicketing) && 
                   ((SupportsTicketing)accessToken).getUseTicketing();
        }


        // mpsLaunch - @java.impl
        private com.obrotro.wing.core.xmlclient.util.NameValuePair[] filterCookies(com.obrotro.wing.types.ClientCookie[] cookies)
        {
            // Null input gives null output, while non-null input with no matching cookie gives an
            // empty array. getAddress passes either one on unchanged.
            if (cookies == null) return null;
            java.util.List cookieList = new java.util.ArrayList();
            {
                // Matching cookies keep their input order.
                for (int index = 0;index < cookies.Length;index++)
                {
                    // note, since this function is being called from entry points, we
                    // already guarantee that all are targeted to same service
                    if (System.String.Equals("next", cookies[index].getTarget(), System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the name and value are kept. The target is dropped once the cookie
                        // has been selected.
                        cookieList.add(new com.obrotro.wing.core.xmlclient.util.NameValuePair(cookies[index].getName(), cookies[index].getValue()));
                    }
                }
            }
            
            // The zero-length typed array makes toArray produce an array of NameValuePair, which
            // the cast then exposes.
            return (com.obrotro.wing.core.xmlclient.util.NameValuePair[])
                cookieList.toArray(new com.obrotro.wing.core.xmlclient.util.NameValuePair[0]);
        }


        // mpsLaunch - @java.impl
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
        private AddressInfoAndMPSService getAddress(Context env, System.String appName, System.String clientName,
            bool alternate, 
            com.obrotro.wing.config.MPSAddressingType requestedAddressType, 
            System.String friendlyName,	System.String hostId, System.String hostIdType, System.String sessionId, 
    		com.obrotro.wing.core.xmlclient.util.NameValuePair[] cookies, 
            System.String clientType,
			System.String retryKey)
        {
            // A plain alias for this, used for convertToDesktopException.
            MPSLaunchImpl _this = this;
            // Looked up under the source's name, the same key used by every transaction in this
            // class.
            com.obrotro.authentication.tokens.AccessToken accessToken = env.getAccessToken(mpsSource.getName());
            if (accessToken == null)
            {
                // A missing token stops the launch before any farm call. The exception names the
                // source and carries it, so the caller can supply a token for that source.
                throw new com.obrotro.wing.AccessTokenRequiredException("Access token required for address transaction", mpsSource.getName(), mpsSource);
            }

            {
                // Only TransactionStatusException is translated here. Other exceptions from the
                // facade pass through unchanged.
                try
                {
                    // The facade returns both the address info and the service that answered, and
                    // later transactions reuse that service.
                    return mpsSource.getFarmFacade().getAddress(env, accessToken, appName, clientName,
                            alternate, requestedAddressType, friendlyName, hostId, hostIdType, sessionId, cookies, clientType, retryKey);
                }
                catch (com.obrotro.wing.core.xmlclient.types.TransactionStatusException e)
                {
                    // throw a more specific exception here, because it will be
                    // easier to catch in the client code
                    if (e.getErrorId().Equals("UnsupportedClientType"))
                    {
                        // An "UnsupportedClientType" reply becomes the same exception type that
                        // launch throws for an unpublished client type, so callers can handle both
                        // cases alike.
                        throw new com.obrotro.wing.UnsupportedResourceOperationException("UnsupportedClientType", appName);
                    }
                    else if (e.getErrorId().Equals("Disallowed"))
                    {
                        // A "Disallowed" reply becomes a policy refusal naming the application.
                        throw new com.obrotro.wing.PolicyException("Launch disallowed", appName);
                    }
                    else if (e.getErrorId().Equals("ActiveSessionLimitReached"))
                    {
                        // An "ActiveSessionLimitReached" reply maps to a session limit exception
                        // with no message or application name.
                        throw new com.obrotro.wing.SessionLimitExceededException();
                    }
                    else
                    {
                        // Any other error id is tried first as a desktop-unavailable error through
                        // ERROR_TYPE_MAP, then as an access status error, and only then wrapped
                        // generically.
                        com.obrotro.wing.DesktopUnavailableException desktopException = _this.convertToDesktopException(e);
                        if (desktopException != null)
                        {
                            throw desktopException;
                        }
                        // A null result from the converter falls through to the generic wrapper
                        // below.
                        com.obrotro.wing.AccessTokenException accessTokenException = com.obrotro.wing.core.xmlclient.util.AccessStatusConverter.convertToException(e, "Access token exception in address transaction", accessToken, mpsSource.getName(), mpsSource, mpsSource);
                        if (accessTokenException != null)
                        {
                            throw accessTokenException;
                        }
                        // The original exception is kept as the cause.
                        throw new com.obrotro.wing.SourceIOException(e);
                    }
                }
            }
        }


        // mpsLaunch - @java.impl
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;")]
        private System.String getLaunchRef(Context ctxt, LaunchType launchType, System.String ticketTag, int timeToLive, bool sendIdentity, com.obrotro.wing.core.mpssource.MPSService mpsService)
        {
            // This try only catches TransactionStatusException. The AccessTokenRequiredException
            // thrown inside it is not caught and propagates to the caller.
            try
            {
                // Stays null when no identity is sent, so the facade call receives a null
                // attribution.
                com.obrotro.authentication.tokens.AccessToken attribution = null;
                // The client name is sent on every launch reference request, whether or not an
                // identity is sent.
                System.String client = ctxt.getClientDeviceInfo().getClientName();
        		
                if (sendIdentity)
                {
                    attribution = ctxt.getAccessToken(mpsSource.getName());
                    if (attribution == null)
                    {
                        // Raised only when an identity was requested and no token is held under
                        // the source's name.
                        throw new com.obrotro.wing.AccessTokenRequiredException("Access token required for launch reference transaction", mpsSource.getName(), mpsSource);
                    }
                }
                // Sends the launch type's name ("Ica30" or "Program"), the tag and the time to
                // live to the service that answered the address transaction.
                return mpsSource.getFarmFacade().getLaunchRef(ctxt, launchType.getName(),
                    ticketTag, timeToLive, client, attribution, mpsService);
            }
            catch (com.obrotro.wing.core.xmlclient.types.TransactionStatusException e)
            {
                // Every transaction failure here becomes a SourceIOException. Unlike getAddress
                // and getTicket, no access token conversion is tried.
                throw new com.obrotro.wing.SourceIOException(e);
            }
        }


        // mpsLaunch - @java.impl
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;")]
        private com.obrotro.authentication.tokens.MPSAuthTicket getTicket(Context env, System.String ticketType,
            System.String ticketTag, int timeToLive, System.String launchReference, com.obrotro.wing.core.mpssource.MPSService mpsService)
        {
            // Unlike getLaunchRef, a token is always required here, because it is sent as the
            // attribution for the ticket.
            com.obrotro.authentication.tokens.AccessToken attribution = env.getAccessToken(mpsSource.getName());
            if (attribution == null)
            {
                throw new com.obrotro.wing.AccessTokenRequiredException("Access token required for ticket transaction", mpsSource.getName(), mpsSource);
            }
            try
            {
                // Passes the optional launch reference and the service from the address
                // transaction to the facade.
                return mpsSource.getFarmFacade().getTicket(env, attribution, ticketType, 
                    ticketTag, timeToLive,
                    launchReference, mpsService);
            }
            catch (com.obrotro.wing.core.xmlclient.types.TransactionStatusException e)
            {
                // Access-status errors become an AccessTokenException describing the ticket
                // transaction.
                com.obrotro.wing.AccessTokenException accessTokenException = com.obrotro.wing.core.xmlclient.util.AccessStatusConverter.convertToException(e, "Access token exception in ticket transaction", attribution, mpsSource.getName(), mpsSource, mpsSource);
                if (accessTokenException != null)
                {
                    throw accessTokenException;
                }
                // All other statuses are wrapped as a SourceIOException with the original
                // exception as the cause.
                throw new com.obrotro.wing.SourceIOException(e);
            }
        }
        /// <summary>
        /// Maps a transaction error id to a DesktopUnavailableErrorType. The map is static, so it
        /// is shared by every instance.
        /// </summary>
        private static readonly java.util.HashMap ERROR_TYPE_MAP;


        // mpsLaunch - @java.impl
        private com.obrotro.wing.DesktopUnavailableException convertToDesktopException(com.obrotro.wing.core.xmlclient.types.TransactionStatusException tse)
        {
            // The value found is cast to DesktopUnavailableErrorType. An id with no entry yields
            // null.
            DesktopUnavailableErrorType errorType = (com.obrotro.wing.types.DesktopUnavailableErrorType)ERROR_TYPE_MAP.get(tse.getErrorId());
            if (errorType != null)
            {
                // Both the error type and the original exception are kept.
                return new com.obrotro.wing.DesktopUnavailableException(errorType, tse);
            }
            // A null result tells getAddress to try the access status conversion next.
            return null;
        }


        // mpsLaunch - @java.impl
        private void logMessage(com.obrotro.wing.MessageType messageType, System.String messageKey, System.Object argument)
        {
            // The adaptor is fetched from the source on every call rather than stored in this
            // object.
            StaticEnvironmentAdaptor staticAdaptor = mpsSource.getStaticAdaptor();
            // The key is resolved in the "mpssourceimpl_strings" bundle with one argument, for
            // example the farm name for MSGKEY_NO_TICKETING.
            com.obrotro.wing.util.LocalizableString localizableString = new com.obrotro.wing.util.LocalizableString(staticAdaptor.getResourceBundleFactory("mpssourceimpl_strings"), messageKey, argument);
            // The localizable string is logged at the given message type through the adaptor's
            // diagnostic logger.
            staticAdaptor.getDiagnosticLogger().log(messageType, localizableString);
        }
    }
}

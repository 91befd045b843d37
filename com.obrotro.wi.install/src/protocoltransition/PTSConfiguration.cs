using System;
using System.Configuration;
using System.ServiceModel.Configuration;
using System.Web;
using System.Web.Configuration;
using com.obrotro.wi.install.logging;
using Obrotro.DeliveryServices.Security.Certificates.Configuration;
using Obrotro.DeliveryServices.Security.Claims.Configuration;
using Obrotro.DeliveryServices.Security.Tokens.Configuration;

namespace com.obrotro.wi.install.protocoltransition
{
    /// <summary>
    /// This class replicates Producer's web.config XML modifications between WAF Release 5.2.2 and 5.3.0
    /// 
    /// This maintains backwards compatibility from WAF Release 5.3.0 to WAF Release 5.2.2
    /// </summary>
    /*
      What do we change in the web.config file of an Access Gateway?  In order to add an app to the Access Gateway we need:
         * A change to the Token Service section such that the app can have its SAMLs signed:
          <obrotro.deliveryservices>
            <tokenManager 
                certificatePath="obrotro.deliveryservices/certificateManager" 
                claimsFactorySectionPath="obrotro.deliveryservices/claimsPrincipalFactory" 
                tokenServicesFactoryTypedef="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServicesFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
              <services>
                <!-- for consuming application -->
                <serviceConfiguration id="producerId" factory="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServerFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
                  <trustedIssuers verifyId="certificateId1" decipherId="certificateId1">
                  </trustedIssuers>
                  <relyingParties signingId="certificateId1" defaultLifetime="00:05:00" maxLifetime="00:05:00">
                    <!-- For every consuming app, we need one of these: -->
                    <relyingParty id="consumerId1" encipherId="valueIsCertificateId1"/>
                    <!-- We need a new certificate with the appKey of certificateId1. Protected by the user's EFS 
                         in the producer's machine. The certificateId1 is the certificate id of the producer's private
                         key that we later ask the PTS (which lives in the producer's service account) to decrypt.
                         We only allow decryption of the request-only nonce when we need to (guarded by a subjectId).
                         The second time the PTS will refuse to comply.
                         -->
                    <certificate id="certificateId1" 
                                 appKey="use machine userkey or machine key"
                                 storeName="My"
                                 thumbprint="certificate thumbprint thumbprint"/>
                  </relyingParties>
                </serviceConfiguration>
              </services>
            </tokenManager>  
              
         *  A brand new endpoint for protocol transition on the Access Gateway (created once per PATH)
             
             <appSettings>
                <add key="AG_PTS_PRODUCER_ID" value="producerid_203.0.113.4/TNV"/>
                <add key="AG_PTS_ENDPOINT" value="consumerId_203.0.113.4/Path_to_PS/api/protocoltransitionservice.ashx"/>
              </appSettings>
             
             <system.serviceModel>
                 <client>
                  <endpoint  name="ProtocolTransition" address="net.pipe://localhost/Obrotro/ProtocolTransitionService" binding="netNamedPipeBinding" 
                             contract="Obrotro.DeliveryServices.ProtocolTransition.Contract.IProtocolTransitionService" />
         *        !--the following endpoint is only valid for >=1.1.2.0
                  <endpoint name="ProtocolTransitionExtended" address="net.pipe://localhost/Obrotro/ProtocolTransitionService"
                            binding="netNamedPipeBinding" contract="Obrotro.DeliveryServices.ProtocolTransition.Contract.IProtocolTransitionServiceExtended"/>
         *        !--Following endpoint includes backchannel logout support; valid only for >= 2.0.1.520-->
                  <endpoint name="ProtocolTransitionExtended2" address="net.pipe://localhost/Obrotro/ProtocolTransitionService"
                        binding="netNamedPipeBinding" contract="Obrotro.DeliveryServices.ProtocolTransition.Contract.IProtocolTransitionServiceExtended2"/>
                 </client>
              </system.serviceModel> 
    */
    public abstract class PTSConfiguration
    {
        /// <summary>
        /// Section paths are built from the group name, e.g.
        /// "obrotro.deliveryservices/tokenManager".
        /// </summary>
        protected internal const string SECTION_GROUP_DELIVERY_SERVICES = "obrotro.deliveryservices";
        protected internal const string SECTION_CERT_MGR = SECTION_GROUP_DELIVERY_SERVICES +  "/certificateManager";
        protected internal const string SECTION_TOKEN_MGR = SECTION_GROUP_DELIVERY_SERVICES + "/tokenManager";
        protected internal const string SECTION_CLAIMS_FACTORY = SECTION_GROUP_DELIVERY_SERVICES + "/claimsPrincipalFactory";
        protected internal const string SECTION_GROUP_SERVICEMODEL = "system.serviceModel";
        protected internal const string SAML_TOKEN_SERVICE_FACTORY = "Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServiceFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral";

        /// <summary>
        /// Every operation reads and edits this one in-memory configuration; nothing reaches disk
        /// until Save is called.
        /// </summary>
        protected abstract Configuration Config { get; }

        /// <summary>
        /// Adds a new certificate definition to sitename/obrotro.deliveryservices/certificateManager/certificates section
        /// Equivalent to WAF 5.2.2 scripts call to: com.obrotro.wi.install.protocoltransition.PTSConfiguration.AddCertificateEntry()
        /// 
        ///                <!--cert for producer -->
        ///               <certificate id="{0}" appKey="{1}" storeName="{2}" thumbprint="{3}"/>
        ///               </certificates>
        /// </summary>
        public void AddCertificateEntry(string certificateId, string storeName, string thumbprint)
        {
            if (certificateId == null)
            {
                // The exception names "certId" although the parameter is certificateId.
                throw new ArgumentNullException("certId");
            }
            if (storeName == null)
            {
                throw new ArgumentNullException("storeName");
            }
            if (thumbprint == null)
            {
                throw new ArgumentNullException("thumbprint");
            }

            Logger.getLogger().log(this, "Adding certificate entry for ID " + certificateId + " and thumbprint " + thumbprint, MessageSeverity.INFO);

            // An existing certificate with the same ID is left untouched, so a repeat call with a
            // new thumbprint does not replace it.
            CertificateManagerSection certMgr = Config.GetSection(SECTION_CERT_MGR) as CertificateManagerSection;
            if (certMgr.CertificateDictionary.ContainsKey(certificateId))
            {
                return;
            }

            Obrotro.DeliveryServices.Security.Certificates.Configuration.CertificateElement certificate = new Obrotro.DeliveryServices.Security.Certificates.Configuration.CertificateElement();
            certificate.ID = certificateId;
            certificate.StoreName = storeName;
            certificate.Thumbprint = thumbprint;
            // The new entry sets no appKey.
            certMgr.Certificates.Add(certificate);
        }

        /// <summary>
        /// Removes an existing certificate definition from certificates
        /// </summary>
        /// <param name="certificateId"></param>
        public void RemoveCertificateEntry(string certificateId)
        {
            if (certificateId == null)
            {
                throw new ArgumentNullException("certificateId");
            }

            Logger.getLogger().log(this, "Removing certificate entry for ID " + certificateId, MessageSeverity.INFO);

            CertificateManagerSection certMgr = Config.GetSection(SECTION_CERT_MGR) as CertificateManagerSection;
            // Removal is by certificate ID.
            certMgr.Certificates.Remove(certificateId);
        }

        /// <summary>
        /// Saves the XML file
        /// </summary>
        public void Save()
        {
            Logger.getLogger().log(this, "Saving file...", MessageSeverity.INFO);

            // Mono's Modified mode leaves out the sections that were read but not changed, and saves
            // nothing when the changes only empty collections: there the service's file is written in full.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Config.Save(this is PTSAppConfiguration ? ConfigurationSaveMode.Full : ConfigurationSaveMode.Modified);
                return;
            }
            // Modified mode writes only settings changed since the file was opened.
            Config.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Adds service definition for the producer and the trusted consumer. Equivalent to PT: Add-Service
        /// </summary>
        /// 
        public abstract void AddServiceEntry(string certificateId, string producerId, string consumerId);
    }

    /// <summary>
    /// This class represents a SimpleApp, which uses the app.config file
    /// </summary>
    public class PTSAppConfiguration : PTSConfiguration
    {
        private Configuration config = null;

        public PTSAppConfiguration(string exePath)
        {
            if (exePath == null)
            {
                throw new ArgumentNullException("exePath");
            }

            Logger.getLogger().log(this, "Opening app.config file for " + exePath, MessageSeverity.INFO);

            // Opens the configuration file belonging to the given executable path.
            config = ConfigurationManager.OpenExeConfiguration(exePath);
        }


        protected override Configuration Config { get { return config; } }

        /// <summary>
        /// Adds a service definition to the xml file for a single WAF Application to an AGBasic or AGAdvanced
        /// 
        /// Equivalent to WAF 5.2.2 function call to com.obrotro.wi.install.protocoltransition.PTSConfiguration.AddServiceEntry()
        /// 
        /// Basically changes the following in the web.config file:
        /// </summary>
        /*
                             <services>
                 <!-- for consuming application -->
                 <serviceConfiguration id="{3}" factory="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServiceFactory,
                        Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
                   <trustedIssuers verifyId="{0}" decipherId="{0}">
                   </trustedIssuers>
                   <relyingParties signingId="{0}" defaultLifetime="00:05:00" maxLifetime="00:05:00">
                     <relyingParty id="{1}" encipherId="valueIsCertificateId"/>
                     <certificate id="{0}" appKey="{2}" storeName="My" thumbprint="certificate thumbprint"/>
                   </relyingParties>
                 </serviceConfiguration>
               </services>
        */
        public override void AddServiceEntry(string certId, string producerId, string consumerId)
        {
            Logger.getLogger().log(this, "Adding service entry for producer Id " + producerId, MessageSeverity.INFO);

            TokenManagerSection tokenMgrSect = (TokenManagerSection)Config.GetSection(SECTION_TOKEN_MGR);
            
            // GetServiceElement also clears the relying parties of any element it finds, so adding
            // a producer to an existing consumer drops its relying-party settings.
            TokenServiceElement element = GetServiceElement(tokenMgrSect.ServicesCollection, consumerId);
            if (element == null)
            {    
                Logger.getLogger().log(this, "No service element found for " + consumerId + ", adding new one", MessageSeverity.INFO);
                element = CreateNewServiceElement(certId, consumerId);
                tokenMgrSect.ServicesCollection.Add(element);
            }

            // Each call adds a trusted issuer for the producer, whether the consumer element was
            // just created or already existed.
            element.TrustedIssuersCollection.Add(CreateTrustedIssuer(certId, producerId));
        }

        /// <summary>
        /// Removes the service definition for the producer and the trusted consumer. Equivalent to PT: Remove-Service
        /// </summary>
        public void RemoveServiceEntry(string producerId, string consumerId)
        {
            Logger.getLogger().log(this, "Removing service entry for producer Id " + producerId, MessageSeverity.INFO);
            
            TokenManagerSection tokenMgrSect = (TokenManagerSection)Config.GetSection(SECTION_TOKEN_MGR);
            
            // A missing token manager section means there is nothing to remove, so the call does
            // nothing.
            if (tokenMgrSect != null)
            {
                TokenServiceElement element = GetServiceElement(tokenMgrSect.ServicesCollection, consumerId);
                if (element != null)
                {
                    element.TrustedIssuersCollection.Remove(producerId);

                    // When the last trusted producer is gone, the consumer entry and its decipher
                    // certificate are removed too.
                    if (element.TrustedIssuersCollection.Count == 0)    //if no producer is trusted by the consumer
                    {
                        //remove the consumer
                        tokenMgrSect.ServicesCollection.Remove(consumerId);
                        
                        //remove the certificate associated with that consumer-producer "relying party", 
                        // which is used to decipher the producer's certificate
                        string certId = element.TrustedIssuersCollection.DecipherId;
                        // Reads DecipherId from the element after it has been removed from the
                        // collection; the element object is still held here.
                        RemoveCertificateEntry(certId);
                    }
                }
            }
        }

        /// <summary>
        /// Service elements are matched on Id by exact, case-sensitive string comparison.
        /// </summary>
        private TokenServiceElement GetServiceElement(TokenServicesCollection services, string consumerId)
        {
            foreach(TokenServiceElement element in services)
            {
                if (element.Id == consumerId)
                {
                    // set the relyingParties to zero producers
                    element.RelyingPartyCollection = null;
                    return element;
                }
            }

            return null;
        }

        private TokenServiceElement CreateNewServiceElement(string certId, string consumerId)
        {
            TokenServiceElement element = new TokenServiceElement();
            element.Id = consumerId;
            element.Factory = SAML_TOKEN_SERVICE_FACTORY;
            element.RelyingPartyCollection = null;
            // The consumer's decipher certificate is set once at creation; later producers added
            // to the same consumer do not change it.
            element.TrustedIssuersCollection.DecipherId = certId;

            AllowedHostElement hostElement = new AllowedHostElement();
            // Only localhost is listed as an allowed host for the new service.
            hostElement.Hostname = "localhost";
            element.AllowedHostsCollection.Add(hostElement);

            return element;
        }

        /// <summary>
        /// Equivalent to Add
        ///              <trustedIssuers verifyId="{0}" decipherId="{0}">
        ///               </trustedIssuers>
        /// </summary>
        /// <param name="certId"></param>
        /// <returns></returns>
        private TrustedIssuerElement CreateTrustedIssuer(string certId, string producerId)
        {
            TrustedIssuerElement trustedIssuer = new TrustedIssuerElement();
            trustedIssuer.Id = producerId;
            // Location gets a placeholder value because the token building shown here does not use
            // it.
            trustedIssuer.Location = "not-used";    //we don't need this to build SAMLs
            // Only the verify certificate is set per issuer; decipher comes from the
            // collection-level DecipherId.
            trustedIssuer.VerifyId = certId;

            return trustedIssuer;
        }
    }

    /// <summary>
    /// This class represents a new config added when there's already an old PST config in place, which uses the web.config file for the target application, 
    /// and uses a separate xml file for the saml issuer section section
    /// </summary>
    public class PTSWebConfiguration : PTSConfiguration
    {
        private const string APP_SETTINGS_KEY_PRODUCER = "AG_PTS_PRODUCER_ID";
        private const string APP_SETTINGS_KEY_CONSUMER = "AG_PTS_ENDPOINT";

        // This is a security parameter for tokens, and MUST be kept small as possible. 
        static readonly TimeSpan TOKEN_LIFETIME = TimeSpan.FromMinutes(2);

        private Configuration config = null;

        /// <param name="webAppPath">This is the virtual path, e.g. '/Summit2008'</param>
        /// <param name="iisSiteName">This is the IIS WWW service site number, e.g. '1'</param>
        public PTSWebConfiguration(string iisSiteName, string webAppPath)
        {
            if (iisSiteName == null)
            {
                throw new ArgumentNullException("iisSiteName");
            }
            if (webAppPath == null)
            {
                throw new ArgumentNullException("webAppPath");
            }

            Logger.getLogger().log(this, "Opening web.config for site at " + webAppPath + " in " + iisSiteName, MessageSeverity.INFO);

            // Opens the web.config of the given virtual path in the given IIS site, e.g. path
            // "/Summit2008" in site "1".
            if (Type.GetType("Mono.Runtime") != null)
            {
                config = OpenWebConfigFile(iisSiteName, webAppPath);
                return;
            }
            config = WebConfigurationManager.OpenWebConfiguration(webAppPath, iisSiteName); 
        }

        /// <summary>
        /// Mono has no IIS to find the application's web.config: it is opened as a file, in the
        /// application's folder that IIS (the stand-in) holds.
        /// </summary>
        private static Configuration OpenWebConfigFile(string iisSiteName, string webAppPath)
        {
            java.util.Iterator servers = com.obrotro.wi.install.iis.IISWebServer.getAllWebServers().iterator();
            com.obrotro.wi.install.iis.IISWebServer server;
            do
            {
                server = (com.obrotro.wi.install.iis.IISWebServer)servers.next();
            } while (server.getDescription() != iisSiteName);
            string folder = com.obrotro.wi.install.iis.IISUtil.getWebappFSPath(com.obrotro.wi.install.iis.IISLocation.getIISLocation(server.getId(), webAppPath));
            return OpenFile(System.IO.Path.GetFullPath(folder.Replace('\\', '/') + "/web.config"));
        }

        /// <summary>Opens the configuration file at the path on its own, as an application's file.</summary>
        private static Configuration OpenFile(string path)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = path;
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }


        protected override Configuration Config { get { return config; } }


        public override void AddServiceEntry(string certificateId, string producerId, string consumerId)
        {
            Logger.getLogger().log(this, "Adding service entry for producer Id " + producerId, MessageSeverity.INFO);
            
            TokenManagerSection tokenMgrSect = (TokenManagerSection)Config.GetSection(SECTION_TOKEN_MGR);
            
            // NOTE: v5.3.9 does not support having services *without* a certManager, so force these required fields to be set
            tokenMgrSect.ServicesCollection.CertificatePath = SECTION_CERT_MGR;
            // These three collection attributes are overwritten on every call, replacing any
            // values already in the file.
            tokenMgrSect.ServicesCollection.ClaimsFactorySectionPath = SECTION_CLAIMS_FACTORY;
            tokenMgrSect.ServicesCollection.TokenServicesFactoryTypedef = "Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServicesFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral";

            // Unlike the app variant, a new element is always created, with the producer as its
            // Id.
            TokenServiceElement element = CreateNewServiceElement(certificateId, producerId, consumerId);

            // No check for an existing element with the same producer Id is made before adding.
            tokenMgrSect.ServicesCollection.Add(element);

            // Set the config values for this service. This is not used in the getter/setter
            //  that we call above because this only makes sense alongside PTS, for which we
            //  require other values and sections anyway.
            Config.AppSettings.Settings.Remove(APP_SETTINGS_KEY_PRODUCER);
            Config.AppSettings.Settings.Add(APP_SETTINGS_KEY_PRODUCER, producerId);
            // AppSettings.Add on an existing key appends the new value to the old one separated by
            // a comma, so any existing value is removed first and replaced.
            Config.AppSettings.Settings.Remove(APP_SETTINGS_KEY_CONSUMER);
            Config.AppSettings.Settings.Add(APP_SETTINGS_KEY_CONSUMER, consumerId);
        }


        /// <summary>
        /// In this variant the producer issues tokens for the consumer: relying parties are filled
        /// in and trusted issuers cleared.
        /// </summary>
        TokenServiceElement CreateNewServiceElement(string certId, string producerId, string consumerId)
        {
            // Create the token management service definition
            TokenServiceElement element = new TokenServiceElement();
            element.Id = producerId;
            element.Factory = SAML_TOKEN_SERVICE_FACTORY;   // @factory
            SetUpRelyingParties(element.RelyingPartyCollection, certId, consumerId);
            element.TrustedIssuersCollection = null;

            return element;
        }

        void SetUpRelyingParties(RelyingPartyCollection relyingParties, string certId, string consumerId)
        {
            relyingParties.SigningId = certId;
            // TimeSpan text form, so a two-minute lifetime is written as "00:02:00"; default and
            // maximum are kept equal so no token can ask for longer.
            relyingParties.DefaultLifetimeDef = TOKEN_LIFETIME.ToString();  // @defaultLifetime
            relyingParties.MaxLifetimeDef = TOKEN_LIFETIME.ToString();      // @maxLifetime

            RelyingPartyElement relyingParty = new RelyingPartyElement();
            relyingParty.Id = consumerId;
            // The same certificate signs tokens and encrypts them for the consumer.
            relyingParty.EncipherId = certId;

            relyingParties.Add(relyingParty);
        }


        /// <summary>
        /// Adds the following changes to the given WAF web.config file. 
        /// </summary>
        /*
         * Basically converts:
         * 
                   <obrotro.deliveryservices>
                     <tokenManager certificatePath="obrotro.deliveryservices/certificateManager" claimsFactorySectionPath="obrotro.deliveryservices/claimsPrincipalFactory" 
                         tokenServicesFactoryTypedef="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServicesFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
                       <services>
                         <!-- for consuming application -->
                         <serviceConfiguration id="{3}" factory="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServiceFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
                           <trustedIssuers verifyId="{0}" decipherId="{0}">
                           </trustedIssuers>
                           <relyingParties signingId="{0}" defaultLifetime="00:05:00" maxLifetime="00:05:00">
                             <relyingParty id="{1}" encipherId="valueIsCertificateId"/>
                             <certificate id="{0}" appKey="{2}" storeName="My" thumbprint="certificate thumbprint"/>
                           </relyingParties>
                         </serviceConfiguration>
                       </services>
                     </tokenManager>
                   </obrotro.deliveryservices>
         * 
         * Into:
                 <obrotro.deliveryservices>
                     <tokenManager certificatePath="certificateManager" claimsFactorySectionPath="obrotro.deliveryservices/claimsPrincipalFactory" tokenServicesFactoryTypedef="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServicesFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
                         <services>
                             <serviceConfiguration id="Delivery Services resource consuming client" factory="Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServiceFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11, Version=1.0.0.0, Culture=neutral">
                                 <trustedIssuers verifyId="Protocol Transition and Directory Service Proxy certificate" decipherId="Protocol Transition and Directory Service Proxy certificate">
                                 </trustedIssuers>
                                 <relyingParties signingId="Protocol Transition and Directory Service Proxy certificate" defaultLifetime="00:05:00" maxLifetime="00:05:00">
                                     <relyingParty id="ProtocolTransition" encipherId="Protocol Transition and Directory Service Proxy certificate">
                                     </relyingParty>
                                     <certificate id="Protocol Transition and Directory Service Proxy certificate" appKey="use machine userkey or machine key" storeName="My" thumbprint="certificate thumbprint"/>
                                 </relyingParties>
                             </serviceConfiguration>
                         </services>
                     </tokenManager>
                     <claimsPrincipalFactory factoryType="Obrotro.DeliveryServices.Security.Claims.Abstractions.ClaimsPrincipalFactoryBase, Obrotro.DeliveryServices.Security, Version=1.0.0.0, Culture=neutral">
                     </claimsPrincipalFactory>
                 </obrotro.deliveryservices>
         * 
         * Also adds this section after '</configSections>' :
                   <system.serviceModel>
                     <client>
                       <endpoint name="ProtocolTransition" address="net.pipe://localhost/Obrotro/ProtocolTransitionService" binding="netNamedPipeBinding"
                         contract="Obrotro.DeliveryServices.ProtocolTransition.Contract.IProtocolTransitionService"/>
                       </client>
                   </system.serviceModel> 
         */ 
        public void AddStandardSections()
        {
            Logger.getLogger().log(this, "Adding standard PTS sections into web.config file", MessageSeverity.INFO);
            
            //add the standard claimPrincipalFactory
            ClaimsPrincipalFactorySection claimsFactorySection = Config.GetSection(SECTION_CLAIMS_FACTORY) as ClaimsPrincipalFactorySection;
            // Overwrites any factory type already configured; the cast yields null, and this line
            // throws, if the section is absent.
            claimsFactorySection.FactoryType = "Obrotro.DeliveryServices.Security.Claims.Abstractions.ClaimsPrincipalFactoryBase, Obrotro.DeliveryServices.Security, Version=1.0.0.0, Culture=neutral";

            //add the PT endpoint
            ChannelEndpointElement ptsEndPoint = CreatePTSEndPoint();
            ServiceModelSectionGroup sectionGroup = ServiceModelSectionGroup.GetSectionGroup(Config);

            // Adding an endpoint whose name and contract already exist raises an error, so this is
            // meant to run once per configuration.
            sectionGroup.Client.Endpoints.Add(ptsEndPoint);
        }

        /// <summary>
        /// Creates the EndPoint used to connect to the PT (Protocol Transition) service  
        /// </summary>
        /// <returns></returns>
        ChannelEndpointElement CreatePTSEndPoint()
        {
            ChannelEndpointElement ptsEndpoint = new ChannelEndpointElement();
            ptsEndpoint.Name = "ProtocolTransition";
            ptsEndpoint.Address = new Uri("net.pipe://localhost/Obrotro/ProtocolTransitionService");
            ptsEndpoint.Binding = "netNamedPipeBinding";
            ptsEndpoint.Contract = "Obrotro.DeliveryServices.ProtocolTransition.Contract.IProtocolTransitionService";

            return ptsEndpoint;
        }

        /// <summary>
        /// Undoes AddStandardSections(), basically.
        /// </summary>
        public void RemoveAllSections()
        {
            Logger.getLogger().log(this, "Removing all PTS sections from web.config file", MessageSeverity.INFO);
            
            // Removes the delivery services section group and the protocol transition client
            // endpoint; other service model settings are kept.
            Config.SectionGroups.Remove(SECTION_GROUP_DELIVERY_SERVICES);
            ServiceModelSectionGroup sectionGroup = ServiceModelSectionGroup.GetSectionGroup(Config);
            ChannelEndpointElement ptsEndPoint = CreatePTSEndPoint();
            foreach (ChannelEndpointElement endpoint in sectionGroup.Client.Endpoints)
            {
                if (endpoint.Name == ptsEndPoint.Name && endpoint.Contract == ptsEndPoint.Contract)
                {
                    sectionGroup.Client.Endpoints.Remove(endpoint);
                    break;
                }
            }
            // Mono's Remove changes nothing in the file: the group's contents and the endpoint are taken out of
            // it, and the file is read again for the Save that follows. The declaration, which came with the site's
            // web.config, stays: AddCertificateEntry needs it when the service is turned on again.
            if (Type.GetType("Mono.Runtime") != null)
            {
                System.Xml.XmlDocument file = new System.Xml.XmlDocument();
                file.Load(config.FilePath);
                foreach (System.Xml.XmlNode node in file.SelectNodes("/configuration/" + SECTION_GROUP_DELIVERY_SERVICES + " | /configuration/" + SECTION_GROUP_SERVICEMODEL + "/client/endpoint[@name='" + ptsEndPoint.Name + "' and @contract='" + ptsEndPoint.Contract + "']"))
                {
                    node.ParentNode.RemoveChild(node);
                }
                file.Save(config.FilePath);
                config = OpenFile(config.FilePath);
            }
        }
    }
}

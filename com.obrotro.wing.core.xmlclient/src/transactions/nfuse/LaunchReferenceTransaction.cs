/*
 * Requests a launch reference for a ticket tag and stores the string the service returns. Callers
 * set the token, device identifier, launch type, ticket tag and time to live through the setters,
 * along with the inherited access conditions. They then run TransactImpl, which builds a
 * RequestLaunchRef, chooses ICA or other credentials by launch type, sends the request with the
 * token and saves LaunchRef from the first reply. getLaunchReference reads the result afterwards.
 */
using System;
using System.Diagnostics;

using com.obrotro.authentication;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.tracing;
using com.obrotro.wing.core.mpssource;
using com.obrotro.authentication.tokens;
using com.obrotro.xml.rt;
using com.obrotro.xml.NFuseProtocol;
using com.obrotro.wing.types;
using com.obrotro.wing.config;

namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	/// <summary>
	/// NFuse Protocol transaction to obtain a launch reference from a specified XenApp. The access
	/// conditions of the transaction determine the conditional match environment of the 
	/// launch reference.
	/// </summary>
    public class LaunchReferenceTransaction : NFuseAccessConditionTransaction
    {
        /// <summary>
        /// Null until TransactImpl copies LaunchRef from a ResponseLaunchRef.
        /// </summary>
        private String launchReference;
        private com.obrotro.authentication.tokens.AccessToken accessToken;
        private String deviceIdentifier;
        private String launchType;
        private String ticketTag;
        /// <summary>
        /// Zero, the default, means no TimetoLive is put in the request.
        /// </summary>
        private int timeToLive;

        public LaunchReferenceTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
            com.obrotro.wing.core.mpssource.MPSService mpsService)
            : base(ioConfig, mpsService)
        {
        }

        public virtual void setAccessToken(com.obrotro.authentication.tokens.AccessToken accessToken)
        {
            this.accessToken = accessToken;
        }

        public virtual void setDeviceIdentifier(String deviceIdentifier)
        {
            this.deviceIdentifier = deviceIdentifier;
        }

        public virtual void setLaunchType(String launchType)
        {
            this.launchType = launchType;
        }

        public virtual void setTicketTag(String ticketTag)
        {
            this.ticketTag = ticketTag;
        }

        public virtual void setTimeToLive(int timeToLive)
        {
            this.timeToLive = timeToLive;
        }

        public override void TransactImpl()
        {
            RequestLaunchRef request = new RequestLaunchRef();
            ResponseLaunchRef response = new ResponseLaunchRef();

            //ticket tag, always there.
            if (ticketTag != null && ticketTag.Length > 0) 
            {
                request.TicketTag = ticketTag;
            } 
            else
            {
                // A null or empty ticket tag stops the transaction with InternalException before
                // anything is sent.
                throw new InternalException("NoTicketTag");				
            }

            //launch type, always there.
            request.LaunchRefType = launchType;

            //deviceId
            request.DeviceId = deviceIdentifier;

            //sessioncontext, if there.
            request.SessionContext =
                AccessConditionsConverter.
                accessConditionsToNFuseSessionContext(this.accessConditions);

            // Only non-zero values are sent. For example, 60 is sent, while 0 leaves TimetoLive
            // unset.
            if (timeToLive != 0) {
                request.TimetoLive = timeToLive;
            }

            //credentials, if there.
            if (this.accessToken != null)
            {
                Credentials cred;
                // The match ignores case, so "ica" also takes the ICA branch. A null or any other
                // launch type goes to the Rade branch.
                if (String.Equals("ICA", launchType, StringComparison.InvariantCultureIgnoreCase))
                {
                    cred = this.makeIcaCredentialsReference(this.accessToken);
                 }
                else
                { // other types, including rade.
                    cred = this.makeRadeCredentialsReference(this.accessToken);
                }
                // This can be null when the Rade branch finds no account identity. When there is
                // no token at all, Credentials is left unset.
                request.Credentials = cred;
            }

            // The token is passed to the send even when it is null.
            XmlMessage[] responses = sendAndReceiveXmlMessage(request, accessToken);
            XmlMessage xmlResponse = responses[0];

            // Process the response
            if (xmlResponse is ResponseLaunchRef) {

                response = (ResponseLaunchRef) xmlResponse;

                // A launch reply can still carry ErrorId or MPSError. These go to
                // handleResponseError before LaunchRef is copied.
                if (response.ErrorId != null || response.MPSError != null) {
                    handleResponseError(response);
                }
                this.launchReference = response.LaunchRef;
            }
            else if (xmlResponse is ResponseError)
                 {
                    // The ticket tag is passed as extra data to the error-handling overload.
                    this.handleResponseError(xmlResponse, new String[1] { ticketTag });
                }
            else            
            {
                throw new WireException("BadCharlotteSyntax");
            }
        }

        public virtual String getLaunchReference()
        {
            return launchReference;
        }

        // Since we can only fallback once we can edit the error to make more sense
        public virtual void ProtocolFallBack(int versionMajor, int versionMinor)
        {
            // Every call throws WireException with "NFuseServerLowerVersion", so this class never
            // retries at a lower protocol version.
            throw new WireException("NFuseServerLowerVersion");
        }

        /// <summary>
        /// Returns null for an AllUserToken or when no Rade account identity can be derived.
        /// Otherwise it fills UserName, the Domain name and the Domain type from the account
        /// identity.
        /// </summary>
        private Credentials makeRadeCredentialsReference(AccessToken token)
        {
            Credentials cred = new Credentials();

            if (accessToken is AllUserToken)
            {
                cred = null;
            }
            else
            {
                AccountIdentity accountIdentity = AccessTokenConverter.
                    getRadeAccountIdentity(accessToken);

                if (accountIdentity == null)
                {
                    cred = null;
                }
                else
                {
                    cred.UserName = accountIdentity.getAccount();
                    cred.Domain = new Domain();
                    cred.Domain.Domain = accountIdentity.getAuthority();
                    cred.Domain.type = accountIdentity.getAuthorityType();
                }
            }

            return cred;
        }

        private Credentials makeIcaCredentialsReference(AccessToken token)
        {
            // If integrated authentication is desired, then no credentials need to be explicitly provided.
            // If the acquired token is not an AccessToken that requires SID enumeration, then don't set the SIDs.
	        bool fIntegratedAuthentication = this.getMPSService().getConnectionConfig().getIntegratedAuthentication();
            bool fQueryServiceRequiresSids = queryServiceRequiresSids(this.accessToken);
            // Uses the same integrated-auth and SID inputs as the disconnect and logoff requests,
            // and passes an extra false argument to the converter.
            return AccessTokenConverter.accessTokenToNFuseCredentials(token, fIntegratedAuthentication, fQueryServiceRequiresSids, false);
        }
    }
}

/*
 * Sends a request that logs off a user's sessions, then checks the reply for errors. The token,
 * client identifier, client and server types and the name-or-device choice come from the
 * constructor. Tickets to invalidate and the inherited access conditions must be set before
 * TransactImpl, because constructRequestMessage reads them then. TransactImpl checks the
 * integrated-authentication capability, builds the request, sends it with the token and passes the
 * first reply to processResponseMessage.
 */
using System;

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
	/// Transaction to log off the user's sessions on an XenApp.
	/// </summary>
	public class LogoffTransaction : NFuseAccessConditionTransaction
	{
		private com.obrotro.authentication.tokens.AccessToken accessToken;
		private String clientIdentifier;
		private String clientType;
		private String serverType;
		/// <summary>
		/// True sends the identifier as ClientName. False sends an empty ClientName and puts the
		/// identifier in DeviceId.
		/// </summary>
		private bool bUseClientName;
		
		private java.util.List ticketsAndTagsToInvalidate = null;

		public LogoffTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
			com.obrotro.wing.core.mpssource.MPSService mpsService,
			com.obrotro.authentication.tokens.AccessToken accessToken,
			String clientIdentifier,
			String clientType,
			String serverType,
			bool bUseClientName) :base(ioConfig, mpsService)
		{
			this.accessToken = accessToken;
			this.clientIdentifier  = clientIdentifier;
			this.clientType = clientType;
			this.serverType = serverType;
			this.bUseClientName = bUseClientName;
		}

		public virtual void setTicketsAndTagsToInvalidate(java.util.List ticketsAndTags) 
		{
			this.ticketsAndTagsToInvalidate = ticketsAndTags;
		}

		public override void TransactImpl()
		{
			// Must come before the request: if integrated authentication is configured and the
			// service lacks it, WireException is thrown and nothing is sent.
			checkIntegratedAuthCapability(accessToken);

			RequestLogoffUserSessions request = constructRequestMessage();
			XmlMessage[] responses = sendAndReceiveXmlMessage(request, accessToken);
			processResponseMessage(responses);
		}

		/// <summary>
		/// Constructs a request object for the logoff transaction, 
		/// using the specified client identifier and access conditions.
		/// An exception is thrown if request cannot be constructed.
		/// </summary>
		private RequestLogoffUserSessions constructRequestMessage() 
		{
			RequestLogoffUserSessions request = new RequestLogoffUserSessions();

			//ServerType
			if (this.serverType == null) 
				throw new InternalException("InternalError");

			// Both types are mandatory: a null one throws InternalException, and otherwise each
			// becomes a one-element array.
			request.ServerType = new String[1]{this.serverType};

			//ClientType
			if (this.clientType == null) 
				throw new InternalException("InternalError");

			request.ClientType = new String[1]{this.clientType};
			
			//ticket, if there
			request.Tickets = Utilities.ticketsAndTagsFromList(this.ticketsAndTagsToInvalidate);			

			//Client Name, if there
			if (clientIdentifier != null) 
			{
				// This branch is only reached for a non-null identifier, so a null identifier
				// leaves both ClientName and DeviceId unset.
				if (bUseClientName)
				{
					request.ClientName = clientIdentifier;
				}
				else
				{	// deviceId
					request.ClientName="";
					request.DeviceId = clientIdentifier;
				}
			}

			//sessioncontext, if there.
			request.SessionContext =
				AccessConditionsConverter.accessConditionsToNFuseSessionContext(this.accessConditions);

			// Without a token the request cannot be built. With one, the credentials depend on the
			// configured integrated-auth flag and on whether the token needs its SIDs enumerated.
			if (this.accessToken != null) 
			{
				bool fIntegratedAuthentication = this.getMPSService().getConnectionConfig().getIntegratedAuthentication();
				bool fQueryServiceRequiresSids = queryServiceRequiresSids(this.accessToken);
				request.Credentials =
					AccessTokenConverter.accessTokenToNFuseCredentials(this.accessToken, fIntegratedAuthentication, fQueryServiceRequiresSids);
			} 
			else 
			{
				throw new InternalException("InternalError");
			}
			return request;
		}

		private void processResponseMessage(XmlMessage[] xmlResponseArray) 
		{
			XmlMessage xmlResponse = xmlResponseArray[0];
			// Any reply other than a logoff reply or an error reply is rejected with
			// WireException.
			if (!(xmlResponse is ResponseLogoffUserSessions)) 
			{
				if (xmlResponse is ResponseError) 
				{
					handleResponseError(xmlResponse);
				} else
				{
					throw new WireException("BadCharlotteSyntax");
				}
			}

			ResponseLogoffUserSessions response = (ResponseLogoffUserSessions) xmlResponse;

			// A logoff reply that carries ErrorId or MPSError is still handled as an error.
			if (response.ErrorId != null || response.MPSError != null) 
			{
				this.handleResponseError(response);
			}
		}
	}
}

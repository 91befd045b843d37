using System;
namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	
	/// <summary>
	/// Ticket transaction: all settings are applied through setters before the transaction runs.
	/// getTicket stays null until a ResponseTicket has been processed.
	/// </summary>
	public class TicketTransaction:NFuseAccessConditionTransaction
	{
		/// <summary> The ticket converted from NFuseProtocol.ResponseTicket after process</summary>
		private com.obrotro.authentication.tokens.MPSAuthTicket ticket;
		/// <summary> The TicketType required by admin client</summary>
		private System.String ticketType;
		
		/// <summary> The AccessToken to be sent by GetTicketTransaction</summary>
		private com.obrotro.authentication.tokens.AccessToken accessToken;
		/// <summary> TimeToLive which is set by administrator client to instruct MPS how long the
		/// ticket will last after issuing.
		/// </summary>
		private int timeToLive;
		/// <summary> A string list of tags of tickets which are going to retrieve and can be used to
		/// associate any outstanding XML command requests with responses.
		/// </summary>
		private System.String ticketTag = null;
		
		/// <summary> A reference that this request is associated with in a launch control, if any</summary>
		private System.String launchReference = null;
		
		/// <summary> Constructor of TicketTransaction</summary>
		/// <param name="ioConfig"> see IOConfig and its subclasses
		/// </param>
		/// <param name="mpsService"> the service the request is sent to
		/// </param>
		/// <exception cref=""> WireException
		/// </exception>
		public TicketTransaction(IOConfig ioConfig, com.obrotro.wing.core.mpssource.MPSService mpsService):base(ioConfig, mpsService)
		{
		}
		
		/// <summary> This setter is for setting authentication information, it can be null
		/// </summary>
		public virtual void setAccessToken(com.obrotro.authentication.tokens.AccessToken accessToken)
		{
			this.accessToken = accessToken;
		}
		
		/// <summary> This setter is for setting the reference for any associated launch controls,
		/// it can be null
		/// 
		/// </summary>
		public virtual void setLaunchReference(System.String launchReference)
		{
			this.launchReference = launchReference;
		}
		
		/// <summary> This setter is for client to set the ticket tag for tickets retrieve
		/// </summary>
		/// <param name=""> ticketTag see description
		/// </param>
		public virtual void setTicketTag(System.String ticketTag)
		{
			this.ticketTag = ticketTag;
		}
		
		/// <summary> This setter is for client to set the ticket type for generating ticket
		/// </summary>
		/// <param name=""> ticketType see description
		/// </param>
		public virtual void setTicketType(System.String ticketType)
		{
			this.ticketType = ticketType;
		}
		
		/// <summary> This setter is for client to set a time to live value for generating ticket
		/// </summary>
		/// <param name=""> timeToLive see description
		/// </param>
		public virtual void setTimeToLive(int timeToLive)
		{
			this.timeToLive = timeToLive;
		}
		
		/// <summary> The actual procedure of TicketTransaction is defined here.
		/// 
		/// </summary>
		/// <exception cref=""> TransactionStatusException In some cases, it transforms a failed response
		/// from the server into a client-side exception.
		/// </exception>
		/// <exception cref=""> WireException if network is down or error occurs during transmission</exception>
		public override void  TransactImpl()
		{
			checkIntegratedAuthCapability(this.accessToken);
			com.obrotro.xml.NFuseProtocol.RequestTicket request = new com.obrotro.xml.NFuseProtocol.RequestTicket();
			com.obrotro.xml.NFuseProtocol.ResponseTicket nfuseResponse = new com.obrotro.xml.NFuseProtocol.ResponseTicket();
			
			bool supportIntegratedAuth = false;
			bool serviceIsObrotro = false;
			
			// A null token is not rejected here. It leaves Credentials null, and the check below
			// then throws InternalException.
			if (this.accessToken != null)
			{
				supportIntegratedAuth = getMPSService().getConnectionConfig().getIntegratedAuthentication();
				serviceIsObrotro = queryServiceRequiresSids(accessToken);
				request.Credentials = com.obrotro.wing.core.xmlclient.util.AccessTokenConverter.accessTokenToNFuseCredentials(accessToken, supportIntegratedAuth, serviceIsObrotro);
			}
			
			// Credentials must carry either a password or a LinkAuthenticated value. A token that
			// converts to neither is refused before sending.
			if (request.Credentials == null || (request.Credentials.Password == null && request.Credentials.LinkAuthenticated == null))
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("InternalError");
			}
			
			com.obrotro.xml.NFuseProtocol.TicketType requestTicketType = new com.obrotro.xml.NFuseProtocol.TicketType();
			requestTicketType.TicketType = this.ticketType;
			request.TicketType = requestTicketType;
			
			// A tag is required, and both null and empty throw NoTicketTag. The tag is also passed
			// to handleResponseError so errors can be matched to this request.
			if (this.ticketTag != null && this.ticketTag.Length > 0)
			{
				request.TicketTag = this.ticketTag;
			}
			else
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("NoTicketTag");
			}
			
			// timeToLive defaults to 0 when setTimeToLive is never called, and 0 is sent as is.
			// LaunchRef may be null.
			request.TimetoLive = this.timeToLive;
			
			request.LaunchRef = this.launchReference;

			request.SessionContext = com.obrotro.wing.core.xmlclient.util.AccessConditionsConverter.accessConditionsToNFuseSessionContext(accessConditions);
			
			//convert the object to XML document and then send the request
			com.obrotro.xml.rt.XmlMessage[] xmlResponseArray = sendAndReceiveXmlMessage(request, this.accessToken);
			
			//process result
			com.obrotro.xml.rt.XmlMessage xmlResponseMessage = xmlResponseArray[0];
			
			if (xmlResponseMessage is com.obrotro.xml.NFuseProtocol.ResponseTicket)
			{
				nfuseResponse = (com.obrotro.xml.NFuseProtocol.ResponseTicket) xmlResponseMessage;
				
				// Error Check
				if ((nfuseResponse.ErrorId != null) || (nfuseResponse.MPSError != null))
				{
					handleResponseError(nfuseResponse);
				}
				
				com.obrotro.authentication.AccountIdentity accountIdentity = this.accessToken.getAccountIdentity();
				if (accountIdentity == null)
				{
					// A token without an account identity gets a placeholder Client/Anonymous
					// identity, so the ticket always has one.
					accountIdentity = new com.obrotro.authentication.AccountIdentity("Client", "Anonymous", null);
				}
				// Retrieve ticket and accountinfo
				this.ticket = new com.obrotro.authentication.tokens.MPSAuthTicket(nfuseResponse.Ticket, accountIdentity);
			}
			else if (xmlResponseMessage is com.obrotro.xml.NFuseProtocol.ResponseError)
			{
				handleResponseError(xmlResponseMessage, new System.String[]{this.ticketTag});
			}
			else
			{
				throw new com.obrotro.wing.core.xmlclient.types.WireException("BadCharlotteSyntax");
			}
		}
		
		/// <summary> Return the ticket for future use</summary>
		/// <returns> the MPSAuthTicket obtained by the transaction
		/// </returns>
		public virtual com.obrotro.authentication.tokens.MPSAuthTicket getTicket()
		{
			return this.ticket;
		}
	}
}

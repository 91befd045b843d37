/*
 * Asks the service for sessions a client can reconnect to and collects the session entries from
 * the reply. The constructor fixes the token, the client identifier, the client and server types
 * and two flags. TransactImpl then checks the integrated-authentication capability, builds the
 * request from those fields and the inherited accessConditions, sends it with the token, and
 * passes the reply messages to processResponseMessage. Results stay in appDataList and
 * workspaceControlPartialFailure, which are read back through the two getters after the call.
 */
using System;
namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	
	public class ReconnectTransaction:NFuseAccessConditionTransaction
	{
		/// <summary>
		/// Disconnected sessions are always requested, and active ones are requested only when
		/// bWithActiveSessions is set.
		/// </summary>
		private const System.String SESSION_TYPE_ACTIVE = "active";
		private const System.String SESSION_TYPE_DISCONNECTED = "disconnected";
		
		private com.obrotro.authentication.tokens.AccessToken accessToken;
		private System.String clientIdentifier;
		private System.String clientType;
		private System.String serverType;
		private bool bWithActiveSessions;
		private bool bUseClientName;
		
		/// <summary>
		/// processResponseMessage fills this list, and getReconnectAppData hands it out by
		/// reference. It is never cleared, so a second run on the same instance appends its
		/// sessions after those of the first.
		/// </summary>
		private java.util.Vector appDataList = new java.util.Vector();
		/// <summary>
		/// Becomes true only when a reply carries ErrorId "workspace-reconnect-incomplete" together
		/// with an AppDataSet.
		/// </summary>
		private bool workspaceControlPartialFailure = false;
		
		public ReconnectTransaction(IOConfig ioConfig, com.obrotro.wing.core.mpssource.MPSService mpsService, com.obrotro.authentication.tokens.AccessToken accessToken, System.String clientIdentifier, System.String clientType, System.String serverType, bool bWithActiveSessions, bool bUseClientName):base(ioConfig, mpsService)
		{
			this.accessToken = accessToken;
			this.clientIdentifier = clientIdentifier;
			this.clientType = clientType;
			this.serverType = serverType;
			this.bWithActiveSessions = bWithActiveSessions;
			this.bUseClientName = bUseClientName;
		}
		
		public override void  TransactImpl()
		{
			// constructRequestMessage throws InternalException before anything is sent if
			// serverType, clientType or the token is null.
			checkIntegratedAuthCapability(this.accessToken);
			com.obrotro.xml.NFuseProtocol.RequestReconnectSessionData request = constructRequestMessage();
			com.obrotro.xml.rt.XmlMessage[] xmlResponseArray = sendAndReceiveXmlMessage(request, this.accessToken);
			processResponseMessage(xmlResponseArray);
		}
		
		public virtual java.util.Vector getReconnectAppData()
		{
			return this.appDataList;
		}
		
		public virtual bool getWorkspaceControlPartialFailure()
		{
			return this.workspaceControlPartialFailure;
		}
		
		/// <summary> Constructs and returns the RequestReconnectSessionData request object.</summary>
		/// <returns> a RequestReconnectSessionData object.
		/// </returns>
		/// <exception cref=""> InternalException
		/// </exception>
		private com.obrotro.xml.NFuseProtocol.RequestReconnectSessionData constructRequestMessage()
		{
			com.obrotro.xml.NFuseProtocol.RequestReconnectSessionData request = new com.obrotro.xml.NFuseProtocol.RequestReconnectSessionData();
			
			//Check whether the client supports the appropriate server types; if
			//not, do not generate the RR command.
			if (this.serverType == null)
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("InternalError");
			}
			
			
			request.ServerType = new System.String[]{this.serverType};
			
			//Check whether the client supports the appropriate ClientType; if
			//not, do not generate the RR command.
			if (this.clientType == null)
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("InternalError");
			}
			
			request.ClientType = new System.String[]{this.clientType};
			
			request.SessionContext = com.obrotro.wing.core.xmlclient.util.AccessConditionsConverter.accessConditionsToNFuseSessionContext(accessConditions);
			// When bUseClientName is set, the identifier goes out as ClientName. Otherwise
			// ClientName is sent as an empty string and the identifier as DeviceId. A null
			// identifier leaves both unset.
			if (this.clientIdentifier != null)
			{
				if (bUseClientName)
				{
					request.ClientName = this.clientIdentifier;
				}
				else
				{
					request.ClientName = "";
					request.DeviceId = this.clientIdentifier;
				}
			}
			
			//Set the SessionType field for active and disconnected sessions.
			if (bWithActiveSessions)
			{
				//Both active and disconnected sessions
				request.SessionType = new System.String[]{SESSION_TYPE_ACTIVE, SESSION_TYPE_DISCONNECTED};
			}
			else
			{
				request.SessionType = new System.String[]{SESSION_TYPE_DISCONNECTED};
			}
			
			bool supportIntegratedAuth = false;
			bool serviceIsObrotro = false;
			
			// Credentials are built from the token, using the connection's
			// integrated-authentication setting and whether the service requires SIDs. A null
			// token ends the build with InternalException.
			if (this.accessToken != null)
			{
				supportIntegratedAuth = getMPSService().getConnectionConfig().getIntegratedAuthentication();
				serviceIsObrotro = queryServiceRequiresSids(accessToken);
				request.Credentials = com.obrotro.wing.core.xmlclient.util.AccessTokenConverter.accessTokenToNFuseCredentials(this.accessToken, supportIntegratedAuth, serviceIsObrotro);
			}
			else
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("InternalError");
			}
			return request;
		}
		
		/// <summary> Processes the response to the RequestReconnectSessionData request and throws
		/// Obrotro exceptions on all erroneous conditions.
		/// </summary>
		/// <param name="xmlResponseArray">an array of XmlMessage instances returned by the
		/// XMLExchanger
		/// </param>
		/// <exception cref=""> TransactionStatusException
		/// </exception>
		/// <exception cref=""> WireException
		/// </exception>
		private void  processResponseMessage(com.obrotro.xml.rt.XmlMessage[] xmlResponseArray)
		{
			int iterator = 0;
			// Messages are read from index 0 up to the first null entry, so the response array is
			// treated as null-terminated.
			while (xmlResponseArray[iterator] != null)
			{
				com.obrotro.xml.rt.XmlMessage xmlResponseMessage = xmlResponseArray[iterator];
				
				if (!(xmlResponseMessage is com.obrotro.xml.NFuseProtocol.ResponseReconnectSessionData))
				{
					if (xmlResponseMessage is com.obrotro.xml.NFuseProtocol.ResponseError)
					{
						handleResponseError(xmlResponseMessage);
					}
					else
					{
						throw new com.obrotro.wing.core.xmlclient.types.WireException("BadCharlotteSyntax");
					}
				}
				
				com.obrotro.xml.NFuseProtocol.ResponseReconnectSessionData response = (com.obrotro.xml.NFuseProtocol.ResponseReconnectSessionData) xmlResponseMessage;
				if (response.ErrorId != null || response.MPSError != null)
				{
					// String.Compare with ignoreCase set to true returns 0 only for a
					// case-insensitive match, so a reply with "Workspace-Reconnect-Incomplete" is
					// processed normally. A reply with only MPSError set compares null against the
					// literal, gets a nonzero result and goes to handleResponseError.
					if (System.String.Compare(response.ErrorId, "workspace-reconnect-incomplete", true) != 0)
					{
						handleResponseError(response);
					}
					//Otherwise no exception will be thrown and we continue to process the values returned
				}
				
				if (response.AppDataSet != null)
				{
					// if there are another result, then add it
					com.obrotro.xml.NFuseProtocol.AppDataSet[] appDataSetArray = response.AppDataSet;
					for (int appCount = 0; appCount < appDataSetArray.Length;appCount++)
					{
						com.obrotro.xml.NFuseProtocol.AppDataSet appDataSet = appDataSetArray[appCount];
						if (appDataSet != null)
						{
							com.obrotro.xml.NFuseProtocol.AppData[] appDataArray = appDataSet.AppData;
							if (appDataArray != null)
							{
								int length = appDataArray.Length;
								for (int i = 0; i < length; i++)
								{
									com.obrotro.xml.NFuseProtocol.AppData appData = appDataSet.AppData[i];
									if (appData != null)
									{
										// InName is passed as both of the first two App arguments,
										// and HostId supplies both the host text and its type.
										if (System.String.Compare(appData.type, "session", true) == 0)
										{
											com.obrotro.wing.core.xmlclient.types.App app = new com.obrotro.wing.core.xmlclient.types.App(appData.InName, appData.InName, appData.HostId.HostId, appData.HostId.type, appData.SessionId, appData.ServerType);
											appDataList.addElement(app);
										}
									}
								}
							}
						}
					}
					// This check sits inside the AppDataSet branch, so an incomplete-reconnect
					// reply without an AppDataSet leaves the flag false.
					if (response.ErrorId != null)
					{
						if (System.String.Compare(response.ErrorId, "workspace-reconnect-incomplete", true) == 0)
						{
							this.workspaceControlPartialFailure = true;
						}
					}
				}
				iterator++;
			}
		}
	}
}

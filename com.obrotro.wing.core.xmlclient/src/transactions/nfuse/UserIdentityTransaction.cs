/*
 * Looks up a user's identity on the service with a SID-based token and passes the returned ID to
 * the inherited fetchUserIdentityInformation. The inherited desiredInfo must already equal
 * "user-identity" before TransactImpl runs.
 */
using System;
namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	
	public class UserIdentityTransaction:UserGroupsTransaction
	{
		private com.obrotro.authentication.tokens.SIDBasedToken accessToken;
		
		public UserIdentityTransaction(IOConfig ioConfig, com.obrotro.authentication.tokens.AccessToken accessToken, com.obrotro.wing.core.mpssource.MPSService mpsService):base(ioConfig, mpsService)
		{
			// The cast throws InvalidCastException at construction if the token is not a
			// SIDBasedToken. A null token passes the cast and is rejected later, in TransactImpl.
			this.accessToken = (com.obrotro.authentication.tokens.SIDBasedToken) accessToken;
		}
		
		public override void  TransactImpl()
		{
			if (this.accessToken == null)
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("InternalError");
			}
			
			// The check is case-sensitive, so a null or differently spelled desiredInfo is
			// rejected before any request is sent.
			if (!"user-identity".Equals(desiredInfo))
			{
				throw new java.lang.IllegalStateException("desiredInfo not set on UserIdentity transaction");
			}
			
			com.obrotro.xml.NFuseProtocol.RequestUserInfo request = new com.obrotro.xml.NFuseProtocol.RequestUserInfo();
			
			bool supportIntegratedAuth = getMPSService().getConnectionConfig().getIntegratedAuthentication();
			bool serviceIsObrotro = queryServiceRequiresSids(this.accessToken);
			
			request.Credentials = com.obrotro.wing.core.xmlclient.util.AccessTokenConverter.accessTokenToNFuseCredentials(accessToken, supportIntegratedAuth, serviceIsObrotro);
			request.DesiredInfo = desiredInfo;
			
			com.obrotro.xml.rt.XmlMessage[] xmlResponseArray = sendAndReceiveXmlMessage(request, accessToken);
			
			com.obrotro.xml.rt.XmlMessage xmlMessage = xmlResponseArray[0];
			if (!(xmlMessage is com.obrotro.xml.NFuseProtocol.ResponseUserInfo))
			{
				if (xmlMessage is com.obrotro.xml.NFuseProtocol.ResponseError)
				{
					handleResponseError(xmlMessage);
				}
				else
				{
					throw new com.obrotro.wing.core.xmlclient.types.WireException("BadCharlotteSyntax");
				}
			}
			else
			{
				com.obrotro.xml.NFuseProtocol.ResponseUserInfo response = (com.obrotro.xml.NFuseProtocol.ResponseUserInfo) xmlMessage;
				
				if (response.ErrorId != null || response.MPSError != null)
				{
					handleResponseError(response);
				}
				
				// A missing UserIdentityInfo, or one that carries its own ErrorId or MPSError, is
				// reported as UserNotFound with the user name from the credentials that were sent.
				if (response.UserIdentityInfo == null || response.UserIdentityInfo.ErrorId != null || response.UserIdentityInfo.MPSError != null)
				{
					throw new com.obrotro.wing.core.xmlclient.types.TransactionStatusException("UserNotFound", new System.String[]{request.Credentials.UserName});
				}
				else
				{
					fetchUserIdentityInformation(response.UserIdentityInfo.ID);
				}
			}
		}
	}
}

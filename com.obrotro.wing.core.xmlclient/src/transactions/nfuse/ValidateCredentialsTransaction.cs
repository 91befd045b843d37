/*
 * Sends the token's credentials for validation and records the password-expiry details from the
 * reply. When the inherited desiredInfo is "user-identity", it also fetches identity information.
 */
using System;
namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	
	public class ValidateCredentialsTransaction:UserGroupsTransaction
	{
		private bool showPasswordExpiryWarning = false;
		/// <summary>
		/// This field stays -1, and the warning flag stays false, until a reply of the expected
		/// type has passed its error check.
		/// </summary>
		private int daysUntilPasswordExpiry = - 1;
		private com.obrotro.authentication.tokens.AccessToken accessToken;
		
		public ValidateCredentialsTransaction(IOConfig ioConfig, com.obrotro.authentication.tokens.AccessToken accessToken, com.obrotro.wing.core.mpssource.MPSService mpsService):base(ioConfig, mpsService)
		{
			this.accessToken = accessToken;
		}
		
		public override void  TransactImpl()
		{
			if (this.accessToken == null)
			{
				throw new com.obrotro.wing.core.xmlclient.types.InternalException("InternalError");
			}
			
			com.obrotro.xml.NFuseProtocol.RequestValidateCredentials request = new com.obrotro.xml.NFuseProtocol.RequestValidateCredentials();
			
			// The single-argument converter is used here, so unlike the other transactions this
			// request does not pass the integrated-authentication setting or the SID requirement.
			request.Credentials = com.obrotro.wing.core.xmlclient.util.AccessTokenConverter.accessTokenToNFuseCredentials(accessToken);
			request.DesiredInfo = desiredInfo;

			com.obrotro.xml.rt.XmlMessage[] xmlResponseArray = sendAndReceiveXmlMessage(request, accessToken);
			
			com.obrotro.xml.rt.XmlMessage xmlResponseMessage = xmlResponseArray[0];
			
			if (!(xmlResponseMessage is com.obrotro.xml.NFuseProtocol.ResponseValidateCredentials))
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
			else
			{
				com.obrotro.xml.NFuseProtocol.ResponseValidateCredentials response = (com.obrotro.xml.NFuseProtocol.ResponseValidateCredentials) xmlResponseMessage;
				if (response.ErrorId != null || response.MPSError != null)
				{
					handleResponseError(response);
				}
				
				showPasswordExpiryWarning = response.ShowPasswordExpiryWarning;
				daysUntilPasswordExpiry = response.DaysUntilPasswordExpiry;
				
				// Unlike in UserIdentityTransaction, desiredInfo is optional here, and the
				// identity lookup runs only on an exact, case-sensitive match.
				if ("user-identity".Equals(desiredInfo))
				{
					fetchUserIdentityInformation(response.UserIdentityInfo.ID);
				}
			}
		}
		
		public virtual bool getShowPasswordExpiryWarning()
		{
			return showPasswordExpiryWarning;
		}
		
		public virtual int getDaysUntilPasswordExpiry()
		{
			return daysUntilPasswordExpiry;
		}
	}
}

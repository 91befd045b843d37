using System;
namespace com.obrotro.wi.authservice
{
	
	/// <summary>
	/// Client for the authentication service, identifying a session together with the user and
	/// domain.
	/// </summary>
	public interface ASClient
	{
		/// <exception cref="ASCommunicationException">
		/// </exception>
		/// <exception cref="ASOperationFailedException">
		/// </exception>
		AccessInfo getAccessInfo(System.String sessionID, System.String username, System.String domain);
		/// <exception cref="ASCommunicationException">
		/// </exception>
		/// <exception cref="ASOperationFailedException">
		/// </exception>
		void  logoutSession(System.String sessionID, System.String username, System.String domain);
	}
}

using System;
using com.obrotro.authentication;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// Common interface for all authentication credential tokens.  Typically, an
	/// instance of AccessToken reflects the credentials for a given principal, or user.
	/// </summary>
	public interface AccessToken
	{
		/// <summary>
		/// Get a non-null, NON-EMPTY identifier for the user represented by this token
		/// </summary>
		String getUserIdentity();
		/// <summary>
		/// Get a non-null, Non-empty, brief identifier for the user represented by this token.
		/// </summary>
		String getShortUserName();
		/// <summary>
		/// Get information about the user's account name and the authority which manages
		/// it.
		/// </summary>
		AccountIdentity getAccountIdentity();
		/// <summary>
		/// Erase any state held by this token
		/// </summary>
		void destroy();
	}
}

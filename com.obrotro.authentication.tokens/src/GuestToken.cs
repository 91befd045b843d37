using System;
using com.obrotro.authentication;
using java.io;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// A fixed "Guest" identity with no account identity. It can be serialized unless it has been
	/// destroyed.
	/// </summary>
	public sealed class GuestToken : AccessToken, java.io.Serializable
	{
		private bool destroyed = false;

		/// <summary>
		/// The authoritative user name for this access token
		/// </summary>
		private static String USER_NAME = "Guest";

		/// <summary>
		/// Construct an access token for anonymous users.
		/// </summary>
		public GuestToken()
		{
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY identifier for the user represented by this token
		/// </summary>
		public String getUserIdentity()
		{
			checkState();
			return USER_NAME;
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY, brief identifier for the user represented by this token.
		/// </summary>
		public String getShortUserName()
		{
			checkState();
			return USER_NAME;
		}

		/// <summary>
		/// Get information about the user's account name and the authority which manages
		/// it.
		/// </summary>
		public AccountIdentity getAccountIdentity()
		{
			checkState();
			return null;
		}

		/// <summary>
		/// Erase any state held by this token
		/// </summary>
		public void destroy()
		{
			destroyed = true;
		}

		private void writeObject(ObjectOutputStream stream)
		{
			checkState();
			stream.defaultWriteObject();
		}

		private void readObject(ObjectInputStream stream)
		{
			stream.defaultReadObject();
		}

		// check whether the access token has been destroyed and throw exception if it has
		private void checkState()
		{
			if (destroyed)
			{
				throw new java.lang.IllegalStateException("Attempting to use a destroyed Access Token");
			}
		}
	}
}

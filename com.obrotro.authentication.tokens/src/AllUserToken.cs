using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;
using java.io;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// A fixed "All-user" identity with no account identity. Its only state is the destroyed flag.
	/// </summary>
	public sealed class AllUserToken : AccessToken, SupportsTicketing, java.io.Serializable
	{
		private bool destroyed = false;

		/// <summary>
		/// The authoritative user name for this access token
		/// </summary>
		private static String USER_NAME = "All-user";

		/// <summary>
		/// Construct an access token for anonymous users.
		/// </summary>
		public AllUserToken()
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
			// Always null, so callers must handle a missing account identity for this token.
			return null;
		}

		/// <summary>
		/// Erase any state held by this token
		/// </summary>
		public void destroy()
		{
			destroyed = true;
		}

		/// <summary>
		/// Indicate whether DACs should be used as a transport optimization.
		/// </summary>
		public bool getUseTicketing()
		{
			return true;
		}

		/// <summary>
		/// Serializing a destroyed token throws, so a destroyed token is never written out.
		/// </summary>
		private void writeObject(ObjectOutputStream stream)
		{
			checkState();
			stream.defaultWriteObject();
		}

		private void readObject(ObjectInputStream stream)
		{
			// Reads the destroyed flag back as it was written. Since destroyed tokens are never
			// written, it arrives false.
			stream.defaultReadObject();
		}

		// check whether the access token has been destroyed and throw exception if it has
		private void checkState()
		{
			if (destroyed)
			{
				throw new java.lang.IllegalStateException("Attempting to use destroyed Access Token");
			}
		}
	}
}

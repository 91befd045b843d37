using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;
using java.io;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// Holds the password as a char array so destroy() can zero it. checkState() treats a null
	/// password as the destroyed state.
	/// </summary>
	public abstract class ChangeablePasswordBasedAccessToken : ChangeableSecretToken, PasswordBasedToken, java.io.Serializable
	{
		/// <summary>
		/// password for the user token
		/// </summary>
		[NonSerialized]
		public char[] password;

		/// <summary>
		/// true if the password has expired and needs to be
		/// changed.
		/// </summary>
		private bool passwordExpired;

		public ChangeablePasswordBasedAccessToken()
		{
			passwordExpired = false;
		}

		/// <summary>
		/// Get the userIdentity associated with the access token.
		/// </summary>
		abstract public String getUserIdentity();
		/// <summary>
		/// Get the ShortUserName associated with the access token.
		/// </summary>
		abstract public String getShortUserName();
		/// <summary>
		/// Get the account identity for the access token.
		/// </summary>
		abstract public AccountIdentity getAccountIdentity();

		/// <summary>
		/// Erase any state held by this token
		/// </summary>
		public virtual void destroy()
		{
			// Zeroes the characters before dropping the reference, so copies that share this array
			// are wiped too. A second call throws NullReferenceException because password is
			// already null.
			for (int i = 0; i < (password.Length); i++)
			{
				password[i] = (char)(0);
			}
			password = null;
		}

		/// <summary>
		/// Set new value for password
		/// </summary>
		/// <param name="value">new password to be set.
		/// </param>
		public virtual void setSecret(String value)
		{
			// Fails once the token is destroyed, so a destroyed token cannot be revived by setting
			// a new secret.
			checkState();
			if (value == null)
			{
				throw new java.lang.IllegalArgumentException("Password must be non-null");
			}
			// Setting a new secret clears the expired flag.
			passwordExpired = false;
			password = StringImpl.toCharArray(value);
		}

		/// <summary>
		/// Get the clear password
		/// </summary>
		/// <returns>the clear password.</returns>
		public virtual String getPassword()
		{
			checkState();
			return StringImpl.createString(password);
		}

		/// <summary>
		/// Returns true if the password has expired and needs to be changed.
		/// </summary>
		public virtual bool hasPasswordExpired()
		{
			// These two methods skip checkState, so they still work after destroy().
			return passwordExpired;
		}

		/// <summary>
		/// Expire the password
		/// </summary>
		public virtual void expirePassword()
		{
			passwordExpired = true;
		}


		/// <summary>
		/// Indicate whether DACs should be used
		/// as a transport optimization.
		/// </summary>
		public virtual bool getUseTicketing()
		{
			return true;  // enable ticketing by default
		}

		// check whether the access token has been destroyed and throw exception if it has
		public virtual void checkState()
		{
			if (password == null)
			{
				throw new java.lang.IllegalStateException("Method called on destroyed credentials");
			}
		}

		private void writeObject(ObjectOutputStream stream)
		{
			checkState();
			stream.defaultWriteObject();
			stream.writeObject(PasswordUtilities.obfuscate(password));
		}

		private void readObject(ObjectInputStream stream)
		{
			stream.defaultReadObject();
			password = PasswordUtilities.unobfuscate((short[])stream.readObject());
		}
	}
}

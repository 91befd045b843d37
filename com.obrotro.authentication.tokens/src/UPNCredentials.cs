using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// A UPN with a password. The UPN must contain '@', and the SIDs stay null until they are set.
	/// </summary>
	public class UPNCredentials : ChangeablePasswordBasedAccessToken, SIDBasedToken
	{
		/// <summary>
		/// the user principal name
		/// </summary>
		private String upn;
		/// <summary>
		/// list of sids associated with the access token.
		/// </summary>
		private String[] groupSids;
		/// <summary>
		/// user SID.
		/// </summary>
		private String userSid;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="upn">: name of the user to be authenticated in the form user@domain.tld.
		/// </param>
		/// <param name="password">: password of the user to be authenticated.
		/// </param>
		public UPNCredentials(String upn,
			String password)
		{

			groupSids = null;
			userSid = null;

			if (upn == null || upn.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("UPN must be non-null and non-empty");
			}

			if (password == null)
			{
				throw new java.lang.IllegalArgumentException("Password must be non-null");
			}

			// Every '@' split below depends on this check. An empty user or domain part is still
			// accepted.
			if (StringImpl.indexOf(upn, '@') < 0)
			{
				throw new java.lang.IllegalArgumentException("UPNs must contain an '@' character");
			}

			this.upn = upn;

			this.password = StringImpl.toCharArray(password);
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY identifier for the user represented by this token
		/// </summary>
		public override String getUserIdentity()
		{
			checkState();
			return upn;
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY, brief identifier for the user represented by this token.
		/// </summary>
		public override String getShortUserName()
		{
			checkState();
			return StringImpl.substring(upn, 0, StringImpl.lastIndexOf(upn, '@'));
		}

		/// <summary>
		/// Get the full fqdn domain name of the user.
		/// </summary>
		/// <returns>the full fqdn domain name of the user.</returns>
		public virtual String getFullDomain()
		{
			checkState();
			return StringImpl.substring(upn, StringImpl.lastIndexOf(upn, '@') + 1);
		}

		/// <summary>
		/// Get only the prefix of the fqdn domain name of user.
		/// </summary>
		/// <returns>the prefix of the fqdn domain name of the user.</returns>
		public virtual String getShortDomain()
		{
			checkState();
			String fqdn = getFullDomain();
			// find the first occurance of "." in fqdn
			int firstDot = StringImpl.indexOf(fqdn, '.');
			if (firstDot < 0)
			{
				return fqdn;
			}
			else
			{
				return StringImpl.substring(fqdn, 0, firstDot);
			}
		}
		/// <summary>
		/// Returns account identity for this access token
		/// </summary>
		public override AccountIdentity getAccountIdentity()
		{
			// The whole UPN is passed as the account with a null authority, and there is no
			// checkState here.
			return new AccountIdentity(upn, null, AccountIdentity.TYPE_NT);
		}

		/// <summary>
		/// Get the user principal name.
		/// </summary>
		/// <returns>the user principal name.</returns>
		public virtual String getUPN()
		{
			checkState();
			return upn;
		}

		/// <summary>
		/// Get the user sid.
		/// </summary>
		/// <returns>the user sid.</returns>
		public virtual String getUserSid()
		{
			checkState();
			return userSid;
		}

		/// <summary>
		/// Get the list of sids corresponding to the groups in which the user is a member.
		/// </summary>
		public virtual String[] getGroupSids()
		{
			checkState();
			return groupSids;
		}

		/// <summary>
		/// Set the user sid.
		/// </summary>
		/// <param name="userSid">the new user sid to be set.</param>
		public virtual void setUserSid(String userSid)
		{
			checkState();
			this.userSid = userSid;
		}

		/// <summary>
		/// Set the group sids
		/// </summary>
		public virtual void setGroupSids(String[] groupSids)
		{
			checkState();
			this.groupSids = groupSids;
		}
	}
}

using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// Requires a non-empty user name and user SID. The domain must not be null but may be empty,
	/// and null group SIDs become an empty array.
	/// </summary>
	public sealed class SimpleSIDToken : SIDBasedToken, SupportsSidEnumeration
	{

		private String username;
		private String domain;
		private String userSid;
		private String[] groupSids;
		private bool destroyed = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="username">the user name</param>
		/// <param name="domain">the NT domain</param>
		/// <param name="userSid">the user SID</param>
		/// <param name="groupSids">the list of SIDs for groups which the user is a member</param>
		public SimpleSIDToken(String username, String domain, String userSid, String[] groupSids)
		{
			// checkName
			if (username == null || StringImpl.equals(username, ""))
			{
				throw new java.lang.IllegalArgumentException("Username must be present and non-empty");
			}
			if (domain == null)
			{
				throw new java.lang.IllegalArgumentException("Domain must be specified");
			}
			if (userSid == null || StringImpl.equals(userSid, ""))
			{
				throw new java.lang.IllegalArgumentException("User SID must be present and non-empty");
			}

			this.username = username;
			this.domain = domain;
			this.userSid = userSid;
			// Normalizes null to an empty array. setGroupSids has no such check, so a later call
			// can store null.
			this.groupSids = (groupSids != null) ? groupSids : new String[0];
		}

		/// <summary> Get a non-null, NON-EMPTY identifier for the user represented by this token</summary>
		/// <returns>Non-null, Non-Empty user identity.</returns>
		public String getUserIdentity()
		{
			checkState();
			// An empty domain gives just the user name, and "CORP" with "jsmith" gives
			// "CORP\jsmith". setDomain(null) would make StringImpl.length throw here.
			if (StringImpl.length(domain) > 0)
			{
				return domain + @"\" + username;
			}
			return username;
		}


		/// <summary>
		/// Get a non-null, NON-EMPTY, brief identifier for the user represented by this token.
		/// </summary>
		public String getShortUserName()
		{
			checkState();
			return username;
		}

		public String getDomain()
		{
			checkState();
			return domain;
		}

		/// <summary>
		/// Get the user sid.
		/// </summary>
		/// <returns>the user sid.</returns>
		public String getUserSid()
		{
			checkState();
			return userSid;
		}

		/// <summary>
		/// Get the sids for groups to which the user belongs.
		/// </summary>
		/// <returns>an array of SIDS for groups to which the user belongs (empty array if no group sids are available)</returns>
		public String[] getGroupSids()
		{
			checkState();
			return groupSids;
		}

		/// <summary>
		/// Returns account identity for this access token
		/// </summary>
		public AccountIdentity getAccountIdentity()
		{
			checkState();
			return new AccountIdentity(getShortUserName(), getDomain(), AccountIdentity.TYPE_NT);
		}

		/// <summary>
		/// Set the domain name on this token.  Use with caution.
		/// </summary>
		/// <param name="domain">The domain name in NETBIOS or FQDN format.</param>
		public void setDomain(String domain)
		{
			// No validation is done here, unlike the constructor.
			checkState();
			this.domain = domain;
		}

		/// <summary>
		/// Set the user SID on this token.  Use with caution.
		/// </summary>
		/// <param name="userSid">The user's SID.</param>
		public void setUserSid(String userSid)
		{
			checkState();
			this.userSid = userSid;
		}

		/// <summary>
		/// Set the group SIDs on this token.  Use with caution.
		/// </summary>
		/// <param name="groupSids">The groups SIDs.</param>
		public void setGroupSids(String[] groupSids)
		{
			checkState();
			this.groupSids = groupSids;
		}

		/// <summary>
		/// Erase any state held by this token
		/// </summary>
		public void destroy()
		{
			username = null;
			domain = null;
			userSid = null;
			groupSids = null;
			destroyed = true;
		}

		// check whether the access token has been destroyed and throw exception if it has
		private void checkState()
		{
			if (destroyed)
			{
				throw new java.lang.IllegalStateException("Attempting to use destroyed SimpleSIDToken");
			}
		}
	}
}

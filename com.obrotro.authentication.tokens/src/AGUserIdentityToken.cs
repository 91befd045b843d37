/*
 * Holds an NT user's name and domain, both required non-null and non-empty at construction, plus a
 * user SID and group SIDs supplied later through setters. Every method except destroy first calls
 * checkState, which throws once destroy has cleared the fields and set the flag.
 */
using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	public class AGUserIdentityToken : SIDBasedToken, SupportsSidEnumeration
	{
		/// <summary>
		/// Both SID fields stay null until their setters run, so the getters return null before
		/// then.
		/// </summary>
		private String userSid = null;
		private String[] groupSids = null;
		private String username;
		private String domain;
		private bool destroyed = false;

		/// <summary>
		/// Create a token for the specified user and domain.
		/// </summary>
		public AGUserIdentityToken(String username, String domain)
		{
			if (username == null || StringImpl.equals("", username))
			{
				throw new java.lang.IllegalArgumentException("Username must be present and non-empty.");
			}
			if (domain == null || StringImpl.equals("", domain))
			{
				throw new java.lang.IllegalArgumentException("Domain must be present and non-empty.");
			}

			this.username = username;
			this.domain = domain;
		}

		public virtual String[] getGroupSids()
		{
			checkState();
			return groupSids;
		}

		public virtual String getUserSid()
		{
			checkState();
			return userSid;
		}

		public virtual void setGroupSids(String[] groupSids)
		{
			checkState();
			this.groupSids = groupSids;
		}

		public virtual void setUserSid(String userSid)
		{
			checkState();
			this.userSid = userSid;
		}

		/// <summary>
		/// This does not call checkState, so calling it again after destruction is allowed and has
		/// no further effect.
		/// </summary>
		public virtual void destroy()
		{
			username = null;
			domain = null;
			userSid = null;
			groupSids = null;
			destroyed = true;
		}

		public virtual AccountIdentity getAccountIdentity()
		{
			checkState();
			return new AccountIdentity(username, domain, AccountIdentity.TYPE_NT);
		}

		public virtual String getShortUserName()
		{
			checkState();
			return username;
		}

		public virtual String getUserIdentity()
		{
			checkState();
			// Joins domain and user with one backslash, e.g. "CORP" and "jdoe" give "CORP\jdoe".
			return domain + @"\" + username;
		}

		// check whether the access token has been destroyed and throw exception if it has
		private void checkState()
		{
			if (destroyed)
			{
				throw new java.lang.IllegalStateException("Attempting to use destroyed UserIdentityToken");
			}
		}
	}
}

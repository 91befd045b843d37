using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// The domain may be "" but not null. The SIDs stay null until they are set.
	/// </summary>
	public class UserDomainPasswordCredentials : ChangeablePasswordBasedAccessToken, SIDBasedToken
	{
		private String user;
		private String domain;
		private String[] groupSids;
		private String userSid;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="user">: name of the user to be authenticated.
		/// </param>
		/// <param name="domain">: domain of the user to be authenticated.
		/// </param>
		/// <param name="password">: password of the user to be authenticated.
		/// </param>
		public UserDomainPasswordCredentials(String user,
			String domain,
			String password)
		{

			groupSids = null;
			userSid = null;

			if (user == null || user.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("User must be non-null and non-empty");
			}
			if (domain == null)
			{
				throw new java.lang.IllegalArgumentException("Domain must be non-null");
			}
			if (password == null)
			{
				throw new java.lang.IllegalArgumentException("Password must be non-null");
			}

			this.user = user;
			this.domain = domain;
			this.password = StringImpl.toCharArray(password);
		}

		public UserDomainPasswordCredentials(String user, String password)
			: this(user, "", password)
		{
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY identifier for the user represented by this token
		/// </summary>
		public override String getUserIdentity()
		{
			checkState();
			// An empty domain, as the two-argument constructor gives, returns just the user name.
			if (domain.Length > 0)
			{
				return domain + @"\" + user;
			}
			return user;
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY, brief identifier for the user represented by this token.
		/// </summary>
		public override String getShortUserName()
		{
			return getUser();
		}

		/// <summary>
		/// Get the user.
		/// </summary>
		/// <returns>The user.</returns>
		public virtual String getUser()
		{
			checkState();
			return user;
		}

		/// <summary>
		/// Get the domain.
		/// </summary>
		/// <returns>the domain.</returns>
		public virtual String getDomain()
		{
			checkState();
			return domain;
		}

		/// <summary>
		/// Get the user sid.
		/// </summary>
		/// <returns>the user sid</returns>
		public virtual String getUserSid()
		{
			checkState();
			return userSid;
		}

		/// <summary>
		/// Get the group sids.
		/// </summary>
		/// <returns>the group sids.</returns>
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
		/// Set the group sids.
		/// </summary>
		/// <param name="groupSids">the new array of group sids to be set.</param>
		public virtual void setGroupSids(String[] groupSids)
		{
			checkState();
			this.groupSids = groupSids;
		}

		/// <summary>
		/// Returns account identity for this access token
		/// </summary>
		public override AccountIdentity getAccountIdentity()
		{
			// There is no checkState here.
			return new AccountIdentity(user, domain, AccountIdentity.TYPE_NT);
		}
	}
}

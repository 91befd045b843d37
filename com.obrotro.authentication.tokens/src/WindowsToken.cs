/*
 * Wraps a WindowsIdentity as an access token. The constructor copies the user SID and every group
 * SID value out of the identity into strings, and the SID getters return those copies rather than
 * reading the identity again. A ticketing flag, false unless given, can be changed later. Short
 * user name and domain come from splitting identity.Name at its first backslash. destroy drops the
 * identity, and from then on every method except destroy throws through checkState, which tests
 * the identity field for null.
 */
using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;
using System.Collections;
using System.Security.Principal;

namespace com.obrotro.authentication.tokens
{
	public sealed class WindowsToken : SIDBasedToken, SupportsSidEnumeration, SupportsTicketing
	{
		private WindowsIdentity identity = null;
		private bool useTicketing = false;
		private String userSid = null;
		private String[] groupSids = null;


		/// <summary>
		/// Construct an access token wrapping a Windows authentication identity, without ticketing.
		/// </summary>
		/// <param name="identity">the WindowsIdentity to be wrapped.</param>
		public WindowsToken(WindowsIdentity identity)
			: this(identity, false)
		{
		}

		/// <summary>
		/// Construct an access token wrapping a Windows authentication identity.
		/// </summary>
		/// <param name="identity">the WindowsIdentity to be wrapped.</param>
		/// <param name="useTicketing">indicating whether we wish to use ticketing with this identity..</param>
		public WindowsToken(WindowsIdentity identity, bool useTicketing)
		{
			if (identity == null)
			{
				throw new java.lang.IllegalArgumentException("identity must be non-null");
			}
			this.identity = identity;
			this.useTicketing = useTicketing;
			// setUserSid calls checkState, which passes only because identity was assigned above;
			// moving this before that assignment would make the constructor throw.
			setUserSid(identity.User.Value);
			ArrayList groups = new ArrayList();
			IdentityReferenceCollection refs = identity.Groups;
			for (int i = 0; i < refs.Count; i++)
			{
				groups.Add(refs[i].Value);
			}
			// ToArray with the string element type gives a real String[], so the cast holds; an
			// identity with no groups yields an empty array.
			groupSids = (String[])groups.ToArray("".GetType());
		}


		public WindowsIdentity getWindowsIdentity()
		{
			checkState();
			return identity;
		}

		public void setUseTicketing(bool value)
		{
			checkState();
			useTicketing = value;
		}
		public bool getUseTicketing()
		{
			checkState();
			return useTicketing;
		}

		public String getUserIdentity()
		{
			checkState();
			return identity.Name;
		}

		public String getShortUserName()
		{
			checkState();
			String userIdent = identity.Name;
			// Skips past the first backslash, e.g. "CORP\jdoe" has it at index 4, giving "jdoe";
			// with no backslash indexOf is -1, so the whole name is returned.
			return StringImpl.substring(userIdent, StringImpl.indexOf(userIdent, @"\") + 1);
		}

		public void setUserSid(String userSid)
		{
			checkState();
			this.userSid = userSid;
		}

		public void setGroupSids(String[] groupSids)
		{
			checkState();
			this.groupSids = groupSids;
		}

		public String getShortDomain()
		{
			checkState();
			String userName = identity.Name;
			// Takes the text before the first backslash, e.g. "CORP\jdoe" gives "CORP".
			return StringImpl.substring(userName, 0, StringImpl.indexOf(userName, @"\"));
		}

		public String getUserSid()
		{
			checkState();
			return userSid;
		}

		public String[] getGroupSids()
		{
			checkState();
			return groupSids;
		}

		public AccountIdentity getAccountIdentity()
		{
			checkState();
			return new AccountIdentity(getShortUserName(), getShortDomain(), AccountIdentity.TYPE_NT);
		}

		public void destroy()
		{
			// The null test makes a repeated destroy do nothing.
			if (identity != null)
			{
				identity = null;
				userSid = null;
				groupSids = null;
			}
		}

		private void checkState()
		{
			if (identity == null)
			{
				throw new java.lang.IllegalStateException("Method called on destroyed windows token");
			}
		}
	}
}

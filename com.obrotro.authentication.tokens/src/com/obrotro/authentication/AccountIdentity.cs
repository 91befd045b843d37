using System;
using System.Text;

namespace com.obrotro.authentication
{
	/// <summary>
	/// Holds an account name, the authority that manages it and the kind of that authority. Any of
	/// the three may be null, and the getters taking a default substitute that default for null.
	/// </summary>
	public sealed class AccountIdentity
	{

		//***************************************************************************
		// Fields
		//***************************************************************************

		/// <summary>
		/// Used with getAuthorityType(), so callers can identify NT Domains
		/// </summary>
		public const String TYPE_NT = "NT";

		/// <summary>
		/// Used with getAuthorityType() so callers can identify NDS containers
		/// </summary>
		public const String TYPE_NDS = "NDS";

		/// <summary>
		/// Account is primarily identified by a simple account name,
		/// such as NT login name, value of display name in AD, etc.
		/// </summary>
		/// <remarks>If the identity is expressed as
		/// an NT user principal name, UPN, the account name is the shortname portion
		/// of the source UPN. For example, for the UPN myAccount@somedomain.com,
		/// the account name is myAccount.</remarks>
		private String account;

		/// <summary>
		/// Authority which manages that account. This could be an NT domain,
		/// for which the value is the account's NT domain/workgroup or SAM name.
		/// It could be an NDS Context, for which the value is the account's
		/// fully-expanded NDS fully distinguised name. This could be
		/// a DNS name, for which the value should be the domain portion of the source
		/// account's UPN type name, e.g. for a user identified by userName@some.domain,
		/// authority should be "some.domain".
		/// </summary>
		private String authority;

		/// <summary>
		/// Type of Authority the identified account relates to.
		/// </summary>
		private String authorityType;

		/// <summary>
		/// Constructor. This class is meant to be used as a wrapper for
		/// account identification. It is mostly immutable, and allows for
		/// NULLs during construction and output. This allows a client application
		/// to remain ignorant about the user namespace it's using.
		/// </summary>
		/// <param name="account">Account Identifier.</param>
		/// <param name="authority">Authority Name, typically a domain in which the
		/// identified account is valid.</param>
		/// <param name="authorityType">Encoding of "authority" - use TYPE_NT,
		/// TYPE_NDS, etc</param>
		public AccountIdentity(String account,
			String authority,
			String authorityType)
		{
			this.account = account;
			this.authority = authority;
			this.authorityType = authorityType;
		}

		/// <summary>
		/// Convenience method for getting the account identifier
		/// </summary>
		/// <returns>the native protocol's account identifier</returns>
		public String getAccount()
		{
			return getAccount(null);
		}

		/// <summary>
		/// Convenience method for getting the account identifier, sets default if null.
		/// </summary>
		/// <param name="def">output to be used if no id is set</param>
		/// <returns>the native protocol's account identifier</returns>
		public String getAccount(String def)
		{
			// Returns def only when account is null. An empty account is returned as it is.
			return (account != null) ? account : def;
		}

		/// <summary>
		/// Gets the authority that manages the account referenced by this identity structure.
		/// </summary>
		/// <returns>Account's Authority</returns>
		public String getAuthority()
		{
			return getAuthority(null);
		}

		/// <summary>
		/// Gets the authority that manages the account referenced by this identity structure.
		/// </summary>
		/// <param name="def">The default value, if this structure has a null authority</param>
		/// <returns>Account's Authority</returns>
		public String getAuthority(String def)
		{
			return (authority != null) ? authority : def;
		}

		/// <summary>
		/// Gets the type of the authority that manages the identified account.
		/// </summary>
		/// <returns>the authority type.</returns>
		public String getAuthorityType()
		{
			return getAuthorityType(null);
		}

		/// <summary>
		/// Gets the type of the authority that manages the identified account.
		/// </summary>
		/// <param name="def">The default value, if this structure has a null
		/// authority type</param>
		/// <returns>the authority type.</returns>
		public String getAuthorityType(String def)
		{
			return (authorityType != null) ? authorityType : def;
		}

		/// <summary>
		/// Generate a string with all the references properties included.
		/// </summary>
		public override String ToString()
		{
			// Builds "authority\account(type)"; each part is left out when null, so all three null
			// gives "" and only an authority gives "authority\". For example, "CORP", "jsmith" and
			// TYPE_NT give "CORP\jsmith(NT)".
			String retVal = "";
			if (authority != null)
				retVal = retVal + authority + @"\";
			if (account != null)
				retVal = retVal + account;
			if (authorityType != null)
				retVal = retVal + '(' + authorityType + ')';
			return retVal;
		}

		/// <summary>
		/// Null-safe comparison: two nulls are equal, and a null never equals a non-null value.
		/// </summary>
		private bool areEqual(Object a, Object b)
		{
			if (a == null)
				return (b == null);
			else
				return a.Equals(b);
		}


		/// <summary>
		/// Two credentials are equal if all properties are identical.
		/// </summary>
		/// <param name="obj">the object to test.</param>
		public override bool Equals(Object obj)
		{
			// Only another AccountIdentity can be equal. Comparison is case-sensitive, so "corp"
			// and "CORP" are different authorities.
			bool retVal = false;
			if (obj is AccountIdentity)
			{
				AccountIdentity ai = (AccountIdentity)obj;
				if (areEqual(account, ai.account)
					&& areEqual(authority, ai.authority)
					&& areEqual(authorityType, ai.authorityType))
				{
					retVal = true;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Hash code built from the same properties that Equals compares.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hash = 17;
				hash = hash * 31 + ((account != null) ? account.GetHashCode() : 0);
				hash = hash * 31 + ((authority != null) ? authority.GetHashCode() : 0);
				hash = hash * 31 + ((authorityType != null) ? authorityType.GetHashCode() : 0);
				return hash;
			}
		}
	}
}

using System;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// The constructor is private, so CTXS1 is the only instance callers can reach.
	/// </summary>
	public class MPSAuthTicketType
	{
		private String name;

		public static readonly MPSAuthTicketType CTXS1;

		private MPSAuthTicketType(String name)
		{
			this.name = name;
		}
		public virtual String getName()
		{
			return name;
		}
	}

	/// <summary>
	/// Holds a 30-character ticket together with the identity it was issued for. destroy() clears
	/// only the ticket, which also marks the token as destroyed.
	/// </summary>
	public class MPSAuthTicket : AccessToken
	{
		/// <summary>
		/// Authentication Ticket,
		/// 30 characters long,
		/// first 14 characters are the (Domain) user's password,
		/// then a backslash,
		/// next 14 characters are the domain,
		/// last char is an equals sign.
		/// </summary>
		private String ticket;

		/// <summary>
		/// Type of Authentication Ticket we're storing
		/// </summary>
		private MPSAuthTicketType ticketType;

		/// <summary>
		/// Identity of the user whom the ticket describes.
		/// </summary>
		private AccountIdentity userIdentity;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ticket">the ticket value.</param>
		/// <param name="userIdentity">the account identity of the user for whom the ticket was issued.</param>
		public MPSAuthTicket(String ticket, AccountIdentity userIdentity)
		{
			if (ticket == null)
			{
				throw new java.lang.IllegalArgumentException("Ticket must be non-null & non-empty");
			}
			// The split methods below depend on this fixed length of 30.
			if (StringImpl.length(ticket) != 30)
			{
				throw new java.lang.IllegalArgumentException("Ticket must be 30 characters");
			}

			if (userIdentity == null)
			{
				throw new java.lang.IllegalArgumentException("UserIdentity cannot be null");
			}

			this.ticket = ticket;
			ticketType = MPSAuthTicketType.CTXS1;
			this.userIdentity = userIdentity;
		}

		/// <summary>
		/// Get the type of ticket this is.
		/// </summary>
		/// <returns>the ticket type.</returns>
		public virtual String getTicketType()
		{
			// Does not call checkStatus, so this still works after destroy().
			return ticketType.getName();
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY identifier for the user represented by this token
		/// </summary>
		public virtual String getUserIdentity()
		{
			checkStatus();
			return "[MPSAuthTicket for " + userIdentity + "]";
		}

		/// <summary>
		/// Get a non-null, NON-EMPTY, brief identifier for the user represented by this token.
		/// </summary>
		public virtual String getShortUserName()
		{
			checkStatus();
			return userIdentity.getAccount();
		}

		/// <summary>
		/// Get the raw native token.
		/// </summary>
		/// <returns>the MPS Auth ticket.</returns>
		public virtual String getTicketValue()
		{
			checkStatus();
			return ticket;
		}

		/// <summary>
		/// Get the username portion of the native token.
		/// </summary>
		/// <returns>the username portion of the ticket.</returns>
		public virtual String getTicketUser()
		{
			checkStatus();
			String ret = userIdentity.getAccount("");
			if (StringImpl.lastIndexOf(ret, "@") != -1)
			{
				ret = StringImpl.substring(ret, 0, StringImpl.lastIndexOf(ret, "@"));
			}
			return ret;
		}

		/// <summary>
		/// Get the domain portion of the native token.
		/// </summary>
		/// <returns>the domain portion of the MPS Auth Ticket.</returns>
		public virtual String getTicketDomain()
		{
			checkStatus();
			// 30 / 2 - 1 = 14, so the result is "\" followed by characters 14 to 29.
			return @"\" + StringImpl.substring(ticket, StringImpl.length(ticket) / 2 - 1);
		}

		/// <summary>
		/// Get the password portion of the native token.
		/// </summary>
		/// <returns>the password portion of the MPS Auth Ticket.</returns>
		public virtual String getTicketPassword()
		{
			checkStatus();
			// Returns the first 14 characters, 0 to 13.
			return StringImpl.substring(ticket, 0, StringImpl.length(ticket) / 2 - 1);
		}

		/// <summary>
		/// Returns account identity for this access token
		/// </summary>
		public virtual AccountIdentity getAccountIdentity()
		{
			checkStatus();
			return userIdentity;
		}

		/// <summary>
		/// Erase any state held by this token
		/// </summary>
		public virtual void destroy()
		{
			ticket = null;
		}

		private void checkStatus()
		{

			if (ticket == null)
			{
				throw new java.lang.IllegalStateException("Attempting to use a destroyed Access Token");
			}
		}
	}
}

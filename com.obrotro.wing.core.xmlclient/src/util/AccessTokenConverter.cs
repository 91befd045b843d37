/*
 * Converts between access tokens and the credential structures of the XML protocols. Token to
 * credentials fills a private CredentialsAdaptor and then asks it for NFuse or MachineControl
 * output. The reverse wraps NFuse, PNAgent or MachineControl credentials in the same adaptor and
 * rebuilds a token from the user name, domain, domain type and password. Passwords travel in the
 * ctx1 encoding, which is applied and removed here.
 */
using com.obrotro.authentication;
using com.obrotro.authentication.tokens;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.xml.NFuseProtocol;
using com.obrotro.wing.util;

namespace com.obrotro.wing.core.xmlclient.util
{
	public class AccessTokenConverter
	{
		private AccessTokenConverter()
		{
		}

		public static Credentials accessTokenToNFuseCredentials(AccessToken token)
		{
			return accessTokenToNFuseCredentials(token, false, true);
		}

		public static Credentials accessTokenToNFuseCredentials(AccessToken token, bool integrated, bool includeSids)
		{
			return accessTokenToNFuseCredentials(token, integrated, includeSids, true);
		}

		public static Credentials accessTokenToNFuseCredentials(AccessToken token, bool integrated, bool includeSids, bool includePassword)
		{
			CredentialsAdaptor adaptor = accessTokenToCredentials(token, integrated, includeSids, includePassword);
			if (adaptor == null)
			{
				return null;
			}
			return adaptor.getNFuseCredentials();
		}

		public static com.obrotro.xml.MachineControlProtocol.Credentials accessTokenToMachineControlCredentials(AccessToken token, bool integrated, bool includeSids)
		{
			CredentialsAdaptor adaptor = accessTokenToCredentials(token, integrated, includeSids, true);
			if (adaptor == null)
			{
				return null;
			}
			return adaptor.getMachineControlCredentials();
		}

		/// <summary>
		/// Branch order decides the output. NDS tokens are handled before the integrated check, so
		/// they keep user, tree and password even when integrated is true, while any later token
		/// type then becomes link-authenticated. AllUserToken gives null, and a token that matches
		/// no branch gives an empty adaptor.
		/// </summary>
		private static CredentialsAdaptor accessTokenToCredentials(AccessToken token, bool integrated, bool includeSids, bool includePassword)
		{
			CredentialsAdaptor creds = new CredentialsAdaptor();
			string password = null;
			if (token is AllUserToken)
			{
				return null;
			}
			if (token is GuestToken)
			{
				creds.setAnonymousUser("");
			}
			else if (token is NDSCredentials)
			{
				NDSCredentials ndsToken = (NDSCredentials)token;
				creds.setUsername(ndsToken.getName());
				creds.setDomainType("NDS");
				creds.setDomain(ndsToken.getTree());
				password = ((ChangeablePasswordBasedAccessToken)ndsToken).getPassword();
			}
			else if (integrated)
			{
				creds.setLinkAuthenticated("");
			}
			else if (token is UPNCredentials)
			{
				UPNCredentials userPartNSPCredentials = (UPNCredentials)token;
				creds.setUsername(userPartNSPCredentials.getUPN());
				creds.setDomainType("NT");
				creds.setDomain("");
				password = ((ChangeablePasswordBasedAccessToken)userPartNSPCredentials).getPassword();
			}
			else if (token is UserDomainPasswordCredentials)
			{
				UserDomainPasswordCredentials ubdToken = (UserDomainPasswordCredentials)token;
				creds.setUsername(ubdToken.getUser());
				creds.setDomainType("NT");
				creds.setDomain(ubdToken.getDomain());
				password = ((ChangeablePasswordBasedAccessToken)ubdToken).getPassword();
			}
			else if (token is SupportsSidEnumeration)
			{
				addIDElements(creds, (SIDBasedToken)(object)token, includeSids);
			}
			// Only the NDS, UPN and user/domain branches set a password, so guest, integrated and
			// SID-based credentials never carry one.
			if (includePassword && password != null)
			{
				creds.setPasswordEncoding("ctx1");
				creds.setPassword(ctx1ScramblePassword(password));
			}
			return creds;
		}

		/// <summary>
		/// The SAM identity is always added. With includeSids the user SID follows, then each group
		/// SID, and a null user SID or group list throws SidEnumerationFailed, so partial SIDs are
		/// never sent.
		/// </summary>
		private static void addIDElements(CredentialsAdaptor creds, SIDBasedToken sidBasedToken, bool includeSids)
		{
			creds.addId("SAM", ((AccessToken)(object)sidBasedToken).getUserIdentity());
			if (includeSids)
			{
				if (sidBasedToken.getUserSid() == null || sidBasedToken.getGroupSids() == null)
				{
					throw new TransactionStatusException("SidEnumerationFailed");
				}
				creds.addId("SID", sidBasedToken.getUserSid());
				string[] groupSids = sidBasedToken.getGroupSids();
				for (int i = 0; i < groupSids.Length; ++i)
				{
					creds.addId("SID", groupSids[i]);
				}
			}
		}

		public static AccessToken credentialsToAccessToken(Credentials creds)
		{
			CredentialsAdaptor adaptor = new CredentialsAdaptor(creds);
			return credentialsToAccessToken(adaptor);
		}

		public static AccessToken credentialsToAccessToken(com.obrotro.xml.PNAgentProtocol.Credentials creds)
		{
			CredentialsAdaptor adaptor = new CredentialsAdaptor(creds);
			return credentialsToAccessToken(adaptor);
		}

		public static AccessToken credentialsToAccessToken(com.obrotro.xml.MachineControlProtocol.Credentials creds)
		{
			CredentialsAdaptor adaptor = new CredentialsAdaptor(creds);
			return credentialsToAccessToken(adaptor);
		}

		/// <summary>
		/// An anonymous-user marker, or user name, password and domain all null, yields a
		/// GuestToken. Otherwise the domain type is read only when a domain is present, and a null
		/// password becomes an empty string.
		/// </summary>
		private static AccessToken credentialsToAccessToken(CredentialsAdaptor creds)
		{
			AccessToken token = null;
			if (creds.getAnonymousUser() != null)
			{
				token = new GuestToken();
			}
			else if (creds.getUsername() == null && creds.getPassword() == null && creds.getDomain() == null)
			{
				token = new GuestToken();
			}
			else
			{
				string domain = "";
				string domainType = null;
				if (creds.getDomain() != null)
				{
					domain = creds.getDomain();
					domainType = creds.getDomainType();
				}
				string password = "";
				if (creds.getPassword() != null)
				{
					// Only passwords marked ctx1 are unscrambled; any other or missing encoding is
					// taken as plain text.
					if ("ctx1".Equals(creds.getPasswordEncoding()))
					{
						password = ctx1UnscramblePassword(creds.getPassword());
					}
					else
					{
						password = creds.getPassword();
					}
				}
				token = credentialsToAccessToken(creds.getUsername(), domain, password, domainType);
			}
			return token;
		}

		public static AccessToken credentialsToAccessToken(string userName, string domain, string password, string domainType)
		{
			if (userName == null)
			{
				userName = "";
			}
			int index = userName.IndexOf('\\');
			if (index > 0)
			{
				string userDomain = userName.Substring(0, index).Trim();
				userName = userName.Substring(index + 1).Trim();
				// A user or domain part left blank after trimming, as in "CORP\ ", makes the
				// method return null.
				if (userName.Length == 0 || userDomain.Length == 0)
				{
					return null;
				}
				domain = userDomain;
			}
			if (userName.IndexOf('@') != -1)
			{
				if (userName.StartsWith("@", System.StringComparison.Ordinal) || userName.EndsWith("@", System.StringComparison.Ordinal))
				{
					return null;
				}
				return new UPNCredentials(userName, password);
			}
			else if (string.Equals("NDS", domainType, System.StringComparison.OrdinalIgnoreCase))
			{
				return new NDSCredentials(userName, domain, password);
			}
			else
			{
				if (userName.Length == 0)
				{
					return null;
				}
				return new UserDomainPasswordCredentials(userName, domain, password);
			}
		}

		/// <summary>
		/// Returns false and leaves the request untouched for tokens that are not password based.
		/// Domain and user name come from the default NFuse conversion, but OldPassword is read
		/// straight from the token, not from the scrambled credential field.
		/// </summary>
		public static bool fillChangePasswordReq(AccessToken token, com.obrotro.xml.AdminProtocol.RequestChangePassword req)
		{
			if (!(token is PasswordBasedToken))
			{
				return false;
			}
			Credentials creds = accessTokenToNFuseCredentials(token);
			req.Domain = null;
			if ((object)creds.Domain != null)
			{
				req.Domain = new com.obrotro.xml.AdminProtocol.Domain();
				req.Domain.Domain = creds.Domain.Domain;
				req.Domain.type = creds.Domain.type;
			}
			req.UserName = creds.UserName;
			req.OldPassword = ((PasswordBasedToken)(object)token).getPassword();
			return true;
		}

		/// <summary>
		/// UTF-8 bytes are XORed with a fixed key and then text-encoded with encodeAtoP;
		/// ctx1UnscramblePassword undoes the two codec steps in reverse order.
		/// </summary>
		private static string ctx1ScramblePassword(string password)
		{
			sbyte[] bytes = (sbyte[])(object)System.Text.Encoding.UTF8.GetBytes(password);
			bytes = ObrotroCodec.encodeXOR(bytes, (sbyte)(-91));
			password = ObrotroCodec.encodeAtoP(bytes);
			return password;
		}

		private static string ctx1UnscramblePassword(string password)
		{
			sbyte[] bytes = ObrotroCodec.decodeAtoP(password);
			bytes = ObrotroCodec.decodeXOR(bytes, (sbyte)(-91));
			password = Strings.fromUTF16LEBytes(bytes);
			return password;
		}

		/// <summary>
		/// A null token gives null, and a guest token gives account "Anonymous" with no authority.
		/// Other tokens have their identity copied, with a null or empty authority type replaced by
		/// "NT"; a token with no identity yields null.
		/// </summary>
		public static AccountIdentity getRadeAccountIdentity(AccessToken token)
		{
			AccountIdentity acctId = null;
			if (token != null)
			{
				if (token is GuestToken)
				{
					acctId = new AccountIdentity("Anonymous", null, null);
				}
				else
				{
					acctId = token.getAccountIdentity();
					if (acctId != null)
					{
						string authorityType = acctId.getAuthorityType();
						if (authorityType == null || "".Equals(authorityType))
						{
							authorityType = "NT";
						}
						acctId = new AccountIdentity(acctId.getAccount(""), acctId.getAuthority(""), authorityType);
					}
				}
			}
			return acctId;
		}
	}
}

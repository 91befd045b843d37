/*
 * Decides whether an access token is acceptable under the configured authentication point, then
 * optionally hands it to a chained validator. Both public check methods call checkAccessTokenImpl,
 * which picks a branch by token type and by which WI auth methods are enabled. Password tokens go
 * to validateExplicitCredentials, and Windows tokens go to the Windows-specific
 * validateCredentials overload. If this check succeeds and a chained validator exists, the chained
 * validator's result is returned in place of this one. Username/password, UPN and NDS tokens need
 * a chained validator; without one, the check throws before any validation.
 */
using System;
using com.obrotro.wing;
using com.obrotro.wing.types;
using com.obrotro.authentication.tokens;
using com.obrotro.wi.config;
using com.obrotro.wi.config.auth;
using com.obrotro.wi.types;
namespace com.obrotro.wi.util
{
	public class WIAccessTokenValidator : AccessTokenValidator
	{ 
		
		new virtual public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override string  ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		/// <summary>
		/// Required configuration; the constructor rejects null, so later calls to
		/// authConfig.getAuthPoint() need no null check.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AuthenticationConfiguration authConfig = null;
		/// <summary>
		/// Optional next validator, consulted only after this class's own check succeeds; must be
		/// present for username/password, UPN and NDS tokens.
		/// </summary>
		private AccessTokenValidator chained = null;
		public WIAccessTokenValidator(AuthenticationConfiguration authConfig):base()
		{
			this.authConfig = null;
			chained = null;
			if (authConfig == null)
			{
				throw new java.lang.IllegalArgumentException("Authentication configuration cannot be null");
			}
			this.authConfig = authConfig;
		}
		/// <summary>
		/// Builds a chained validator; the delegated constructor still enforces a non-null
		/// configuration.
		/// </summary>
		public WIAccessTokenValidator(AuthenticationConfiguration authConfig, AccessTokenValidator validator):this(authConfig)
		{
			chained = validator;
		}
		/// <summary>
		/// Passes only if the method's credential format is ALL or DOMAIN_USERNAME. When domains
		/// are restricted, the token's domain must also be non-null and listed. For example, a
		/// method whose format is UPN fails every domain/username token, whatever its domain.
		/// </summary>
		private AccessTokenValidationResult validateCredentials(AuthMethod am, UserDomainPasswordCredentials token)
		{
			AccessTokenValidationResult result = AccessTokenValidationResult.FAILED;
			CredentialFormat format = am.getCredentialFormat();
			if (format == CredentialFormat.ALL || format == CredentialFormat.DOMAIN_USERNAME)
			{
				if (am.getDomainsRestricted())
				{
					System.String domain = token.getDomain();
					if (domain != null && am.isValidDomain(domain))
					{
						result = AccessTokenValidationResult.SUCCESS;
					}
				}
				else
				{
					result = AccessTokenValidationResult.SUCCESS;
				}
			}
			return result;
		}
		/// <summary>
		/// Passes only for format ALL or UPN. An empty suffix list accepts any suffix; otherwise
		/// the token's full domain must be non-null and accepted by isValidUPNSuffix.
		/// </summary>
		private AccessTokenValidationResult validateCredentials(AuthMethod am, UPNCredentials token)
		{
			AccessTokenValidationResult result = AccessTokenValidationResult.FAILED;
			CredentialFormat format = am.getCredentialFormat();
			if (format == CredentialFormat.ALL || format == CredentialFormat.UPN)
			{
				if (am.getUPNSuffixes().isEmpty() == false)
				{
					System.String fullDomain = token.getFullDomain();
					if (fullDomain != null && am.isValidUPNSuffix(fullDomain))
					{
						result = AccessTokenValidationResult.SUCCESS;
					}
				}
				else
				{
					result = AccessTokenValidationResult.SUCCESS;
				}
			}
			return result;
		}
		/// <summary>
		/// Has no credential-format check. An empty context list accepts any context; otherwise the
		/// token's context must be non-null and valid.
		/// </summary>
		private AccessTokenValidationResult validateCredentials(ExplicitNDSAuth ndsAuth, NDSCredentials token)
		{
			AccessTokenValidationResult result = AccessTokenValidationResult.FAILED;
			if (ndsAuth.getContextList().isEmpty() == false)
			{
				System.String context = token.getContext();
				if (context != null && ndsAuth.isValidContext(context))
				{
					result = AccessTokenValidationResult.SUCCESS;
				}
			}
			else
			{
				result = AccessTokenValidationResult.SUCCESS;
			}
			return result;
		}
		/// <summary>
		/// Has no credential-format check, and the domain is tested only when domains are
		/// restricted. The test uses the short domain rather than a full one.
		/// </summary>
		private AccessTokenValidationResult validateCredentials(AuthMethod auth, WindowsToken token)
		{
			AccessTokenValidationResult result = AccessTokenValidationResult.FAILED;
			if (auth.getDomainsRestricted())
			{
				System.String domain = token.getShortDomain();
				if (domain != null && auth.isValidDomain(domain))
				{
					result = AccessTokenValidationResult.SUCCESS;
				}
			}
			else
			{
				result = AccessTokenValidationResult.SUCCESS;
			}
			return result;
		}
		/// <summary>
		/// Returns false for an auth point that is not a WIAuthPoint, so explicit validation is
		/// then skipped.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		virtual public bool isExplicitAvailable()
		{
			AuthPoint authPoint = authConfig.getAuthPoint();
			if ((authPoint is WIAuthPoint))
			{
				WIAuthPoint wiAuthPoint = (WIAuthPoint) authPoint;
				return wiAuthPoint.isAuthMethodEnabled(WIAuthType.EXPLICIT);
			}
			return false;
		}
		/// <summary>
		/// Returns null for an auth point that is not a WIAuthPoint.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		virtual public AuthMethod getExplicitAuthMethod()
		{
			AuthPoint authPoint = authConfig.getAuthPoint();
			if ((authPoint is WIAuthPoint))
			{
				WIAuthPoint wiAuthPoint = (WIAuthPoint) authPoint;
				return wiAuthPoint.getAuthMethod(WIAuthType.EXPLICIT);
			}
			return null;
		}
		/// <exception cref="com.obrotro.wing.SourceIOException">
		/// </exception>
		virtual public AccessTokenValidity checkAccessTokenWithExpiry(AccessToken token)
		{
			// Runs before validation, so a missing chain throws even for a token that would have
			// failed anyway.
			if (token is UserDomainPasswordCredentials || token is UPNCredentials || token is NDSCredentials)
			{
				// we only allow UPD, UPN, NDS in a chain.
				if (chained == null)
				{
					throw new java.lang.IllegalStateException("Must have a chained validator for explicit tokens");
				}
			}
			AccessTokenValidationResult result = checkAccessTokenImpl(token);
			// On failure the chain is never asked. On success the chained validator's answer
			// replaces this one entirely.
			if (result.isSuccess())
			{
				if (chained != null)
				{
					return chained.checkAccessTokenWithExpiry(token);
				}
			}
			return new AccessTokenValidity(result);
		}
		/// <exception cref="com.obrotro.wing.SourceIOException">
		/// </exception>
		virtual public AccessTokenValidity checkAccessTokenWithAccountInfo(SIDBasedToken token)
		{
			// Has the same chain requirement and delegation rule as checkAccessTokenWithExpiry,
			// but delegates to the account-info check.
			if (token is UserDomainPasswordCredentials || token is UPNCredentials || token is NDSCredentials)
			{
				// we only allow UPD, UPN, NDS in a chain.
				if (chained == null)
				{
					throw new java.lang.IllegalStateException("Must have a chained validator for explicit tokens");
				}
			}
			AccessTokenValidationResult result = checkAccessTokenImpl(token);
			if (result.isSuccess())
			{
				if (chained != null)
				{
					return chained.checkAccessTokenWithAccountInfo(token);
				}
			}
			return new AccessTokenValidity(result);
		}
		/// <exception cref="com.obrotro.wing.SourceIOException">
		/// </exception>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		virtual public AccessTokenValidationResult checkAccessTokenImpl(AccessToken token)
		{
			AccessTokenValidationResult result = AccessTokenValidationResult.FAILED;
			// Any auth point that is not a WIAuthPoint accepts every token without further checks.
			if (!(authConfig.getAuthPoint() is WIAuthPoint))
			{
				result = AccessTokenValidationResult.SUCCESS;
				return result;
			}
			// Branches are tried in order: password, guest, Windows. A token that matches no
			// enabled branch keeps the initial FAILED result.
			WIAuthPoint wiAuthPoint = (WIAuthPoint)authConfig.getAuthPoint();
			// Check password based tokens (Explicit)
			if (token is PasswordBasedToken && isExplicitAvailable())
				result = validateExplicitCredentials(token, getExplicitAuthMethod());
			else if (token is GuestToken && wiAuthPoint.isAuthMethodEnabled(WIAuthType.ANONYMOUS))
				result = AccessTokenValidationResult.SUCCESS;
			else if (token is WindowsToken)
			{
				// A null result means no Windows-capable method is enabled, so the token stays
				// FAILED.
				AuthMethod am = getWindowsAuthenticationMethod(wiAuthPoint);
				if (am != null)
					result = validateCredentials(am, (WindowsToken)token);
			} 
			return result;
		}
		/// <summary>
		/// Dispatches on the concrete token type. NDS tokens pass only when the explicit method is
		/// an ExplicitNDSAuth, and any other password token type fails.
		/// </summary>
		private AccessTokenValidationResult validateExplicitCredentials(AccessToken token, AuthMethod am)
		{
			if (token is UserDomainPasswordCredentials)
			{
				return validateCredentials(am, (UserDomainPasswordCredentials)token);
			}
			else if (token is UPNCredentials)
			{
				return validateCredentials(am, (UPNCredentials)token);
			}
			else if (token is NDSCredentials)
			{
				if (am is ExplicitNDSAuth)
					return validateCredentials((ExplicitNDSAuth) am, (NDSCredentials) token);
			}
			return AccessTokenValidationResult.FAILED;
		}
		/// <summary>
		/// Uses a fixed priority: certificate single sign-on, then single sign-on, then
		/// certificate. The first enabled method wins, and null is returned if none is enabled.
		/// </summary>
		private AuthMethod getWindowsAuthenticationMethod(WIAuthPoint wiAuthPoint)
		{
			if (wiAuthPoint.isAuthMethodEnabled(WIAuthType.CERTIFICATE_SINGLE_SIGN_ON))
				return wiAuthPoint.getAuthMethod(WIAuthType.CERTIFICATE_SINGLE_SIGN_ON);
			else if (wiAuthPoint.isAuthMethodEnabled(WIAuthType.SINGLE_SIGN_ON))
				return wiAuthPoint.getAuthMethod(WIAuthType.SINGLE_SIGN_ON);
			else if (wiAuthPoint.isAuthMethodEnabled(WIAuthType.CERTIFICATE))
				return wiAuthPoint.getAuthMethod(WIAuthType.CERTIFICATE);
			else
				return null;
		}
	}
}

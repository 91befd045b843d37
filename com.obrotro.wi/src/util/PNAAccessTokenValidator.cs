/*
 * Decides which authentication method counts as explicit for this validator and wraps token checks
 * in an AccessTokenValidity. Only a WIAuthPoint can supply a method; any other auth point yields
 * false or null.
 */
namespace com.obrotro.wi.util
{
	using com.obrotro.authentication.tokens;
	using com.obrotro.wi.config;
	using com.obrotro.wi.config.auth;
	using com.obrotro.wi.types;
	using com.obrotro.wing;
	
	public class PNAAccessTokenValidator:WIAccessTokenValidator
	{
		public PNAAccessTokenValidator(AuthenticationConfiguration authConfig):base(authConfig)
		{
		}
		
		public override bool isExplicitAvailable()
		{
			if (authConfig.getAuthPoint() is WIAuthPoint)
			{
				WIAuthPoint wiAuthPoint = (WIAuthPoint) authConfig.getAuthPoint();
				
				// Need to check both explicit and implicit auth because client auth
				// can be selected in either
				AuthMethod implicitMethod = wiAuthPoint.getAuthMethod(com.obrotro.wi.types.WIAuthType.SINGLE_SIGN_ON);
				// Returns true if explicit authentication is enabled, or if a single sign-on
				// method exists whose ICA authentication is not Kerberos pass-through.
				return (wiAuthPoint.isAuthMethodEnabled(com.obrotro.wi.types.WIAuthType.EXPLICIT)
					|| (implicitMethod != null && implicitMethod.getAuthToICAServer() != com.obrotro.wi.types.IcaAuthType.KERBEROS_PASSTHROUGH));
			}
			else
			{
				return false;
			}
		}
		
		public override AuthMethod getExplicitAuthMethod()
		{
			if (authConfig.getAuthPoint() is WIAuthPoint)
			{
				WIAuthPoint wiAuthPoint = (WIAuthPoint) authConfig.getAuthPoint();
				
				// If explicit enabled, always select that, otherwise we're
				// using implicit
				AuthMethod authMethod = wiAuthPoint.getAuthMethod(com.obrotro.wi.types.WIAuthType.EXPLICIT);
				// Uses the single sign-on method only when no explicit method is configured and
				// that method's ICA authentication is not Kerberos pass-through; otherwise it
				// returns null.
				if (authMethod == null)
				{
					AuthMethod authMethod2 = wiAuthPoint.getAuthMethod(com.obrotro.wi.types.WIAuthType.SINGLE_SIGN_ON);
					if (authMethod2 != null && authMethod2.getAuthToICAServer() != com.obrotro.wi.types.IcaAuthType.KERBEROS_PASSTHROUGH)
					{
						authMethod = authMethod2;
					}
				}
				
				return authMethod;
			}
			else
			{
				return null;
			}
		}
		
		public override AccessTokenValidity checkAccessTokenWithExpiry(AccessToken token)
		{
			// Wraps the inherited checkAccessTokenImpl result, so the outcome depends entirely on
			// that check.
			return new AccessTokenValidity(checkAccessTokenImpl(token));
		}
		
		public virtual AccessTokenValidity checkAccessTokenWithAccountInfo(AccessToken token)
		{
			// Always throws UnsupportedOperationException, so callers must not use it with this
			// validator.
			throw new java.lang.UnsupportedOperationException();
		}
	}
}

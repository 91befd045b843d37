/*
 * Translates a TransactionStatusException from the XML service into an access-token validation
 * result, and from there into the matching access-token exception. Error ids with no mapping yield
 * null from both methods, so callers must handle an unrecognised failure themselves.
 */
using com.obrotro.authentication.tokens;
using com.obrotro.wing.types;
using com.obrotro.wing.core.xmlclient.types;

namespace com.obrotro.wing.core.xmlclient.util
{
	public class AccessStatusConverter
	{
		private AccessStatusConverter()
		{
		}

		/// <summary>
		/// Ids are checked with isEqual in a fixed order. The bad-credentials id and UserNotFound
		/// both collapse to the generic FAILED result.
		/// </summary>
		public static AccessTokenValidationResult convertToCode(TransactionStatusException tse)
		{
			AccessTokenValidationResult code = null;
			if (tse.isEqual("CharlotteErrorAccountDisabled"))
			{
				code = AccessTokenValidationResult.FAILED_ACCOUNT_DISABLED;
			}
			else if (tse.isEqual("CharlotteErrorAccountLockedOut"))
			{
				code = AccessTokenValidationResult.FAILED_ACCOUNT_LOCKED_OUT;
			}
			else if (tse.isEqual("CharlotteErrorCredentialsExpired"))
			{
				code = AccessTokenValidationResult.FAILED_ACCOUNT_EXPIRED;
			}
			else if (tse.isEqual("CharlotteErrorCredentialsMustChange"))
			{
				code = AccessTokenValidationResult.FAILED_SECRET_EXPIRED;
			}
			else if (tse.isEqual("CharlotteErrorInvalidLogonHours"))
			{
				code = AccessTokenValidationResult.FAILED_OUTSIDE_LOGIN_HOURS;
			}
			else if (tse.isEqual("CharlotteErrorBadCredentials"))
			{
				code = AccessTokenValidationResult.FAILED;
			}
			else if (tse.isEqual("UserNotFound"))
			{
				code = AccessTokenValidationResult.FAILED;
			}
			return code;
		}

		public static AccessTokenException convertToException(TransactionStatusException tse, string msg, AccessToken token, string sourceName, AccessTokenValidator validator, PasswordChanger changer)
		{
			AccessTokenException ate = null;
			AccessTokenValidationResult code = convertToCode(tse);
			if ((object)code != null)
			{
				// Only the must-change-credentials failure becomes a PasswordExpiredException, the
				// one case that receives the PasswordChanger; every other mapped code is wrapped
				// in an AccessTokenInvalidException that carries the code.
				if ((object)code == (object)AccessTokenValidationResult.FAILED_SECRET_EXPIRED)
				{
					ate = new PasswordExpiredException(msg, token, sourceName, validator, changer);
				}
				else
				{
					ate = new AccessTokenInvalidException(msg, token, sourceName, validator, code);
				}
			}
			return ate;
		}
	}
}

/*
 * Token exposing its password and a settable password-expired flag.
 */
using System;

namespace com.obrotro.authentication.tokens
{
	public interface PasswordBasedToken : AccessToken, SupportsTicketing
	{
		String getPassword();

		bool hasPasswordExpired();
		void expirePassword();
	}
}

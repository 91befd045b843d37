/*
 * Access token that also lets callers replace its secret value.
 */
using System;

namespace com.obrotro.authentication.tokens
{
	public interface ChangeableSecretToken : AccessToken
	{
		void setSecret(String value);
	}
}

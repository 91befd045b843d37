/*
 * An AccessToken variant carrying one user SID string and an array of group SID strings, each with
 * a getter and setter.
 */
using System;
using com.ms.vjsharp.cor;

namespace com.obrotro.authentication.tokens
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/authentication/tokens/AccessToken;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface SIDBasedToken : AccessToken
	{
		System.String getUserSid();

		System.String[] getGroupSids();

		void setUserSid(System.String userSid);

		void setGroupSids(System.String[] groupSids);
	}
}

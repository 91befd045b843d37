/*
 * Lets a type report, through one boolean getter, whether ticketing is used.
 */
using System;
using com.ms.vjsharp.cor;

namespace com.obrotro.authentication.tokens
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface SupportsTicketing
	{
		System.Boolean getUseTicketing();
	}
}

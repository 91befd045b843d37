using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// Utility functions for dealing with passwords
	/// </summary>
	public class PasswordUtilities
	{
		/// <summary>
		/// Only a class holding this constant is shown here.
		/// </summary>
		private const short OBFUSCATION_KEY = (short)0x6C3D;

		private PasswordUtilities()
		{
		}
	}
}

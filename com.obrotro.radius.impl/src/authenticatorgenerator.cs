/*
 * Produces 16-byte random values from one shared SecureRandom.
 */
namespace com.obrotro.radius.impl
{
using System.Runtime.CompilerServices;

using com.ms.vjsharp.lang;

using com.ms.vjsharp.util;

using java.io;

using java.lang;

using java.security;

using java.util;
[com.ms.vjsharp.cor.JavaFlags(32)]
	public class AuthenticatorGenerator
	{
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[com.ms.vjsharp.cor.JavaFlags(32778)]
		private static Class c;
		private static SecureRandom m_rng;
		/// <summary>
		/// The private constructor prevents instances, so the class is used only through its static
		/// members.
		/// </summary>
		private  AuthenticatorGenerator()
		{
		}
		/// <summary>
		/// Each call fills a new 16-byte array. The type-level synchronization and the lock on c
		/// both make concurrent callers take turns using m_rng.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static sbyte[] generate()
		{
			object b;
			
			b = c;
			System.Threading.Monitor.Enter(b);
	
			try
			{
				sbyte[] a = new sbyte[16];
				m_rng.nextBytes(a);
				return a;
			}
			finally
			{System.Threading.Monitor.Exit(b);}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone((object) this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString((object) this);
		}
		

	}

}

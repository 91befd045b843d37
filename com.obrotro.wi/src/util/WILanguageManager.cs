/*
 * Manages languages using a required environment adaptor. A null default locale falls back to the
 * JVM default locale. Construction builds a WILanguageRegistry from the adaptor, and
 * discoverLanguages replaces that registry with a fresh one, which rescans the language packs.
 */
using com.obrotro.wing.util;
using com.obrotro.wing;
using com.obrotro.wi.config;
using com.obrotro.wi.types;
using com.obrotro.wi.localization;
namespace com.obrotro.wi.util
{
	public class WILanguageManager : LanguageManager
	{
		public WILanguageManager(StaticEnvironmentAdaptor envAdaptor, java.util.Locale defaultLocale)
		{
			if (envAdaptor == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null adaptor");
			}
			// defaultLocale could be null at this point
			if (defaultLocale != null)
				setDefaultLocale(defaultLocale);
			else
				this.setDefaultLocale(java.util.Locale.getDefault());
			// Stored so that discoverLanguages can rebuild the registry later from the same
			// adaptor.
			this.envAdaptor = envAdaptor;
			langRegistry = new WILanguageRegistry(envAdaptor);
		}
		/// <summary> Discover the languages present in the language packs.</summary>
		override public void  discoverLanguages()
		{
			// Replaces the whole registry instead of updating it, so packs added since the last
			// scan are found.
			langRegistry = new WILanguageRegistry(envAdaptor);
		}
		override public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override string  ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}

/*
 * Registers languages under the "CommonLanguages" key and the WI version number, using a resource
 * bundle factory for the LangRegistry bundle. The private location is always scanned. The central
 * location is scanned only when a backup location is known.
 */
using System;
using com.obrotro.wing;
using com.obrotro.wi.types;
using com.obrotro.wi.config;
using com.obrotro.wi.localization;
namespace com.obrotro.wi.util
{
	public class WILanguageRegistry:LanguageRegistry
	{
		override public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override string  ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		private static System.String KEY_COMMON_LANGUAGES = "CommonLanguages";
		private static System.String RESBUNDLE = "com.obrotro.wi.resx.LangRegistry";
		public WILanguageRegistry(StaticEnvironmentAdaptor envAdaptor):base(envAdaptor, KEY_COMMON_LANGUAGES, com.obrotro.wi.Version.getVersionNumber())
		{
			bundleFactory = envAdaptor.getResourceBundleFactory(RESBUNDLE);
			findLanguagePacks(ResourceLocation.PRIVATE);
			// The inherited backup location decides whether a central scan is done at all.
			if (langBackupLocation != null)
			{
				findLanguagePacks(ResourceLocation.CENTRAL);
			}
		}
	}
}

/*
 * Wraps a culture as a locale whose name and display name are stored with underscores in place of
 * hyphens, so "en-US" becomes "en_US"; FromStoredLocale reverses this. Equality ignores case on
 * the stored name.
 */
using System;
using System.Globalization;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
	// set of locales (or language culture names) used by WI for which there 
	// are distinct translations.
	internal class StandardLocale : LocaleBase
	{
		private const string CHINESE_SIMPLIFIED = "zh_CHS";
		private const string CHINESE_TRADITIONAL = "zh_CHT";

		public StandardLocale( CultureInfo ci )
		{
			this.Name = ToStoredLocale(ci.Name);
			this.DisplayName = ToStoredLocale(ci.DisplayName);
		}
		
		public override bool Equals(object obj)
		{
			bool isEqual = false;
			StandardLocale locale = obj as StandardLocale;
			if (locale != null)
				isEqual = (String.Compare(locale.Name, this.Name, true) == 0);
			return isEqual;
		}

		public override int GetHashCode()
		{
			// Upper-casing keeps the hash consistent with the case-insensitive Equals, so "en_us"
			// and "EN_US" hash alike.
			string str = this.Name.ToUpper();
			return str.GetHashCode();
		}

		internal static bool IsChinese(string langCode)
		{
			return ( 0 == String.Compare(langCode, CHINESE_SIMPLIFIED, true)
				|| 0 == String.Compare(langCode, CHINESE_TRADITIONAL, true));
		}

		internal static string ToStoredLocale(string name)
		{
			return name.Replace('-','_');
		}

		internal static string FromStoredLocale(string name)
		{
			return name.Replace('_','-');
		}
	}
}

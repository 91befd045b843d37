/*
 * Holds a locale name that has no culture behind it; all instances share the resource display
 * name, so custom locales order among themselves by their lowercased display text, in which only
 * the name differs.
 */
using System;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    public class CustomLocale : LocaleBase
    {
        public CustomLocale()
        {
            DisplayName = Strings.CustomiseAppearance_UserDefined;
        }

        public CustomLocale(string locale)
            : this()
        {
            Name = locale;
        }

        public override int CompareTo(Object obj)
        {
            if (obj is CustomLocale)
            {
                return ToString().ToLower().CompareTo(((CustomLocale)obj).ToString().ToLower());
            }
            else
            {
                return base.CompareTo(obj);
            }
        }
    }
}

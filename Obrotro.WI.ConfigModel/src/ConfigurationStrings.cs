using System;

namespace Obrotro.WI.ConfigModel
{
    /// <summary>
    /// Fixed texts of the configuration model.
    /// </summary>
    public static class ConfigurationStrings
    {
        /// <summary>
        /// Justifications given with the Deprecated attribute.
        /// </summary>
        public static class Deprecation
        {
            public const String StandardTabAccessor =
                "Tabs are chosen through WIUIConfiguration.TabLayout and TabOrder; the StandardTab values only name the tabs in that order.";
        }
    }
}

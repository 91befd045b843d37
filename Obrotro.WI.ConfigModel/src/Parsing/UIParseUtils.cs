using System;

using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// This class has utility methods for parsing the WI data model for the UI.
    /// </summary>
    public static class UIParseUtils
    {
        //
        // Standard UI Tab numbers
        //

        /// <summary>
        /// Given a StandardTab return key.
        /// </summary>
        /// <param name="tab">Standard Tab</param>
        public static String standardTabToConfKey(StandardTab tab)
        {
            // StandardTab.Invalid and any value without a matching key return an empty string,
            // never null, so callers must test for an empty key before using it as a configuration
            // name.
            switch (tab)
            {
                case StandardTab.AllResources:
                    return WI_Keys.TAB_ALLRESOURCES;

                case StandardTab.Applications:
                    return WI_Keys.TAB_APPS;

                case StandardTab.Desktops:
                    return WI_Keys.TAB_DESKTOPS;

                case StandardTab.Content:
                    return WI_Keys.TAB_CONTENT;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Convert key to standard tab.
        /// </summary>
        /// <param name="key">Key.</param>
        public static StandardTab confKeyToStandardTab(String key)
        {
            // A null or unknown key returns StandardTab.Invalid rather than throwing; the match is
            // case-sensitive, so "applications" is not a valid key.
            switch (key) {
            case WI_Keys.TAB_ALLRESOURCES:
                    return StandardTab.AllResources;

            case WI_Keys.TAB_APPS:
                    return StandardTab.Applications;

            case WI_Keys.TAB_DESKTOPS:
                    return StandardTab.Desktops;

            case WI_Keys.TAB_CONTENT:
                    return StandardTab.Content;

            // This keeps the mapping a round trip: each key returned by standardTabToConfKey
            // converts back to the same tab.
            default:
                    return StandardTab.Invalid;
            }
        }
    }
}

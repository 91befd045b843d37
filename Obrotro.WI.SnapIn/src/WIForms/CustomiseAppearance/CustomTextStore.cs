/*
 * Keeps one locale's customised text as a two-level map from screen area to a sorted list of
 * message texts. Inner lists are created on first write, lookups return null for anything never
 * written, and every accessor checks the area level before reading the message level.
 */
using System.Collections.Generic;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    public class CustomTextStore : Dictionary<CustomTextStore.CustomisableAreas, SortedList<CustomTextStore.CustomisableMessages, string>>
    {
        public enum CustomisableAreas
        {
            PreLogin_Screen,
            Login_Screen,
            AccessPoint,
            Messages,
            Footer
        }

        public enum CustomisableMessages
        {
            PreLogin_Title,
            PreLogin_Message,
            PreLogin_Button,
            Login_Title,
            Login_Welcome,
            Login_System,
            AccessPoint_Title,
            AccessPoint_Welcome,
            AccessPoint_System,
            Messages_Title,
            Messages_Welcome,
            Footer,
        }

        /// <summary>
        /// Readonly instance fields filled from resources each time a store is created.
        /// </summary>
        public readonly string DEFAULT_TEXT = Strings.CustomiseAppearance_WebInterfaceText;
        public readonly string DEFAULT_PRELOGIN_TEXT = Strings.CustomiseAppearance_PreLoginScreenText;
        public readonly string DEFAULT_LOGIN_TEXT = Strings.CustomiseAppearance_LoginScreenText;
        public readonly string DEFAULT_ACCESSPOINT_TEXT = Strings.CustomiseAppearance_AccessPointScreenText;
        public readonly string DEFAULT_MESSAGES_TEXT = Strings.CustomiseAppearance_MessagesScreenText;
        public readonly string DEFAULT_FOOTER_TEXT = Strings.CustomiseAppearance_FooterAreaText;

        /// <summary>
        /// Creates the area's inner list on first use and then sets the message, replacing any
        /// earlier text. Nothing checks that the message belongs to the area; callers keep that
        /// pairing.
        /// </summary>
        public void AddOrUpdate(CustomisableAreas area, CustomisableMessages textName, string message)
        {
            SortedList<CustomisableMessages, string> innerContainer;
            if (!TryGetValue(area, out innerContainer))
            {
                this[area] = new SortedList<CustomisableMessages, string>();
            }
            this[area][textName] = message;
        }

        /// <summary>
        /// Returns null when either the area or the message is missing; callers treat null as not
        /// customised.
        /// </summary>
        public string GetCustomisation(CustomisableAreas area, CustomisableMessages message)
        {
            SortedList<CustomisableMessages, string> innerContainer;
            string content;
            
            if (TryGetValue(area, out innerContainer) && this[area].TryGetValue(message, out content))
            {
                return content;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the message existed and was removed. The area's inner list stays
        /// even when it is emptied, so IsCustomisedArea still reports true afterwards.
        /// </summary>
        public bool RemoveCustomisation(CustomisableAreas area, CustomisableMessages message)
        {
            SortedList<CustomisableMessages, string> innerContainer;
            string content;

            bool customisedAndFound = TryGetValue(area, out innerContainer) && this[area] != null && this[area].TryGetValue(message, out content);
            return customisedAndFound && this[area].Remove(message);
        }

        public bool IsCustomisedArea(CustomisableAreas area)
        {
            SortedList<CustomisableMessages, string> innerContainer;
            return TryGetValue(area, out innerContainer);
        }

        /// <summary>
        /// Returns the live inner list, so changes made to it alter this store; returns null for an
        /// area that was never written.
        /// </summary>
        internal SortedList<CustomisableMessages, string> GetCustomisations(CustomisableAreas area)
        {
            SortedList<CustomisableMessages, string> innerContainer;
            if (TryGetValue(area, out innerContainer))
            {
                return innerContainer;
            }

            return null;
        }
    }
}

/*
 * Moves customised screen text between a CustomText configuration, whose lists map a stored locale
 * string to stored HTML, and an in-memory list of CustomTextStore objects keyed by locale. Loading
 * clears the in-memory list and walks all twelve configuration lists, turning each key into a
 * locale and decoding each value into that locale's store. Storing works the other way for one
 * locale at a time, encoding each customised message and adding it to the matching list. On both
 * paths, each configuration list is tied to the same area and message pair.
 */
using System;
using System.Collections.Generic;
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    public class CustomTextHelper
    {
        /// <summary>
        /// The list passed to the constructor is kept by reference, so loading fills the caller's
        /// own list; keys are matched through LocaleBase.CompareTo, not by object identity.
        /// </summary>
        private SortedList<LocaleBase, CustomTextStore> m_Customisations;

        public CustomTextHelper(SortedList<LocaleBase, CustomTextStore> customisations)
        {
            m_Customisations = customisations;
        }

        public virtual SortedList<LocaleBase, CustomTextStore> Customisations
        {
            get { return m_Customisations; }
        }

        /// <summary>
        /// Copies one message of one locale into a configuration list. A null from GetCustomisation
        /// means the message was never customised, so nothing is added. Customisations[locale]
        /// throws KeyNotFoundException when the locale has no store, and SortedList.Add throws
        /// ArgumentException when the locale name is already a key, so each locale can be stored
        /// once per list between clears.
        /// </summary>
        private void StoreCustomisations(SortedList<string, string> list, LocaleBase locale, CustomTextStore.CustomisableAreas area, CustomTextStore.CustomisableMessages customizableMessage)
        {
            string content = Customisations[locale].GetCustomisation(area, customizableMessage);
            if (content != null)
            {
                string storedHtml = LanguageListViewItem.EmbeddedHTML.ToStoredString(content);
                list.Add(GetLocaleName(locale), storedHtml);
            }
        }

        /// <summary>
        /// Reads every entry of one configuration list into the store for its locale.
        /// LocaleFromString builds a fresh locale object for each key, but TryGetValue still finds
        /// an existing store because lookup compares locales, so lists keyed by the same locale
        /// fill one store.
        /// </summary>
        private void LoadCustomisations(SortedList<string, string> customisations, CustomTextStore.CustomisableAreas customisedArea, CustomTextStore.CustomisableMessages customisedMessage)
        {
            LocaleBase locale;
            CustomTextStore innerCustomisation;
            string messageText;
            foreach (string locString in customisations.Keys)
            {
                locale = LocaleFromString(locString);
                if (!m_Customisations.TryGetValue(locale, out innerCustomisation))
                {
                    // A locale first seen in this list gets an empty store before its message is
                    // added.
                    m_Customisations[locale] = new CustomTextStore();
                }

                // Reverses the ToStoredString encoding that StoreCustomisations applies.
                messageText = LanguageListViewItem.EmbeddedHTML.FromStoredString(customisations[locString]);
                m_Customisations[locale].AddOrUpdate(customisedArea, customisedMessage, messageText);
            }
        }

        private void StorePreLoginCustomText(CustomText customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.PreLogin_Screen;

            StoreCustomisations(customText.PreLoginTitleList, locale, area, CustomTextStore.CustomisableMessages.PreLogin_Title);
            StoreCustomisations(customText.PreLoginMessageList, locale, area, CustomTextStore.CustomisableMessages.PreLogin_Message);
            StoreCustomisations(customText.PreLoginButtonList, locale, area, CustomTextStore.CustomisableMessages.PreLogin_Button);
        }

        /// <summary>
        /// The order of these load calls does not matter, because each one writes a different
        /// message slot through AddOrUpdate.
        /// </summary>
        private void LoadPreLoginCustomText(CustomText customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.PreLogin_Screen;

            LoadCustomisations(customText.PreLoginButtonList, area, CustomTextStore.CustomisableMessages.PreLogin_Button);
            LoadCustomisations(customText.PreLoginMessageList, area, CustomTextStore.CustomisableMessages.PreLogin_Message);
            LoadCustomisations(customText.PreLoginTitleList, area, CustomTextStore.CustomisableMessages.PreLogin_Title);
        }

        private void StoreLoginCustomText(CustomText customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Login_Screen;

            StoreCustomisations(customText.LoginTitleList, locale, area, CustomTextStore.CustomisableMessages.Login_Title);
            StoreCustomisations(customText.WelcomeMsgList, locale, area, CustomTextStore.CustomisableMessages.Login_Welcome);
            StoreCustomisations(customText.LoginSysMsgList, locale, area, CustomTextStore.CustomisableMessages.Login_System);
        }

        private void LoadLoginCustomText(CustomText customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Login_Screen;

            LoadCustomisations(customText.LoginTitleList, area, CustomTextStore.CustomisableMessages.Login_Title);
            LoadCustomisations(customText.LoginSysMsgList, area, CustomTextStore.CustomisableMessages.Login_System);
            LoadCustomisations(customText.WelcomeMsgList, area, CustomTextStore.CustomisableMessages.Login_Welcome);
        }

        private void StoreAccessPointCustomText(CustomText customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.AccessPoint;

            StoreCustomisations(customText.AccessPointTitleList, locale, area, CustomTextStore.CustomisableMessages.AccessPoint_Title);
            StoreCustomisations(customText.AccessPointWelcomeMsgList, locale, area, CustomTextStore.CustomisableMessages.AccessPoint_Welcome);
            StoreCustomisations(customText.AccessPointSysMsgList, locale, area, CustomTextStore.CustomisableMessages.AccessPoint_System);
        }

        private void LoadAccessPointCustomText(CustomText customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.AccessPoint;

            LoadCustomisations(customText.AccessPointSysMsgList, area, CustomTextStore.CustomisableMessages.AccessPoint_System);
            LoadCustomisations(customText.AccessPointTitleList, area, CustomTextStore.CustomisableMessages.AccessPoint_Title);
            LoadCustomisations(customText.AccessPointWelcomeMsgList, area, CustomTextStore.CustomisableMessages.AccessPoint_Welcome);
        }

        private void StoreMessagesCustomText(CustomText customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Messages;

            StoreCustomisations(customText.MessagesTitleList, locale, area, CustomTextStore.CustomisableMessages.Messages_Title);
            StoreCustomisations(customText.MessagesWelcomeMsgList, locale, area, CustomTextStore.CustomisableMessages.Messages_Welcome);
        }

        private void LoadMessagesCustomText(CustomText customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Messages;

            LoadCustomisations(customText.MessagesTitleList, area, CustomTextStore.CustomisableMessages.Messages_Title);
            LoadCustomisations(customText.MessagesWelcomeMsgList, area, CustomTextStore.CustomisableMessages.Messages_Welcome);
        }

        private void StoreFooterCustomText(CustomText customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Footer;

            StoreCustomisations(customText.FooterTextList, locale, area, CustomTextStore.CustomisableMessages.Footer);
        }

        private void LoadFooterCustomText(CustomText customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Footer;

            LoadCustomisations(customText.FooterTextList, area, CustomTextStore.CustomisableMessages.Footer);
        }

        /// <summary>
        /// Empties the twelve lists that the Store methods write and leaves the in-memory
        /// customisations untouched.
        /// </summary>
        public virtual void ClearCustomisations(CustomText config)
        {
            config.PreLoginTitleList.Clear();
            config.PreLoginMessageList.Clear();
            config.PreLoginButtonList.Clear();

            config.LoginTitleList.Clear();
            config.WelcomeMsgList.Clear();
            config.LoginSysMsgList.Clear();

            config.AccessPointTitleList.Clear();
            config.AccessPointWelcomeMsgList.Clear();
            config.AccessPointSysMsgList.Clear();

            config.MessagesWelcomeMsgList.Clear();
            config.MessagesTitleList.Clear();

            config.FooterTextList.Clear();
        }

        /// <summary>
        /// Writes only the given locale's customised messages; the locale must already be a key of
        /// Customisations.
        /// </summary>
        public virtual void StoreCustomisedText(CustomText customText, LocaleBase locale)
        {
            StorePreLoginCustomText(customText, locale);
            StoreLoginCustomText(customText, locale);

            StoreAccessPointCustomText(customText, locale);
            StoreMessagesCustomText(customText, locale);

            StoreFooterCustomText(customText, locale);
        }

        /// <summary>
        /// Replaces all in-memory customisations with those read from the configuration; because
        /// the list is cleared first, a locale with no entry in any list drops out of it.
        /// </summary>
        public virtual void LoadCustomisedText(CustomText customText)
        {
            Customisations.Clear();

            LoadPreLoginCustomText(customText);
            LoadLoginCustomText(customText);
            LoadAccessPointCustomText(customText);
            LoadMessagesCustomText(customText);
            LoadFooterCustomText(customText);
        }

        /// <summary>
        /// Two- and three-letter names are tried as .NET cultures and become a CustomLocale if the
        /// CultureInfo constructor throws. Longer names become a StandardLocale only when IsChinese
        /// accepts them, so a five-character name that IsChinese rejects ends up as a CustomLocale.
        /// A null string throws on its Length.
        /// </summary>
        public static LocaleBase LocaleFromString(string locale)
        {
            if (locale.Length == 2 || locale.Length == 3)
            {
                try
                {
                    System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(locale);
                    return new StandardLocale(cultureInfo);
                }
                catch (Exception)
                {
                    return new CustomLocale(locale);
                }
            }
            else
            {
                // A Chinese locale is treated as the .NET culture for that locale, whether it
                // is stored with the '-' or the '_' format.
                if (StandardLocale.IsChinese(locale))
                {
                    System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(StandardLocale.FromStoredLocale(locale));
                    return new StandardLocale(cultureInfo);
                }
                else
                {
                    // else handle it as a custom locale
                    return new CustomLocale(locale);
                }
            }
        }

        /// <summary>
        /// Gives the key under which a locale is written to the configuration lists: its Name,
        /// converted to the stored form for Chinese locales so that LocaleFromString can read it
        /// back.
        /// </summary>
        public static string GetLocaleName(LocaleBase locale)
        {
            string localeName = locale.Name;
            if (StandardLocale.IsChinese(locale.Name))
            {
                localeName = StandardLocale.ToStoredLocale(locale.Name);
            }
            return localeName;
        }
    }
}

/*
 * Wraps each keyboard passthrough option in one of three shared instances whose ToString gives the
 * localized text a combo box shows, so the selected item carries the option back. The private
 * constructor keeps those three the only instances, and FromKeyPassthroughOption hands back the
 * same ones, so a selection set from configuration matches an item already in the list by
 * reference.
 */
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    /// <summary>
    /// Used in combo boxes so users can select from a list of
    /// options like "Locally Apply Keyboard combinations" when they
    /// really mean KeyboardPassthroughOption.Locally.  To make this
    /// happen, the value returned by ToString is bound to the
    /// combo box.
    /// </summary>
    public class KeyPassthroughLocation
    {
        /// <summary>
        /// The configuration value this item stands for, fixed at construction.
        /// </summary>
        private KeyboardPassthroughOption m_Option;

        public static readonly KeyPassthroughLocation Local =
                new KeyPassthroughLocation(KeyboardPassthroughOption.LOCAL);

        public static readonly KeyPassthroughLocation Remote =
                new KeyPassthroughLocation(KeyboardPassthroughOption.REMOTE);

        public static readonly KeyPassthroughLocation Fullscreen =
                new KeyPassthroughLocation(KeyboardPassthroughOption.FULL_SCREEN_ONLY);


        private KeyPassthroughLocation(KeyboardPassthroughOption option)
        {
            m_Option = option;
        }

        /// <summary>
        /// Any option other than LOCAL or REMOTE falls through to Fullscreen, so an unexpected
        /// value still yields a selectable item.
        /// </summary>
        public static KeyPassthroughLocation FromKeyPassthroughOption(KeyboardPassthroughOption option)
        {
            switch (option)
            {
                case KeyboardPassthroughOption.LOCAL:
                    return Local;
                case KeyboardPassthroughOption.REMOTE:
                    return Remote;
                default:
                    return Fullscreen;
            }
        }

        public KeyboardPassthroughOption KeyPassthroughOption
        {
            get { return m_Option; }
        }

        /// <summary>
        /// Returns an empty string for an option outside the three handled cases.
        /// </summary>
        public override string ToString()
        {
            string textToShowForOption = "";
            switch (m_Option)
            {
                case KeyboardPassthroughOption.LOCAL:
                    textToShowForOption = Strings.ClientConnect_Local;
                    break;
                case KeyboardPassthroughOption.REMOTE:
                    textToShowForOption = Strings.ClientConnect_Remote;
                    break;
                case KeyboardPassthroughOption.FULL_SCREEN_ONLY:
                    textToShowForOption = Strings.ClientConnect_Fullscreen;
                    break;
            }
            return textToShowForOption;
        }
    }
}

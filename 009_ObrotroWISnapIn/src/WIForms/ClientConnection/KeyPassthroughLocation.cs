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
        private KeyboardPassthroughOption m_Option;

        public static readonly KeyPassthroughLocation Local =
                new KeyPassthroughLocation(KeyboardPassthroughOption.Local);

        public static readonly KeyPassthroughLocation Remote =
                new KeyPassthroughLocation(KeyboardPassthroughOption.Remote);

        public static readonly KeyPassthroughLocation Fullscreen =
                new KeyPassthroughLocation(KeyboardPassthroughOption.Fullscreen);


        private KeyPassthroughLocation(KeyboardPassthroughOption option)
        {
            m_Option = option;
        }

        /// <summary>
        /// Any value other than Local or Remote, including an undefined one, maps to Fullscreen.
        /// </summary>
        public static KeyPassthroughLocation FromKeyPassthroughOption(KeyboardPassthroughOption option)
        {
            switch (option)
            {
                case KeyboardPassthroughOption.Local:
                    return Local;
                case KeyboardPassthroughOption.Remote:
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
        /// The combo box shows this text. An option without a case gives an empty string, although
        /// the private constructor only ever receives the three handled options.
        /// </summary>
        public override string ToString()
        {
            string textToShowForOption = "";
            switch (m_Option)
            {
                case KeyboardPassthroughOption.Local:
                    textToShowForOption = Strings.ClientConnect_Local;
                    break;
                case KeyboardPassthroughOption.Remote:
                    textToShowForOption = Strings.ClientConnect_Remote;
                    break;
                case KeyboardPassthroughOption.Fullscreen:
                    textToShowForOption = Strings.ClientConnect_Fullscreen;
                    break;
            }
            return textToShowForOption;
        }
    }
}

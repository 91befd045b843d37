/*
 * A fixed set of three redirect choices whose only state is a localized display string. The
 * private constructor limits instances to these static fields, and ToString supplies the text that
 * list controls display.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
    public class RedirectOption
    {
        private string m_Option;

        private RedirectOption(string option)
        {
            m_Option = option;
        }

        public override string ToString()
        {
            return m_Option;
        }

        public static RedirectOption None = new RedirectOption(Resources.Strings.WIForms_PNAServerSettings_RedirectNone);
        public static RedirectOption Relative = new RedirectOption(Resources.Strings.WIForms_PNAServerSettings_RedirectRelative);
        public static RedirectOption Absolute = new RedirectOption(Resources.Strings.WIForms_PNAServerSettings_RedirectAbsolute);
    }
}

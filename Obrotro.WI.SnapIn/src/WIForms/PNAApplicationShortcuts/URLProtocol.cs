/*
 * Defines a fixed set of URL protocol values, each wrapping a localized display string.
 */
using System.Web;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts
{
    public class URLProtocol
    {
        private string m_Protocol = string.Empty;
        /// <summary>
        /// Private, so Http, Https and Relative are the only instances and code can tell them apart
        /// by reference.
        /// </summary>
        private URLProtocol(string protocol) { m_Protocol = protocol; }

        internal static readonly URLProtocol Http = new URLProtocol(Strings.WIForms_PNAAppShortcut_ProtocolHttp);
        internal static readonly URLProtocol Https = new URLProtocol(Strings.WIForms_PNAAppShortcut_ProtocolHttps);
        internal static readonly URLProtocol Relative = new URLProtocol(Strings.WIForms_PNAAppShortcut_ProtocolRelative);

        /// <summary>
        /// Returns the localized string, so any control that displays items through ToString shows
        /// it.
        /// </summary>
        public override string ToString() { return m_Protocol; }
    }
}

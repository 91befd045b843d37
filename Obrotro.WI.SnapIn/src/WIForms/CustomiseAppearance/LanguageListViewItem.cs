/*
 * Represents one language as a two-column list row. The first column shows the locale's display
 * text, and the second names the screen areas that carry customised text, or a default label when
 * none do. Each constructor resolves the locale from its name and stores the plain texts. Every
 * text setter then calls PopulateFromData, which rebuilds the second column from the fields after
 * each change. The nested EmbeddedHTML helper converts between the plain text shown for editing
 * and the stored form, where line breaks are <br> tags, markup characters are entity-escaped and
 * links are wrapped in anchors.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using System.Globalization;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    public class LanguageListViewItem : ListViewItem
    {
        /// <summary>
        /// Locale resolved from the row's name; ToString, and so the first column, reads from it.
        /// </summary>
        private LocaleBase m_localeBase;
        /// <summary>
        /// Each m_plain field holds one customised text; null means that text is not customised,
        /// and this is exactly what PopulateFromData tests.
        /// </summary>
        private string m_plainLoginSystemText;
        private string m_plainAccessPointTitleText;
        private string m_plainAccessPointWelcomeText;
        private string m_plainAccessPointSystemText;
        private string m_plainMessagesTitleText;
        private string m_plainMessagesWelcomeText;
        /// <summary>
        /// Protected, unlike the other texts, so derived rows can read and set the welcome message
        /// and footer directly.
        /// </summary>
        protected string m_plainWelcomeMessage;
        protected string m_plainFooter;

        /// <summary>
        /// Chains to the three-argument constructor, then keeps the locale from name parsing,
        /// falling back to a custom one with an empty name only when none was set, and the row is
        /// rebuilt afterwards.
        /// </summary>
        public LanguageListViewItem(string locale)
            : this(locale, null, null)
        {
            m_plainWelcomeMessage = null;
            m_plainFooter = null;
            m_localeBase = m_localeBase ?? new CustomLocale(String.Empty);
            
            m_plainLoginSystemText = null;
            m_plainAccessPointTitleText = null;
            m_plainAccessPointWelcomeText = null;
            m_plainAccessPointSystemText = null;
            m_plainMessagesTitleText = null;
            m_plainMessagesWelcomeText = null;

            PopulateFromData();
        }

        /// <summary>
        /// Picks the locale from the name. A two- or three-letter name is tried as a culture and
        /// becomes a custom locale if CultureInfo rejects it. A name that StandardLocale.IsChinese
        /// accepts is built as a culture directly, and any other name is custom. The name must not
        /// be null, since its Length is read first.
        /// </summary>
        public LanguageListViewItem(string name, string plainWelcomeMessage, string plainFooter)
        {
            if ((name.Length == 2) || (name.Length == 3))
            {
                try
                {
                    // it's a culture in the form en
                    CultureInfo cultureInfo = new CultureInfo(name);
                    m_localeBase = new StandardLocale(cultureInfo);
                }
                catch (Exception)
                {
                    m_localeBase = new CustomLocale(name);
                }
            }
            else if (StandardLocale.IsChinese(name))
            {
                CultureInfo cultureInfo = new CultureInfo(name);
                // it's a culture in the form zh-CN
                m_localeBase = new StandardLocale(cultureInfo);
            }
            else
            {
                // it's a custom culture
                m_localeBase = new CustomLocale(name);
            }

            // These two values feed the login and footer tests in PopulateFromData, which runs
            // right after.
            m_plainWelcomeMessage = plainWelcomeMessage;
            m_plainFooter = plainFooter;

            PopulateFromData();
        }
        /// <summary>
        /// Passes plainLoginWelcomeText as the welcome message to the three-argument constructor,
        /// which already builds the row once; the remaining texts are stored afterwards and the row
        /// is rebuilt so they are counted too.
        /// </summary>
        public LanguageListViewItem(string name, string plainAccessPointTitleText, string plainLoginWelcomeText,
             string plainLoginSystemText, string plainAccessPointWelcomeText, string plainAccessPointSystemText,
             string plainMessagesTitleText, string plainMessagesWelcomeText, string plainFooter) : this(name, plainLoginWelcomeText, plainFooter)
        {
            this.m_plainLoginSystemText = plainLoginSystemText;
            this.m_plainAccessPointTitleText = plainAccessPointTitleText;
            this.m_plainAccessPointWelcomeText = plainAccessPointWelcomeText;
            this.m_plainAccessPointSystemText = plainAccessPointSystemText;
            this.m_plainMessagesTitleText = plainMessagesTitleText;
            this.m_plainMessagesWelcomeText = plainMessagesWelcomeText;

            PopulateFromData();
        }

        /// <summary>
        /// Assigning the locale leaves the row's text as it is until a later call reaches
        /// PopulateFromData.
        /// </summary>
        internal LocaleBase Locale
        {
            get
            {
                return m_localeBase;
            }
            set
            {
                m_localeBase = value;
            }
        }

        /// <summary>
        /// Each text setter below stores its value and rebuilds the row, so the second column
        /// follows every change; setting null drops that text from the customised list.
        /// </summary>
        internal string PlainWelcomeMessage
        {
            get
            {
                return m_plainWelcomeMessage;
            }
            set
            {
                m_plainWelcomeMessage = value;
                PopulateFromData();
            }
        }

        /// <summary>
        /// Virtual, so a derived row can override how the footer is read or stored.
        /// </summary>
        internal virtual string PlainFooter
        {
            get
            {
                return m_plainFooter;
            }
            set
            {
                m_plainFooter = value;
                PopulateFromData();
            }
        }

        internal string PlainLoginSystemText
        {
            get {
                return m_plainLoginSystemText;
            }
            set {
                m_plainLoginSystemText = value;
                PopulateFromData();
            }
        }

        internal string PlainAccessPointTitleText
        {
            get
            {
                return m_plainAccessPointTitleText;
            }
            set
            {
                m_plainAccessPointTitleText = value;
                PopulateFromData();
            }
        }

        internal string PlainAccessPointWelcomeText
        {
            get
            {
                return m_plainAccessPointWelcomeText;
            }
            set
            {
                m_plainAccessPointWelcomeText = value;
                PopulateFromData();
            }
        }

        internal string PlainAccessPointSystemText
        {
            get
            {
                return m_plainAccessPointSystemText;
            }
            set
            {
                m_plainAccessPointSystemText = value;
                PopulateFromData();
            }
        }

        internal string PlainMessagesTitleText
        {
            get
            {
                return m_plainMessagesTitleText;
            }
            set
            {
                m_plainMessagesTitleText = value;
                PopulateFromData();
            }
        }

        internal string PlainMessagesWelcomeText
        {
            get
            {
                return m_plainMessagesWelcomeText;
            }
            set
            {
                m_plainMessagesWelcomeText = value;
                PopulateFromData();
            }
        }

        /// <summary>
        /// Used as the first column's text, so the locale's own ToString decides what the list
        /// shows.
        /// </summary>
        public override String ToString()
        {
            return m_localeBase.ToString();
        }

        /// <summary>
        /// Rebuilds both columns from the current fields and resources only, so calling it again
        /// with unchanged fields yields the same row.
        /// </summary>
        private void PopulateFromData()
        {
            int itemCount = 2;
            // In a ListViewItem, SubItems[0] is the item's own text, so two entries cover both
            // columns; when the count differs, the collection is emptied and the loop adds
            // itemCount - 1, that is one, blank entry.
            if (SubItems.Count != itemCount)
            {
                SubItems.Clear();
                for (int i = 1; i < itemCount; i++)
                {
                    SubItems.Add("");
                }
            }

            string defaultClientValue = Resources.Strings.CustomiseAppearance_WebInterfaceText;
            SubItems[0].Text = ToString();

            string loginText = Resources.Strings.CustomiseAppearance_LoginScreenText;
            string accessPointText = Resources.Strings.CustomiseAppearance_AccessPointScreenText;
            string messagesStatusText = Resources.Strings.CustomiseAppearance_MessagesScreenText;
            string footerText = Resources.Strings.CustomiseAppearance_FooterAreaText;
            string customizedClientValue = null;
            // Areas are listed in a fixed order: login, access point, messages, footer. For
            // example, with only the welcome message and footer set, the first test stores
            // loginText, the next two are skipped and the last appends separator plus footerText,
            // giving loginText + "," + footerText.
            string separator = ",";

            if ((m_plainWelcomeMessage != null) || (m_plainLoginSystemText != null))
            {
                customizedClientValue += (customizedClientValue == null) ? loginText : (separator + loginText);
            }
            if ((m_plainAccessPointWelcomeText != null) || (m_plainAccessPointSystemText != null) || (m_plainAccessPointTitleText != null))
            {
                customizedClientValue += (customizedClientValue == null) ? accessPointText : (separator + accessPointText);
            }
            if ((m_plainMessagesWelcomeText != null) || (m_plainMessagesTitleText != null))
            {
                customizedClientValue += (customizedClientValue == null) ? messagesStatusText : (separator + messagesStatusText);
            }
            if (m_plainFooter != null)
            {
                customizedClientValue += (customizedClientValue == null) ? footerText : (separator + footerText);
            }

            // Null here means no text field is set, so the default label is shown rather than an
            // empty column.
            SubItems[1].Text = (customizedClientValue == null) ? defaultClientValue : customizedClientValue;
        }       

        // Class to handle HTML embedded in a plain text document (for Welcome Messages)
        internal abstract class EmbeddedHTML
        {
            /// <summary>
            /// Description: Take XML text file format and convert it to user-readable text.
            /// </summary>
            public static string FromStoredString(string from)
            {
                // A null input is returned unchanged.
                if (from != null)
                {
                    // For example, "a<br><b>x</b>&lt;y" becomes "a", newline, "x&lt;y" after the
                    // first two steps, and "a", newline, "x<y" after the &lt; step.
                    from = Regex.Replace(from, @"<br>", "\n", RegexOptions.IgnoreCase);
                    // Tags are stripped after <br> has become a newline and before entities are
                    // decoded, so escaped angle brackets come through as literal text.
                    from = Regex.Replace(from, @"\<[^>]*\>", "");
                    from = Regex.Replace(from, "&lt;", "<", RegexOptions.IgnoreCase);
                    from = Regex.Replace(from, "&gt;", ">", RegexOptions.IgnoreCase);
                    // "&amp;" is decoded last so text such as "&amp;lt;" becomes "&lt;", not "<".
                    from = Regex.Replace(from, "&amp;", "&", RegexOptions.IgnoreCase);
                    from = Regex.Replace(from, "&nbsp;", " ", RegexOptions.IgnoreCase);
                }
                return from;
            }

            /// <summary>
            /// Turns edited plain text into the stored form by escaping markup characters, wrapping
            /// recognised links in anchors and finally converting newlines to &lt;br&gt;. Null is
            /// returned unchanged.
            /// </summary>
            public static string ToStoredString(string from)
            {
                if (from != null)
                {
                    // Ampersands are escaped first, so the & inside the &lt; and &gt; added next
                    // is not escaped a second time.
                    from = Regex.Replace(from, "&", "&amp;");
                    from = Regex.Replace(from, "<", "&lt;");
                    from = Regex.Replace(from, ">", "&gt;");

                    string p1 = @"(?<prefix>(?:\A|\s)[!""()-+\[\]{}';:,.?]*)";
                    string p2 = @"(?<body>";
                    string p3 = @"(?:(?:\\\\)";
                    string p4 = @"| (?:www\.)";
                    string p5 = @"| (?:(?:file:) | (?:ftp)| (?:gopher)| (?:http) | (?:https)| (?:mailto)| (?:news)| (?:telnet))\:";
                    string p6 = @")\S*[\w+%/\\@^&*=#~] )";

                    // IgnorePatternWhitespace makes the regex ignore the spaces inside the pieces
                    // and the one joined in here.
                    string linkPattern = p1 + @" " + p2 + p3 + p4 + p5 + p6;

                    from = Regex.Replace(from, linkPattern, new MatchEvaluator(linkFormatter), RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

                    // Newlines are converted last so the <br> tags added here are not escaped by
                    // the earlier steps.
                    from = Regex.Replace(from, "\n", @"<br>");
                }
                return from;
            }

            // matchEvaluator callback for ToStoredString
            private static string linkFormatter(Match match)
            {
                // The prefix is written back before the anchor because the match consumed it; the
                // body, still entity-escaped, becomes the visible link text.
                string prefix = match.Groups["prefix"].Value;
                string body = match.Groups["body"].Value;

                // add missing http:
                string url = Regex.Replace(body, @"^www\.", @"http://www.");

                // process UNC path
                if (url.StartsWith("\\\\"))
                {
                    // UNC paths have quotes and escaped angle brackets stripped and "&amp;" turned
                    // back into "&", while web URLs percent-encode them instead.
                    url = Regex.Replace(url, "\"", "");
                    url = Regex.Replace(url, @"&lt;", "");
                    url = Regex.Replace(url, @"&gt;", "");
                    url = Regex.Replace(url, @"&amp;", "&");
                }
                else
                {
                    url = Regex.Replace(url, "\"", "%22");
                    url = Regex.Replace(url, @"&lt;", "%3C");
                    url = Regex.Replace(url, @"&gt;", "%3E");
                    url = Regex.Replace(url, @"&amp;", "%26");
                }

                return prefix + "<a href=\"" + url + "\">" + body + "</a>";
            }
        }
    }
  
}

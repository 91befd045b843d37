/*
 * Builds a read-only formatted summary in a RichTextBox by inserting text at the current
 * selection. Each insert first sets the selection's font, indent and tabs, so the text takes that
 * formatting. A section begins with StartSection, which writes a bold heading and empties the
 * queue of pending name/value pairs. AddHeadingValue can follow it with an indented, wrapped value
 * line. AddSubHeading and AddItem queue pairs, and WriteSection then writes every queued pair with
 * one tab stop, taken from the widest name, so the values line up. AddEntry runs that whole
 * sequence for a single name and value.
 */
namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Text;

    /// <summary>
    /// A read-only box that lists summary sections with headings and items.
    /// </summary>
    public class SummaryBox : System.Windows.Forms.UserControl
    {

        private const string NEWLINE = "\r\n";
        /// <summary>
        /// Tab character between a subheading name and its value; the column itself
        /// comes from SelectionTabs.
        /// </summary>
        private const string TAB = "\t";
        private const int PADDING = 10;
        /// <summary>
        /// Left indents in pixels for SelectionIndent: headings start at 10, and heading values and
        /// subheadings start at 25.
        /// </summary>
        private const int HEAD_POSITION = 10;
        private const int SUBHEAD_POSITION = 25;
        /// <summary>
        /// Default tab stop for the value column, used unless the widest subheading name needs more
        /// room.
        /// </summary>
        private const int ITEM_POSITION = 160;
        /// <summary>
        /// Added to the widest measured name width before it is compared with ITEM_POSITION.
        /// </summary>
        private const int ITEM_PADDING = 5;
        /// <summary>
        /// PerformCustomWordWrap subtracts this from a character index, so each wrapped line drops
        /// five characters beyond the width estimate.
        /// </summary>
        private const int SCROLL_BAR_WIDTH = 5; //in pixels

        /// <summary>
        /// An immutable name/value pair held in the queue until WriteSection writes it.
        /// AddSubHeading has already appended the separator to the name, where one applies.
        /// </summary>
        internal struct SubHeadPair
        {
            private string m_subHeadName;
            private string m_subHeadValue;

            internal SubHeadPair(string subHeadName, string subHeadValue)
            {
                this.m_subHeadName = subHeadName;
                this.m_subHeadValue = subHeadValue;
            }

            internal string SubHeadName
            {
                get
                {
                    return this.m_subHeadName;
                }
            }

            internal string SubHeadValue
            {
                get
                {
                    return this.m_subHeadValue;
                }
            }
        }
        private System.Windows.Forms.RichTextBox u_box;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Holds the pending pairs for the current section. StartSection clears it, and
        /// CalculateItemPosition and WriteSection read it. WriteSection leaves it intact, so
        /// calling it twice writes the same pairs twice.
        /// </summary>
        private System.Collections.ArrayList m_SubHeadPairs = new System.Collections.ArrayList();


        public SummaryBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Writes a one-line section: the name as a bold heading, the value indented beneath it,
        /// then a blank line. StartSection has just emptied the queue, so WriteSection only sets
        /// formatting here and writes no pairs.
        /// </summary>
        public void AddEntry(string itemName, string itemValue)
        {
            this.StartSection(itemName);
            this.AddHeadingValue(itemValue);
            this.AddBlankLine();
            this.WriteSection();
        }

        public void StartSection(string name)
        {
            // Bold font and the heading indent are set on the selection before SelectedText is
            // assigned, so the inserted heading takes them.
            this.u_box.SelectionFont = new Font(u_box.Font, FontStyle.Bold);
            this.u_box.SelectionIndent = HEAD_POSITION;
            this.u_box.SelectedText = name + NEWLINE;

            // Clearing here drops any pairs that were queued but not written, so AddSubHeading and
            // AddItem calls for a section must come after its StartSection.
            this.m_SubHeadPairs.Clear();
        }

        public void AddHeadingValue(string headValue)
        {
            this.u_box.SelectionFont = new Font(u_box.Font, FontStyle.Regular);
            this.u_box.SelectionIndent = SUBHEAD_POSITION;

            // The value is split with hard line breaks before insertion, so long values appear as
            // several paragraph lines.
            headValue = this.PerformCustomWordWrap(headValue);
            this.u_box.SelectedText = headValue + NEWLINE;
        }

        public void AddSubHeading(string subHeadingName, string subHeadingValue)
        {
            SubHeadPair pair;
            // The separator comes from the resource strings and is appended directly to the name,
            // with no space between them.
            string separator = Resources.Strings.WIForms_SummaryPage_SubheadSeparatorStyle;

            pair = new SubHeadPair(subHeadingName + separator, subHeadingValue);
            this.m_SubHeadPairs.Add(pair);
        }

        /// <summary>
        /// The name part gets the separator only when subHeadName is non-empty. The value part is
        /// always itemName, space, separator, space, itemValue. For example, with separator S, ("",
        /// "Port", "80") gives an empty name and the value "Port S 80".
        /// </summary>
        public void AddSubHeading(string subHeadName, string itemName, string itemValue)
        {
            StringBuilder name_portion = new StringBuilder("");
            if (subHeadName.Length > 0)
            {
                name_portion.Append(subHeadName);
                name_portion.Append(Resources.Strings.WIForms_SummaryPage_SubheadSeparatorStyle);
            }

            StringBuilder value_portion = new StringBuilder("");
            value_portion.Append(itemName);
            value_portion.Append(" ");
            value_portion.Append(Resources.Strings.WIForms_SummaryPage_SubheadSeparatorStyle);
            value_portion.Append(" ");
            value_portion.Append(itemValue);

            SubHeadPair pair;
            pair = new SubHeadPair(name_portion.ToString(), value_portion.ToString());
            this.m_SubHeadPairs.Add(pair);
        }

        public void AddItem(string itemName, string itemValue)
        {
            // With an empty name, WriteSection's line starts with the tab, so the item text begins
            // in the value column.
            this.AddSubHeading("", itemName, itemValue);
        }

        public void WriteSection()
        {
            u_box.SelectionFont = new Font(u_box.Font, FontStyle.Regular);
            u_box.SelectionIndent = SUBHEAD_POSITION;

            // The tab stop and hanging indent are set before the loop, so every pair line written
            // below shares one value column.
            int tabPoint = this.CalculateItemPosition();

            int[] tabArray = { tabPoint };
            u_box.SelectionTabs = tabArray;
            // Hanging indent equals tab minus indent, so wrapped lines line up under the value
            // column. Example: tab 160, indent 25 gives 135. (tabPoint, not SelectionTabs[0]:
            // Mono's RichTextBox keeps no tab stops and returns an empty array.)
            u_box.SelectionHangingIndent = tabPoint - u_box.SelectionIndent;

            String text;
            foreach (SubHeadPair pair in this.m_SubHeadPairs)
            {
                // The name, a tab to the value column, the value, then a line break, inserted as
                // one paragraph.
                text = pair.SubHeadName + TAB + pair.SubHeadValue + NEWLINE;
                u_box.SelectedText = text;
            }
        }

        public void AddBlankLine()
        {
            u_box.SelectedText = NEWLINE;
        }

        public void ClearBox()
        {
            // After clearing, the box holds just a single line break, and later sections are
            // written after it.
            this.u_box.Clear();
            this.u_box.AppendText(NEWLINE);

            // Turning off URL detection keeps URLs in later text from being shown as links.
            this.u_box.DetectUrls = false;
        }

        #region Private Methods

        /// <summary>
        /// Returns 160 unless the widest pending name plus 5 pixels exceeds 160, in which case it
        /// returns 25 plus that width. For example, a widest name of 180.4 gives 180 + 5 = 185, so
        /// the column is 210. A widest name of 100 gives 105, so the column stays at 160. Names are
        /// measured with the control's Font rather than the box's font.
        /// </summary>
        private int CalculateItemPosition()
        {
            int colPosition = ITEM_POSITION;

            if (this.m_SubHeadPairs.Count > 0)
            {
                float maxWidth = 0;
                using (Graphics graph = this.CreateGraphics())
                {

                    foreach (SubHeadPair pair in this.m_SubHeadPairs)
                    {
                        SizeF size = graph.MeasureString(pair.SubHeadName, this.Font);

                        float width = size.Width;

                        if (width > maxWidth)
                        {
                            maxWidth = width;
                        }
                    }
                }

                // The cast truncates the measured width, so 180.9 becomes 180 before the padding
                // is added.
                int colWidth = (int)maxWidth + ITEM_PADDING;
                if (colWidth > ITEM_POSITION)
                {
                    colPosition = SUBHEAD_POSITION + colWidth;
                }
            }
            return colPosition;
        }

        /// <summary>
        /// Estimates an average character width from the measured string and works out how many
        /// characters overflow the box width. It cuts that many characters, plus five more, from
        /// the end of the line, emits a line break, and repeats on the remainder until it fits. For
        /// example, a 100-character string measuring 600 pixels in a 400-pixel box gives 6 pixels a
        /// character and 33.3 extra characters, so the index is 100 - 33 - 5 = 62. The first 62
        /// characters then form a line, and the remaining 38 are measured again.
        /// </summary>
        private string PerformCustomWordWrap(string str)
        {
            string wrapString = "";

            Graphics graphics = this.CreateGraphics();
            string line = str;
            SizeF size = graphics.MeasureString(line, u_box.Font);

            while (size.Width > this.u_box.Width)
            {
                float charLength = (size.Width / line.Length);
                float extraWidth = (size.Width - u_box.Width);

                float extraChars = extraWidth / charLength;

                // Strings short enough can make the index zero or negative, so at least one
                // character is taken per line.
                int index = line.Length - (int)extraChars - SCROLL_BAR_WIDTH;
                if (index < 1)
                {
                    index = 1;
                }

                // Each pass removes at least one character, because the index is at least 1, so
                // the loop ends.
                wrapString += line.Substring(0, index);
                wrapString += NEWLINE;

                line = line.Remove(0, index);

                size = graphics.MeasureString(line, u_box.Font);
            }

            wrapString += line;

            return wrapString;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryBox));
            this.u_box = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // u_box
            // 
            this.u_box.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.u_box, "u_box");
            this.u_box.Name = "u_box";
            this.u_box.ReadOnly = true;
            // 
            // SummaryBox
            // 
            this.Controls.Add(this.u_box);
            this.Name = "SummaryBox";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
    }
}

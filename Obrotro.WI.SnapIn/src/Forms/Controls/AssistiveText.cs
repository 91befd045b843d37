using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    /// <summary>
    /// Shows a text control
    /// </summary>
    /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/ClassDef/*"/>
    public class AssistiveText : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Private variable to hold value.
        /// </summary>
        private XmlDocument m_document = null;

        /// <summary>
        /// Private variable to hold value.
        /// </summary>
        private Panel m_mainPanel = null;

        /// <summary>
        /// Private variable to hold value.
        /// </summary>
        private string m_xmlText = null;

        /// <summary>
        /// Private variable to hold value.
        /// </summary>
        private System.Text.StringBuilder m_parsedText = null;

        /// <summary>
        /// Private variable to hold value.
        /// </summary>
        private bool m_helpLink;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Event for when a link is clicked.
        /// </summary>
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/HelpLinkClicked/*"/>
        public event EventHandler<AssistiveTextLinkClickedEventArgs> HelpLinkClicked;

        /// <summary>
        /// Property which indicates whether your have a helplink.
        /// </summary>
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/HelpLinkPresent/*"/>
        public bool HelpLinkPresent
        {
            get
            {
                return m_helpLink;
            }
        }
        /// <summary>
        /// Default Constructor. Initializes all components used in the control.
        /// </summary>
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/Constructor/*"/>    
        public AssistiveText()
        {
            InitializeComponent();
        }


        /// <summary>        
        /// Handler called when the user clicks on a Help Link.        
        /// Fires the HelpLinkClick Event.        
        /// </summary>        
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/OnHelpLinkClicked/*"/>
        protected virtual void OnHelpLinkClicked(AssistiveTextLinkClickedEventArgs args)
        {
            // Fire the event
            if (HelpLinkClicked != null)
            {
                HelpLinkClicked(this, args);
            }

        }

        /// <summary>
        /// Localizable property. Sets the XML text shown in the control.
        /// </summary>
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/XmlText/*"/>    
        [Browsable(true)]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        public string XmlText
        {
            get
            {
                return m_xmlText;
            }
            set
            {
                m_xmlText = value;
                if (value != null)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, DTDs and external entities named in the markup are not
                        // fetched while loading.
                        doc.XmlResolver = null;
                        doc.LoadXml(value);
                        m_document = doc;
                        Parse(m_document);
                    }
                    catch (System.Xml.XmlException)
                    {
                        // Plain text, or several top-level elements, fail to parse, so they are
                        // retried inside one <xml> root. If that also fails, the XmlException
                        // escapes the setter, and XmlText still returns the new value.
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        string newValue = String.Format(System.Globalization.CultureInfo.InvariantCulture, "<xml>{0}</xml>", value);
                        doc.LoadXml(newValue);
                        m_document = doc;
                        Parse(m_document);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a linklabel - and it's sublabel if not a screen reader
        /// </summary>
        /// <param name="control"></param>
        private void AddLinkLabel(Control control)
        {
            if (ScreenReaderActive)
            {
                AddTLabel(control);
            }
            else
            {
                // An empty buffer adds nothing, so back-to-back headings or links create no empty
                // labels.
                if (m_parsedText.Length > 0)
                {
                    // Create a linklabel to hold the text
                    TxLinkLabel label = new TxLinkLabel();
                    label.Dock = DockStyle.Top;
                    label.CustomDrawFocus = false;
                    // Create an XML doc for the linklabel
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    // The buffer holds plain text plus HelpLink markup copied with OuterXml. It
                    // needs one root to load, which the <xml> wrapper supplies.
                    doc.LoadXml("<xml>" + m_parsedText.ToString() + "</xml>");
                    label.Document = doc;
                    control.Controls.Add(label);
                    // With DockStyle.Top, the control at index 0 docks last. BringToFront
                    // therefore places each new child below the ones already added, so the
                    // on-screen order follows the markup order.
                    label.BringToFront();
                    // Add an event for the help link
                    label.HelpLink += new EventHandler<TxLinkClickedEventArgs>(linkLabel_HelpLink);
                    // Clear the XML Text
                    m_parsedText = new StringBuilder();
                }
            }
        }

        /// <summary>
        /// Adds a text label.
        /// </summary>
        /// <param name="control"></param>
        private void AddTLabel(Control control)
        {
            // This is the screen-reader form of the flush. Links inside the text are not clickable
            // here; they are added separately by AddLink.
            if (m_parsedText.Length > 0)
            {
                // Create a linklabel to hold the text
                HeightAdjustingLabel label = new HeightAdjustingLabel();
                label.Dock = DockStyle.Top;
                label.DisplayText = m_parsedText.ToString();
                label.BackColor = BackColor;
                control.Controls.Add(label);
                label.BringToFront();
                m_parsedText = new StringBuilder();
            }
        }

        /// <summary>
        /// Adds a link. For use only with screen readers.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="linkText"></param>
        /// <param name="helpFile"></param>
        /// <param name="helpLink"></param>
        private void AddLink(Control control, string linkText, string helpFile, string helpLink)
        {
            AssistiveTextLinkClickedEventArgs args = new AssistiveTextLinkClickedEventArgs(helpFile, helpLink);
            LinkLabel label = new TLinkLabel();
            label.Text = linkText;
            label.Dock = DockStyle.Top;
            label.AutoSize = true;
            control.Controls.Add(label);
            label.BringToFront();
            // label_LinkClicked reads these args back from Tag, so the help file and topic travel
            // with the label.
            label.Tag = args;
            label.LinkClicked += new LinkLabelLinkClickedEventHandler(label_LinkClicked);
        }

        /// <summary>
        /// Adds an h1 header.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="text"></param>
        private void AddHeading1(Control control, string text)
        {
            HeightAdjustingLabel label = new HeightAdjustingLabel();
            label.Dock = DockStyle.Top;
            label.DisplayText = text;
            label.Font = Obrotro.WI.SnapIn.Util.SystemFonts.BoldIconFont;
            label.BackColor = BackColor;
            control.Controls.Add(label);
            label.BringToFront();
            // An 8-pixel spacer keeps the heading apart from the content below it.
            Panel panel = new Panel();
            panel.Dock = DockStyle.Top;
            panel.Height = 8;
            control.Controls.Add(panel);
            panel.BringToFront();
        }

        /// <summary>
        /// Adds an h2 heading.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="text"></param>
        private void AddHeading2(Control control, string text)
        {
            HeightAdjustingLabel label = new HeightAdjustingLabel();
            label.Dock = DockStyle.Top;
            label.DisplayText = text;
            label.Font = Obrotro.WI.SnapIn.Util.SystemFonts.UnderlinedIconFont;
            label.BackColor = BackColor;
            control.Controls.Add(label);
            label.BringToFront();
            Panel panel = new Panel();
            panel.Dock = DockStyle.Top;
            panel.Height = 8;
            control.Controls.Add(panel);
            panel.BringToFront();
        }
        /// <summary>
        /// Checks whether a Screen reader is active. returns True if it is.
        /// </summary>
        private static bool ScreenReaderActive
        {
            get
            {
                return Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn;
            }
        }
        /// <summary>
        /// Parses an XML doc and builds a panel.
        /// </summary>
        /// <param name="doc"></param>
        private void Parse(XmlDocument doc)
        {
            // Suspend layout
            SuspendLayout();
            // Remove existing panels.
            Controls.Clear();
            // Parse the first node available
            m_mainPanel = ParseNode(doc.FirstChild);
            // Add the returned panel after parsing
            Controls.Add(m_mainPanel);
            // Resume layout.
            ResumeLayout(true);
        }

        /// <summary>        
        /// The Guts - Recurses thru the child nodes in the document and builds a new panel        
        /// based on the elements it finds.        
        /// </summary>
        private Panel ParseNode(XmlNode rootNode)
        {
            // Create a panel for me
            Panel newPanel = new Panel();
            newPanel.Dock = DockStyle.Top;
            // Create a stringbuilder
            m_parsedText = new StringBuilder();

            foreach (XmlNode childNode in rootNode.ChildNodes)
            {
                // See what is is.
                if (childNode.NodeType == XmlNodeType.Text)
                {
                    m_parsedText.Append(ScreenReaderActive ? childNode.InnerText : childNode.OuterXml);
                }
                else if (childNode.NodeType == XmlNodeType.Element)
                {
                    // Find out what node type we've got.
                    switch (childNode.Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        case "H1":
                            // Pending text is flushed first, so it appears above the heading.
                            AddLinkLabel(newPanel);
                            // Add a heading1
                            AddHeading1(newPanel, childNode.ChildNodes[0].InnerText);
                            break;
                        case "H2":
                            AddLinkLabel(newPanel);
                            // Add a heading2
                            AddHeading2(newPanel, childNode.ChildNodes[0].InnerText);
                            break;
                        case "HELPLINK":
                            // Set helplink flag
                            m_helpLink = true;
                            if (ScreenReaderActive)
                            {
                                AddTLabel(newPanel);
                                // Add link
                                AddLink(newPanel, childNode.ChildNodes[0].InnerText, childNode.Attributes["helpFile"].Value, childNode.Attributes["link"].Value);
                            }
                            else
                            {
                                // Without a screen reader, the link stays as markup for the link
                                // label, and the buffer is flushed right away so each link closes
                                // its own label.
                                m_parsedText.Append(childNode.OuterXml);
                                AddLinkLabel(newPanel);
                            }
                            break;
                    }
                }
            }
            // Text after the last heading or link is flushed here.
            AddLinkLabel(newPanel);
            return newPanel;
        }
        /// <summary>
        /// OnLayout is called when the control is layed out.
        /// It calls RecalculateHeight, so you'll only see
        /// the height of the main panel that's used. It hides
        /// the underlying panels used.
        /// </summary>
        /// <param name="levent"></param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            RecalculateHeight();
        }

        /// <summary>
        /// Recalculates the height of the main panels.
        /// </summary>
        private void RecalculateHeight()
        {
            // The main panel is resized to its content first. The control then takes that height,
            // but only while the panel is visible.
            if (m_mainPanel != null)
            {
                RecalculateHeight(m_mainPanel);
            }

            if (m_mainPanel != null && m_mainPanel.Visible)
            {
                Height = m_mainPanel.Height;
            }
        }

        /// <summary>
        /// /// Recalculates the height of the panels.
        /// </summary>
        /// <param name="panel">panel</param>
        static private void RecalculateHeight(Control panel)
        {
            if (panel.Controls.Count > 0)
            {
                // Controls[0] is the child docked last, which is the lowest one. For example, at Y
                // 120 with height 16, the panel becomes 136 pixels high.
                panel.Height = panel.Controls[0].Location.Y + panel.Controls[0].Height;
            }
            else
            {
                panel.Height = 0;
            }
        }

        /// <summary>
        /// Link label help link - called when someone clicks
        /// the link label above.
        /// </summary>
        private void linkLabel_HelpLink(object sender, TxLinkClickedEventArgs e)
        {
            OnHelpLinkClicked(new AssistiveTextLinkClickedEventArgs(e.HelpFile, e.Link));
        }

        /// <summary>
        /// Called when link is clicked.
        /// </summary>
        private void label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The cast relies on AddLink having stored AssistiveTextLinkClickedEventArgs in Tag.
            OnHelpLinkClicked((AssistiveTextLinkClickedEventArgs)((LinkLabel)sender).Tag);
        }

        /// <summary>
        /// Releases the managed resources.
        /// </summary>
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/Dispose/*" />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// <include file="../Docs/SnapSite.xml" path="SnapSite/AssistiveText/InitializeComponent/*" />
        private void InitializeComponent()
        {
            this.Name = "AssistiveText";
            this.Size = new System.Drawing.Size(424, 376);
        }
        #endregion Component Designer generated code
    }
}

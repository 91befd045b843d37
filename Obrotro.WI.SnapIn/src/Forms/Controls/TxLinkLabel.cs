namespace Obrotro.WI.SnapIn.Forms.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.Text;
	using Obrotro.WI.SnapIn.Util;
	using UITests.Support;
    using System.Runtime.InteropServices;

	/// <summary>
	/// Summary description for TxLinkLable.
	/// </summary>
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class TxLinkLabel : LinkLabel
    {
        /// <summary>
        /// flag for indicating that custom focus is disabled
        /// </summary>
        private bool m_customDrawFocus = true;

        /// <summary>
        /// The document as input.
        /// </summary>
        private XmlDocument m_Document;

        /// <summary>
        /// E_FAIL hresult
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// The TxLinkLabel constructor. Sets up some event handlers.
        /// </summary>
        public TxLinkLabel()
        {
            this.Resize += new EventHandler(TxResize);
            this.FontChanged += new EventHandler(TxResize);
            this.TextAlignChanged += new EventHandler(TxResize);
            this.LinkClicked += new LinkLabelLinkClickedEventHandler(TxLinkClicked);
            this.Links.Clear();
        }

        /// <summary>
        /// event handler raised when a helpLink link is clicked.
        /// This method will raise our own HelpLink event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnHelpLink(TxLinkClickedEventArgs e)
        {
            if (HelpLink != null)
                HelpLink(this, e);
        }

        /// <summary>
        /// HttpLink event. Fired when the user clicks a link in the label.
        /// </summary>
        public event EventHandler<TxLinkClickedEventArgs> HttpLink;

        /// <summary>
        /// HelpLink event. Fired when the user clicks a link in the label.
        /// </summary>
        [Description("Occurs when the user has clicked on a 'helpLink' link")]
        public event EventHandler<TxLinkClickedEventArgs> HelpLink;

        /// <summary>
        /// event handler raised when a httpLink  link is clicked.
        /// This method will raise our own HttpLink  event.
        /// </summary>
        /// <param name="e"></param>
        [Description("Occurs when the user has clicked on a 'httpLink' link")]
        protected virtual void OnHttpLink(TxLinkClickedEventArgs e)
        {
            if (HttpLink != null)
                HttpLink(this, e);
        }

        /// <summary>
        /// The text to be displayed.
        /// </summary>
        [Category ("Appearance"),
		 Description ("The text as displayed")]
        public string TextDisplayed
        {
            get { return this.Text; }
        }

        [Browsable(false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public XmlDocument Document
        {
            set
            {
                // store the document
                m_Document = value;
                try
                {
                    // parse the document
                    base.Text = TxLinkLabel.Parse(m_Document, 
                        this.Links);
                }
                catch (Exception)
                {
                    // set the text to be simply the inner text of the document
                    base.Text = m_Document.InnerText;
                    throw;
                }
                finally { TxResize(null, null); } // climb the height
            }
            get { return m_Document; }
        }

        /// <summary>
        /// The text as input. If this is text with our tags then we convert the tags 
        /// to link range. Otherwise no links.
        /// </summary>
        [Category ("Appearance"),
		 Localizable (true),
		 Description ("Source text.  Use Document property to supply XML.")]
        public string Text
        {
            get { return base.Text; }
            set 
            { 
                base.Text = value; 
                TxResize(null, null); 
            }
        }
        
        /// <summary>
        /// Old class exposes links but this class only supports links defined within contrl text,
        /// so LinkArea is inappropriate here.
        /// </summary>
        [Browsable(false)]
        public new LinkArea LinkArea
        {
            get { return base.LinkArea; }
            set { base.LinkArea = value; }
        }
        
        /// <summary>
        /// Old class exposes links but this class only supports links defined within contrl text,
        /// so LinkBehavior is inappropriate here.
        /// </summary>
        [Browsable (false)]
        public new LinkBehavior LinkBehavior
        {
            get { return base.LinkBehavior; }
        }

        /// <summary>
        /// Old class exposes links but this class only supports links defined within contrl text,
        /// so Links is inappropriate here.
        /// </summary>
        [Browsable (false)]
        public new LinkLabel.LinkCollection Links
        {
            get { return base.Links; }
        }

        /// <summary>
        /// Old class exposes links but this class only supports links defined within contrl text,
        /// so LinkVisited is inappropriate here.
        /// </summary>
        [Browsable(false)]
        public new bool LinkVisited
        {
            get { return base.LinkVisited; }
        }

        /// <summary>
        /// parse a document and set up the links
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="links"></param>
        public static string Parse(XmlDocument doc, LinkLabel.LinkCollection links)
        {
            // clear the current links
            links.Clear ();
            StringBuilder text = new StringBuilder();
            // walk the document
            foreach (XmlNode node in doc.ChildNodes[0])
            {
                // if a text node just add it to the text
                if (node.NodeType == XmlNodeType.Text)
                {
                    text.Append(node.InnerText);
                }
                // if an element then add a link
                if (node.NodeType == XmlNodeType.Element)
                {
                    links.Add(text.Length, node.ChildNodes[0].InnerText.Length, node);
                    text.Append(node.ChildNodes[0].InnerText);
                }
            }
            return text.ToString();
        } 

        /// <summary>
        /// Steal of Microsoft code. Apparently not much you can do once you get
        /// to convert the alignment to a string format alignement.
        /// </summary>
        /// <param name="alignment"></param>
        /// <returns></returns>
        public static StringFormat StringFormatFromAlignement (ContentAlignment alignment)
        {
            StringFormat format = new StringFormat ();
            switch (alignment)
            {
            case ContentAlignment.BottomCenter: 
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Far;
                break;
            case ContentAlignment.BottomLeft:
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Far;
                break;
            case ContentAlignment.BottomRight:
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Far;
                break;
            case ContentAlignment.MiddleCenter:
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                break;
            case ContentAlignment.MiddleLeft:
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                break;
            case ContentAlignment.MiddleRight:
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Center;
                break;
            case ContentAlignment.TopCenter:
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Near;
                break;
            case ContentAlignment.TopLeft:
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;
                break;
            case ContentAlignment.TopRight:
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Near;
                break;
            }
            return format;
        }

        /// <summary>
        /// Handle the control resize. Reset the height of the controll to take into account
        /// the text that has been input.
        /// </summary>
        void TxResize (object sender, EventArgs e)
        {
            // get the client width
            SizeF clientArea = new SizeF (this.ClientSize.Width, 10000);

            // find out what we have to render
            StringFormat format = StringFormatFromAlignement (this.TextAlign);

            // create a graphic and measure it
            Graphics graphics = this.CreateGraphics ();
            SizeF textSize = graphics.MeasureString (this.Text, 
                this.Font, clientArea, format);

            // we are finished with this now
            graphics.Dispose ();

			int noClientHeight = this.Size.Height - this.ClientSize.Height;
					
            // set the height
			this.Size = new Size (this.Size.Width, 
                (int) Math.Ceiling (textSize.Height) + noClientHeight);
        }

        /// <summary>
        /// Respond to the user clicking a link.
        /// </summary>
        void TxLinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
        {
            XmlNode node = (XmlNode)e.Link.LinkData;

            // find out what to do 
            if (node.NodeType == XmlNodeType.Element)
            {
                switch (node.Name.ToUpper (System.Globalization.CultureInfo.InvariantCulture))
                {
                        // helpLink element
                    case "HELPLINK":
                        OnHelpLink (new TxLinkClickedEventArgs (
                            node.Attributes ["helpFile"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture),
                            node.Attributes ["link"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                        // httpLink element
                    case "HTTPLINK":
                        OnHttpLink (new TxLinkClickedEventArgs (
                            node.Attributes ["link"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                }
            }
        }

        #region custom rendering fo focus
        /// <summary>
        /// gets or sets flag to indicate weather custom focus is to be drawn
        /// </summary>
        [Browsable (false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CustomDrawFocus
        {
            get
            {
                return m_customDrawFocus;
            }
            set
            {
                m_customDrawFocus = value;
            }
        }

        /// <summary>
        /// overriden property to return false if we are doing our own custom focus rendering
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                // we will do our own focus drawing, if customDrawFocus = false
                return !m_customDrawFocus;
            }
        }

        /// <summary>
        /// override paint to draw our own focus rectangle
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.Links.Count == 0)
            {
                //If there are no links paint label
                //Else label will be already painted by base.OnPaint
                PaintLabel(e.Graphics);
            }

            if (this.Focused && m_customDrawFocus)
            {
                PaintFocusRectangle(e.Graphics);
            }
        }

        /// <summary>
        /// paint the label properly
        /// </summary>
        /// <param name="g"></param>
        protected void PaintLabel(System.Drawing.Graphics g)
        {           
            SolidBrush textBrush = null;
            try
            {
                StringFormat format = StringFormatFromAlignement(this.TextAlign);
                RectangleF drawingArea = new RectangleF(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                try
                {
                    g.Clear(this.BackColor);
                }
                catch (ExternalException x)
                {
                    if (x.ErrorCode == E_FAIL)
                        System.Diagnostics.Trace.WriteLine("Caught ExternalException: " + x.ToString());
                    else
                        throw;
                }
                textBrush = new SolidBrush(this.ForeColor);
                g.DrawString(this.Text, this.Font, textBrush, drawingArea, format);
            }
            finally
            {
                if (textBrush != null)
                {
                    textBrush.Dispose();
                    textBrush = null;
                }
            }
        }

        /// <summary>
        /// paint the focus rectangle around the text
        /// </summary>
        /// <param name="g"></param>
        private void PaintFocusRectangle(Graphics g)
        {
            SizeF stringSize = g.MeasureString(this.Text, this.Font, new SizeF(this.Width, this.Height));

            int width = (int)stringSize.Width;
            int height = (int)stringSize.Height;
            if (this.Font.Bold)
                width += 4;
            if (this.Height - height >= 2)
                height += 2;
            int startX = 0;
            int startY = 0;

            switch (this.TextAlign)
            {
                case ContentAlignment.BottomLeft:
                    startY = this.Height - height;
                    break;

                case ContentAlignment.BottomCenter:
                    startX = (this.Width - width) / 2;
                    startY = this.Height - height;
                    break;

                case ContentAlignment.BottomRight:
                    startX = this.Width - width;
                    startY = this.Height - height;
                    break;

                case ContentAlignment.MiddleLeft:
                    startY = (this.Height - height) / 2;
                    break;

                case ContentAlignment.MiddleCenter:
                    startX = (this.Width - width) / 2;
                    startY = (this.Height - height) / 2;
                    break;

                case ContentAlignment.MiddleRight:
                    startX = this.Width - width;
                    startY = (this.Height - height) / 2;
                    break;

                case ContentAlignment.TopCenter:
                    startX = (this.Width - width) / 2;
                    break;

                case ContentAlignment.TopRight:
                    startX = this.Width - width;
                    break;
            }

            Rectangle stringRectangle = new Rectangle(startX, startY, width, height);
            ControlPaint.DrawFocusRectangle(g, stringRectangle);
        }

        /// <summary>
        /// respond to gotfocus event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // force onpaint to be called to draw the focus rectangle
            this.Invalidate();
        }

        /// <summary>
        /// respond to lost focus event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // force onpaint to be called to remove the focus rectangle
            this.Invalidate();
        }
        /// <summary>
        /// Raise the link clicked event when user presses a SPACE
        /// or ENTER key on keyboard.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if ((e.KeyData == Keys.Return) || (e.KeyData == Keys.Space))
            {
                // simulate link click event
                if (Links.Count > 0)
                    this.OnLinkClicked(new LinkLabelLinkClickedEventArgs(Links[0]));

                e.Handled = true;
            }
        }
        #endregion
    }


	/// <summary>
	/// event args for clicked links. Contains the name of the link so 
	/// handlers can work out what has been clicked.
	/// </summary>
	public class TxLinkClickedEventArgs : EventArgs
	{
		/// <summary>
		/// store the link
		/// </summary>
		private string _link;


        /// <summary>
        /// store the help file
        /// </summary>
        private string _helpFile;
		/// <summary>
		/// Read access for link.
		/// </summary>
		public string Link
		{
            get {return _link;}
		}

        /// <summary>
        /// Read access for file.
        /// </summary>
        public string HelpFile
        {
            get { return _helpFile; }
        }
		/// <summary>
		/// constructor
		/// </summary>
		public TxLinkClickedEventArgs (string link)
		{
            _link = link;
		}

        /// <summary>
        /// constructor
        /// </summary>
        public TxLinkClickedEventArgs(string helpFile, string link)
        {
            _link = link;
            _helpFile = helpFile;
        }


	}

    /// <summary>
    /// RichtextBox control with custom functionality to handle all the
    /// link clicks insdie of the rich textbox generically.
    /// </summary>
    public class TxRichTextBox : RichTextBox
    {
        #region Private Members

        /// <summary>
        /// The text as input.
        /// </summary>
        private XmlDocument m_Document;

        /// <summary>
        /// Links to be handled for the entire text box.
        /// </summary>
        private LinkLabel.LinkCollection m_links;

        /// <summary>
        /// Store a LinkLabel locally temporarily to use the LinkLabe LinkCollection
        /// in this control.
        /// </summary>
        private LinkLabel m_LinkLable;

        /// <summary>
        /// Keep track of the current saved mouse pointer so that it can be revertd back.
        /// </summary>
        private System.Windows.Forms.Cursor m_mouseCursor;

        /// <summary>
        /// Flag to keep track of if the mouse pointer is currently the default cursor
        /// or custom (i.e.; hand cursor).
        /// </summary>
        private bool m_usingDefaultCursor = true;

        /// <summary>
        /// Reference to currently clicked link
        /// </summary>
        private LinkLabel.Link m_currentLink;

        /// <summary>
        /// Reference to last clicked link
        /// </summary>
        private LinkLabel.Link m_clickedLink;

        #endregion

        #region Public Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public TxRichTextBox()
        {
            this.MouseMove += new MouseEventHandler(TxMouseMove);
            this.MouseDown += new MouseEventHandler(TxMouseDown);
            this.MouseUp += new MouseEventHandler(TxMouseUp);
            
            TxLinkClicked += new LinkLabelLinkClickedEventHandler(localTxLinkClicked);

            m_LinkLable = new LinkLabel();
            m_LinkLable.Enabled = false;
            m_LinkLable.Visible = false;
            m_links = new LinkLabel.LinkCollection(m_LinkLable);

            if (Accessibility.IsScreenReaderOn)
            {
                SetStyle(ControlStyles.Selectable, true);
                this.TabStop = true;
            }

            m_mouseCursor = this.Cursor;
        }

        /// <summary>
        /// event handler raised when a helpLink link is clicked.
        /// This method will raise our own HelpLink event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnHelpLink(TxLinkClickedEventArgs e)
        {
            if (HelpLink != null)
                HelpLink(this, e);
        }

        /// <summary>
        /// event handler raised when a httpLink link is clicked.
        /// This method will raise our own HttpLink event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnHttpLink(TxLinkClickedEventArgs e)
        {
            if (HttpLink != null)
                HttpLink(this, e);
        }

        /// <summary>
        /// event hendler raised when any link is clicked.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTxLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            if (TxLinkClicked != null)
                TxLinkClicked(this, e);
        }

        /// <summary>
        /// HyperlinkClick event. Fired when the user clicks a link in the label.
        /// </summary>
        [Description("Occurs when the user has clicked on any of our link")]
        public event LinkLabelLinkClickedEventHandler TxLinkClicked;

        /// <summary>
        /// HelpLink event. Fired when the user clicks a helpLink in the label.
        /// </summary>
        [Description("Occurs when the user has clicked on a 'helpLink' link")]
        public event EventHandler<TxLinkClickedEventArgs> HelpLink;

        /// <summary>
        /// HttpLink event. Fired when the user clicks a httpLink in the label.
        /// </summary>
        [Description("Occurs when the user has clicked on a 'httpLink' link")]
        public event EventHandler<TxLinkClickedEventArgs> HttpLink;

        /// <summary>
        /// Read access for the text that is being dispaltjed after any processing
        /// that may need to be done on the text.
        /// </summary>
        [Category ("Appearance"),
		 Description ("The text as displayed")]
        public string TextDisplayed
        {
            get { return this.Text; }
        }

        /// <summary>
        /// Allow access to this text field read / write.
        /// </summary>
        [Category ("Appearance"),
		 Localizable (true),
		 Description ("Source text.  Use Document property to supply XML.")]
        public new string Text
        {
            get { return base.Text; }
            set 
            { 
                base.Text = value;
                m_Document =  null;
                m_links.Clear();
                this.AccessibleName = value;
            }
        }

        /// <summary>
        /// Document tag supportedwill return the document as it is to be displayed (all the 
        /// tags and what not stripped out of it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public XmlDocument Document
        {
            get{ return m_Document; }
            set
            {
                // store the document
                m_Document = value;
                try
                {
                    // parse the document
                    base.Text = TxLinkLabel.Parse(m_Document, m_links);
                }
                catch (Exception)
                {
                    // set the text to be simply the inner text of the document
                    base.Text = m_Document.InnerText;
                    throw;
                }
                SetLinks();
            }
        }

        #endregion 

        #region Private Methods

        /// <summary>
        /// Set the links for this control based upon the links the that have been parsed
        /// from the doucment object.
        /// </summary>
        private void SetLinks()
        {
            foreach (LinkLabel.Link link in m_links)
            {
                this.SelectionStart = link.Start;
                this.SelectionLength = link.Length;
                this.SelectionFont = new Font(
                    this.Font.FontFamily, 
                    this.Font.Size, 
                    this.Font.Style | FontStyle.Underline);
                this.SelectionColor = Color.Blue;
            }
        }

        /// <summary>
        /// Event handler for the Mouse Move (Up) inside the rich textbox.  This method
        /// is to create a boundry around all the links vs the entire control so that the
        /// mouse pointer only changes in link region to a hand cursor and doesn't change
        /// too when you even touch the document object (no links in there).
        /// </summary>
        private void TxMouseMove(object sender, MouseEventArgs e)
        {
            // We do this inorder not to change the cursor to undesirable icons
            // when ever you hoover over the control.  We want the cursor to
            // change to a hand icon only when the point falls within the boundry of a link (url).
            int charIndex = this.GetCharIndexFromPosition(new Point(e.X, e.Y));

            m_currentLink = null;
            foreach (LinkLabel.Link lnk in m_links)
            {
                if ((lnk.Start <= charIndex) && ((lnk.Start + lnk.Length) >= charIndex))
                {
                    m_currentLink = lnk;
                }
            }

            bool isCurrentlyOnLink = false;
		
            if (m_currentLink != null)
            {
                Point pt = GetPositionFromCharIndex(charIndex);

                XmlNode node = m_currentLink.LinkData as XmlNode;
                if (node == null)
                    return;

                string link;
                link = node.Attributes["link"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture);
                Graphics g = CreateGraphics();
                SizeF stringSize = g.MeasureString(link, this.Font);
                g.Dispose();
                Rectangle linkRect = new Rectangle(pt, stringSize.ToSize());

                // Some text is set to be centered (or left or right alignment for that matter), 
                // with dynamically generated text and such sometimes PointF isn't calculated correctly and 
                // hence linkRect.Contains will still return some true results so do this check and 
                // this'll save us one extra iteration through the link collection in here (cpu
                // cycles are goodness ;-) ).
                if (linkRect.Contains(pt))
                    isCurrentlyOnLink = true;
                else
                    m_currentLink = null; // reset it
            }

            if (isCurrentlyOnLink)
            {
                if (m_usingDefaultCursor)
                {
                    m_mouseCursor = this.Cursor;
                    this.Cursor = Cursors.Hand;
                    m_usingDefaultCursor = false;
                }
            }
            else
            {
                if (!m_usingDefaultCursor)
                {
                    this.Cursor = m_mouseCursor;
                    m_usingDefaultCursor = true;
                }
            }
        }

        /// <summary>
        /// Event handler for the Mouse Up inside the same rich text box control.  If the
        /// link under the mouse is the one the mouse down was performed on, the link
        /// clicked event is raised.
        /// </summary>        
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxMouseUp(object sender, MouseEventArgs e)
        {
            // if the link clicked against the last clicked and the
            // mouse button released is the left mouse button
            if (e.Button == MouseButtons.Left && 
                (object)m_clickedLink == (object)m_currentLink && 
                m_clickedLink != null)
            {
                // we want the event arguments to adhere to LinkLabel.LinkClicked event
                // so lets only LinkLabel.Link 
                OnTxLinkClicked(new LinkLabelLinkClickedEventArgs(m_currentLink));
            }
        }

        /// <summary>
        /// event handler on mouse down to check if the link is being clicked with
        /// left mouse button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxMouseDown(object sender, MouseEventArgs e)
        {
            m_clickedLink = null;
            // if the left mouse button being down
            if (e.Button == MouseButtons.Left)
            {
                m_clickedLink = m_currentLink;
            }
        }

        /// <summary>
        ///  event handler for custom handling of links in text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void localTxLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            XmlNode node = (XmlNode)e.Link.LinkData;

            // find out what to do 
            if (node.NodeType == XmlNodeType.Element)
            {
                switch (node.Name)
                {
                        // helpLink element
                    case "helpLink":
                        OnHelpLink (new TxLinkClickedEventArgs (
                            node.Attributes ["helpFile"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture),
                            node.Attributes ["link"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                        // httpLink element
                    case "httpLink":
                        OnHttpLink (new TxLinkClickedEventArgs (
                            node.Attributes ["link"].Value.ToString (System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                }
            }
        }

    #endregion
    }

}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
	/// <summary>
	/// Overrides the window forms link label for more comprehensive event support and tool tip flexibility.
	/// </summary>
	public class TLinkLabel : LinkLabel
	{
		private string m_truncatedToolTipText;
		private ToolTip m_toolTip;

		// the (original) pre-truncation text for this label
		private string m_text;

		// indicates if this label has already performed a text truncation; defaults to false
		// (truncation is performed during the initial paint of this label)
		private bool m_performedTextTruncation = false;

		private bool m_multiLine = false;

		private int m_lines;

		/// <summary>
		/// Initialize link with HotTrack color
		/// </summary>
		public TLinkLabel()
		{
			InitializeComponent();
			LinkColor = SystemColors.HotTrack;
			AccessibleRole = AccessibleRole.Link;
		}

		[DefaultValue(KeyHandlingMode.MmcResultPane)]
		public KeyHandlingMode KeyHandlingMode {
			get { return m_keyHandlingMode; }
			set { m_keyHandlingMode = value; }
		}

		/// <summary>
		/// Gets the number of lines the text spans.
		/// </summary>
		public int Lines {
			get { return m_lines; }
		}

		private bool m_showToolTip = true;

		/// <summary>
		/// Reflects the label truncated state (true/truncated) (false/if untruncated)
		/// </summary>
		private bool m_truncated = false;

		[Localizable(true)]
		public virtual ToolTip ToolTip
		{
			get
			{
				return m_toolTip;
			}
			set
			{
				m_toolTip = value;
				if (m_toolTip != null)
				{
					// The tooltip shown follows this priority: untruncated text, then non-empty
					// truncated text, then the full label text.
					if (m_untruncatedToolTipText == null)
					{
						if (m_truncatedToolTipText == null || m_truncatedToolTipText.Length == 0)
						{
							m_toolTip.SetToolTip(this, m_text);
						}
						else
						{
							m_toolTip.SetToolTip(this, m_truncatedToolTipText);
						}
					}
					else
					{
						m_toolTip.SetToolTip(this, m_untruncatedToolTipText);
					}
				}
			}
		}

		private bool m_isLabel = false;

		private bool m_linkAll = true;
		
		private bool m_mouseOverText;		

		private Rectangle m_textBounds = Rectangle.Empty;

		private KeyHandlingMode m_keyHandlingMode;

		private string m_untruncatedToolTipText;

		/// <summary>
		/// Sets the link area unless LinkAll is true
		/// </summary>
		[Localizable(true)]
		public LinkArea LinkArea
		{
			get
			{
				return base.LinkArea;
			}
			set
			{
				// While LinkAll is true, assignments are ignored and the whole text stays the
				// link.
				if (m_linkAll == false)
				{
					base.LinkArea = value;
				}
			}
		}

		/// <summary>
		/// Sets true if the entire string is a Link
		/// </summary>
		[DefaultValue(true)]
		[Localizable(true)]
		public bool LinkAll
		{
			get
			{
				return m_linkAll;
			}
			set
			{
				m_linkAll = value;
				if (m_linkAll)
				{
					// A single link over the whole text replaces any existing links.
					base.LinkArea = new LinkArea(0, -1);
				}
			}
		}

		/// <summary>
		/// The Localizable Text
		/// </summary>
		[Localizable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
				// indicate that the text property has changed by indicating that
				// text truncation has not been performed for this text...
				m_performedTextTruncation = false;

				// store unmodified text
				m_text = value;

				// update superclass property
				base.Text = value;
			}
		}

		/// <summary>
		/// The Localizable Text for internal usage
		/// </summary>
		[Localizable(true)]
		public string UText
		{
			get
			{
				return m_text;
			}
			set
			{
				// indicate that the text property has changed by indicating that
				// text truncation has not been performed for this text...
				m_performedTextTruncation = false;

				// store unmodified text
				m_text = value;

				// repaint
				Invalidate();
			}
		}

		public void RedoTruncation()
		{
			RecalcTruncation();
		}

		[Localizable(true)]
		public string UntruncatedToolTipText
		{
			get
			{
				return m_untruncatedToolTipText;
			}
			set
			{
				m_untruncatedToolTipText = value;
				if (m_toolTip != null)
				{
					m_toolTip.SetToolTip(this, m_untruncatedToolTipText);
				}
			}
		}

		[Localizable(true)]
		public string TruncatedToolTipText
		{
			get
			{
				return m_truncatedToolTipText;
			}
			set
			{
				m_truncatedToolTipText = value;
				if (m_toolTip != null && m_untruncatedToolTipText == null)
				{
					//There is no TruncatedToolTipText for this label then reset the untruncated
					//one.
					if (value == null || value.Length == 0)
					{
						m_toolTip.SetToolTip(this, m_text);
					}
					else
					{
						m_toolTip.SetToolTip(this, m_truncatedToolTipText);
					}
				}
			}
		}

		/// <summary>
		/// Indicate whether or not a tooltip should automatically be generated
		/// whenever text is truncated.
		/// </summary>
		public bool ShowTruncatedTextToolTip
		{
			get
			{
				return(this.m_showToolTip);
			}

			set
			{
				this.m_showToolTip = value;
			}
		}

		/// <summary>
		/// True if the text spans multiples lines
		/// </summary>
		[Localizable(true)]
		public bool Multiline
		{
			get
			{
				return m_multiLine;
			}
			set
			{
				m_multiLine = value;
			}
		}

		/// <summary>
		/// Label or LinkLabel
		/// </summary>
		[Localizable(true)]
		public bool IsLabel
		{
			get
			{
				return m_isLabel;
			}
			set
			{
				if(value)
				{
					// remove keyboard selectability
					SetStyle(ControlStyles.Selectable, false);
					// With no links, Activate does nothing, so Enter and Space have no effect.
					Links.Clear();
				}
				m_isLabel = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && m_toolTip != null)
				{
					// The ToolTip can outlive this control, so this control's entry is removed
					// before disposal.
					m_toolTip.SetToolTip(this, null);
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Event indicating that the label has been truncated.
		/// </summary>
		public event EventHandler LabelTruncated;
		protected virtual void OnLabelTruncated(EventArgs args)
		{
			m_truncated = true;
			if (LabelTruncated != null)
			{
				LabelTruncated(this, args);
			}
		}

		/// <summary>
		/// Event indicating that the label has been untruncated.
		/// </summary>
		public event EventHandler LabelUntruncated;
		protected virtual void OnLabelUntruncated(EventArgs args)
		{
			m_truncated = false;
			if (LabelUntruncated != null)
			{
				LabelUntruncated(this, args);
			}
		}

		/// <summary>
		/// Notifies listeners that the TAB key has been pressed..
		/// </summary>
		public event EventHandler TabKeyDown;
		protected virtual void OnTabKeyDown()
		{
			if (TabKeyDown != null)
			{
				TabKeyDown(this, EventArgs.Empty);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button reaches the base class, so other buttons never press a link.
			if (e.Button == MouseButtons.Left)
			{
				base.OnMouseDown(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Mono's LinkLabel has no text layout before its text is first set and fails on a mouse move.
			if (Text.Length > 0 || Type.GetType("Mono.Runtime") == null)
			{
				base.OnMouseMove (e);
			}

			//If you want to have an untruncated tooltip
			//when the user mouseover the label
			if (!m_truncated && m_toolTip != null && m_untruncatedToolTipText != null)
			{
				// The tooltip is switched only when the pointer crosses the text bounds, not on
				// every move.
				if (m_mouseOverText == false && m_textBounds.Contains(e.X, e.Y) == true)
				{
					m_mouseOverText = true;
					m_toolTip.SetToolTip(this, m_untruncatedToolTipText);
				}
				else if (m_mouseOverText == true && m_textBounds.Contains(e.X, e.Y) == false)
				{
					m_mouseOverText = false;
					m_toolTip.SetToolTip(this, null);
				}
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			m_mouseOverText = false;
			
			// The tooltip is cleared when the pointer leaves or enters, so that while untruncated
			// OnMouseMove re-enables it only over the text.
			if (m_toolTip != null && !m_truncated)
			{
				m_toolTip.SetToolTip(this, null);
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			m_mouseOverText = false;

			if (m_toolTip != null && !m_truncated)
			{
				m_toolTip.SetToolTip(this, null);
			}
		}

		/// <summary>
		/// Returning false stops the base class drawing its own focus cues. OnPaint draws a
		/// rectangle around the text instead.
		/// </summary>
		protected override bool ShowFocusCues
		{
			get
			{
				return false;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			RecalcTruncation();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			RecalcTruncation();
		}

		private void RecalcTruncation()
		{
			// Resize and font changes happen outside a paint, so a temporary Graphics is created
			// and disposed here.
			using (Graphics graphics = CreateGraphics())
			{
				SetTruncatedText(graphics);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics graphics = e.Graphics;
			// Mono's LinkLabel leaves the clip on its own text layout; the label paints the whole area.
			graphics.SetClip(e.ClipRectangle);

			if (m_performedTextTruncation == false)
			{
				// The flag is set before measuring because SetTruncatedText assigns base.Text,
				// which can cause another paint. Truncation then repeats only after Text or UText
				// clears the flag, or after a resize or font change.
				m_performedTextTruncation = true;
				SetTruncatedText(graphics);
			}

			UpdateNumberOfLines(graphics);

			// In label mode the full UText is drawn over the base painting, so GDI+ adds its own
			// ellipsis and no link styling shows.
			if (m_isLabel)
			{
				PaintLabel(graphics);
			}

			if(Focused)
			{
				PaintFocusRectangle(graphics);
			}
		}

		protected void PaintLabel (Graphics g)
		{
			SolidBrush textBrush = null;
			SolidBrush backBrush = null;
			try
			{
				// GenericTypographic is a shared instance, so it is cloned before its trimming,
				// flags and alignment are changed.
				StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();

				if(Multiline)
				{
					format.Trimming = StringTrimming.EllipsisCharacter;
				}
				else
				{
					format.FormatFlags |= StringFormatFlags.NoWrap;
					format.Trimming = StringTrimming.EllipsisCharacter;
				}

				switch (TextAlign)
				{	
					case ContentAlignment.TopLeft:
						format.LineAlignment = StringAlignment.Near;
						format.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleLeft:
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Near;
	
						break;
					case ContentAlignment.BottomLeft:
						format.LineAlignment = StringAlignment.Far;
						format.Alignment = StringAlignment.Near;
	
						break;
					case ContentAlignment.TopCenter:
						format.LineAlignment = StringAlignment.Near;
						format.Alignment = StringAlignment.Center;
	
						break;
					case ContentAlignment.MiddleCenter:
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Center;
	
						break;
					case ContentAlignment.BottomCenter:
						format.LineAlignment = StringAlignment.Far;
						format.Alignment = StringAlignment.Center;
	
						break;
					case ContentAlignment.TopRight:
						format.LineAlignment = StringAlignment.Near;
						format.Alignment = StringAlignment.Far;
	
						break;
					case ContentAlignment.MiddleRight:
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Far;
	
						break;
					case ContentAlignment.BottomRight:
						format.LineAlignment = StringAlignment.Far;
						format.Alignment = StringAlignment.Far;
	
						break;
				}
	
				RectangleF rect = new RectangleF(0, 0, ClientRectangle.Width, ClientRectangle.Height);
	
				backBrush = new SolidBrush(BackColor);
				g.FillRectangle(backBrush, rect);
				textBrush = new SolidBrush(ForeColor);
				g.DrawString(UText, Font, textBrush, rect, format);
			}
			finally
			{
				if(textBrush != null)
				{
					textBrush.Dispose();
					textBrush = null;
				}

				if(backBrush != null)
				{
					backBrush.Dispose();
					backBrush = null;
				}
			}
		}

		protected void PaintFocusRectangle (Graphics g)
		{
			// This measures Text, which may be the truncated display string, so the rectangle hugs
			// what is actually shown.
			SizeF textSize = g.MeasureString(Text, Font, new SizeF(Width, Height));
			int width = (int)textSize.Width;
			int height = (int)textSize.Height;
			// Bold text measures narrower than it draws, so 4 px are added to the width.
			if (Font.Bold)
				width += 4;

			// Height grows by 2 px only when the control has that much room. With Height 20 and a
			// measured 16, the rectangle is 18 high.
			if (Height - height >= 2)
				height += 2;

			//defaults
			int x = 0;
			int y = 0;
					
			switch(TextAlign)
			{
				case ContentAlignment.TopLeft:
				default:
					break;
				case ContentAlignment.TopCenter:
					// For example, Width 100 and text width 60 give x = 20.
					x = (Width - width) / 2;
					break;
				case ContentAlignment.TopRight:
					x = Width - width;
					break;
				case ContentAlignment.MiddleLeft:
					y = (Height - height) / 2;
					break;
				case ContentAlignment.MiddleCenter:
					x = (Width - width) / 2;
					y = (Height - height) / 2;
					break;
				case ContentAlignment.MiddleRight:
					x = Width - width;
					y = (Height - height) / 2;
					break;
				case ContentAlignment.BottomLeft:
					y = Height - height;
					break;
				case ContentAlignment.BottomCenter:
					x = (Width - width) / 2;
					y = Height - height;
					break;
				case ContentAlignment.BottomRight:
					x = Width - width;
					y = Height - height;
					break;
			}

			Rectangle rect = new Rectangle (x, y, width, height);
			ControlPaint.DrawFocusRectangle (g, rect);
		}

		/// <summary>
		/// Notify accessibilty when focused.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Screen readers are told about focus changes, because this control draws its own
			// focus.
			Accessibility.NotifyFocus(this);

			// repaint the focus rectangle
			Invalidate();
		}

		/// <summary>
		/// We need to repaint the control when the focus is dropped.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			// repaint the focus rectangle
			Invalidate();
		}

		/// <summary>
		/// <p>Perform truncation work after text is set.</p>
		/// </summary>
		private void SetTruncatedText(Graphics g)
		{
			// if the label text is empty, just return
			if(m_text == null)
			{
				return;
			}

			// If autosized, then no truncation can take place 
			// (cannot exceed label's size because it's always the optimal size).
			if(AutoSize)
			{
				// An autosized label always fits its text, so the whole client area counts as text
				// bounds.
				UntruncateText();
				m_textBounds = new Rectangle(0, 0, Width, Height);
				return;
			}

			SizeF textSize;

			// if text spans multiple lines then measure should constrained against size of control
			// otherwise the truncation will happen based on the width available for infinite # of lines
			// of the text.
			if (m_multiLine)
			{
				// A multiline label is measured against the control's size, so wrapping is
				// counted. A single-line label is measured unconstrained.
				textSize = g.MeasureString(m_text, this.Font, new SizeF(this.Width, this.Height));
			}
			else
			{
				textSize = g.MeasureString(m_text, this.Font);
			}

			if (m_isLabel)
			{
				// In label mode any links the base class created are removed after each truncation
				// pass.
				Links.Clear();
			}

			// if the text will fit within the label, then exit, 
			// since no truncation is necessary
			if(textSize.Width <= Width
				&& (!m_multiLine || textSize.Height <= Height))
			{
				// m_textBounds is rounded up to whole pixels and later used for the mouse-over
				// tooltip test.
				UntruncateText();
				m_textBounds = new Rectangle(0, 0, (int)Math.Ceiling(textSize.Width), (int)Math.Ceiling(textSize.Height));
				return;
			}

			// work backwards from the end of the string to the current char index,
			// measuring a substring of [0, current char index] + '...' for each substring,
			// until the substring with ellipsis fits, then use this substring +
			// ellipsis as the displayed text...
			for(int lastCharIndex = m_text.Length - 1; lastCharIndex >= 0; lastCharIndex--)
			{
				// Each pass keeps only the characters before lastCharIndex, so even the first pass
				// drops at least one character. For "Settings" (8 chars) the first candidate is
				// "Setting...". The last pass (index 0) tries "..." alone.
				string customTruncatedText = m_text.Substring(0, lastCharIndex);
				customTruncatedText += "...";

				// measure the substring + ellipsis
				bool fits;
				// if text spans multiple lines then measure should constrained against size of control
				// otherwise the truncation will happen based on the width available for infinite # of lines
				// of the text.
				if (m_multiLine)
				{
					textSize = g.MeasureString(customTruncatedText, this.Font, new SizeF(this.Width, this.Height));
					// The fit test here is strict (<), unlike the <= used before the loop. Text
					// that exactly fills the width is shown whole, but a candidate with an
					// ellipsis must leave spare room.
					fits = ((textSize.Width < Width) && (textSize.Height < Height));
				}
				else
				{
					textSize = g.MeasureString(customTruncatedText, this.Font);
					fits = (textSize.Width < Width);
				}

				// if the substring + ellipsis fits, 
				// set the display text to this substring + ellipsis,
				// otherwise continue decrementing substring length
				if(fits)
				{
					// Setting the text property truncates the text. If we called truncate
					// when the text property is set, we are recursing! The fix is to call the
					// base class's text property set function to bypass the truncation code.
					base.Text = customTruncatedText;

					// Setup a tooltip or reset the TruncatedLabel's tooltip.
					if (m_showToolTip && m_untruncatedToolTipText == null)
					{
						// When no truncated text is given, the tooltip shows the full original
						// text. An explicit untruncated tooltip text disables this.
						if (m_truncatedToolTipText == null && m_toolTip != null)
						{
							m_toolTip.SetToolTip(this, m_text);
						}
						else if (m_toolTip != null)
						{
							m_toolTip.SetToolTip(this, m_truncatedToolTipText);
						}
					}

					// OnLabelTruncated sets m_truncated, which switches off the mouse-over tooltip
					// logic.
					OnLabelTruncated(EventArgs.Empty);
					return;
				}
			}

			// No substring fits: clear the text for the control.
			if (m_toolTip != null && m_untruncatedToolTipText == null)
			{
				// When even "..." does not fit, the label shows nothing and the tooltip is
				// cleared.
				m_toolTip.SetToolTip(this, null);
			}
			// Setting the text property truncates the text. If we called truncate
			// when the text property is set, we are recursing! The fix is to call the
			// base class's text property set function to bypass the truncation code.
			base.Text = "";
		}

		/// <summary>
		/// Sets the text, untruncated text and other label properties to the 
		/// untruncated value.
		/// </summary>
		private void UntruncateText()
		{
			// Setting the text property truncates the text. If we called truncate
			// when the text property is set, we are recursing! The fix is to call the
			// base class's text property set function to bypass the truncation code.
			base.Text = m_text;
			if (m_toolTip != null && m_untruncatedToolTipText == null)
			{
				// Once the text fits, the tooltip is removed unless an untruncated tooltip text is
				// set.
				m_toolTip.SetToolTip(this, null);
			}

			OnLabelUntruncated(EventArgs.Empty);
		}

		private void UpdateNumberOfLines (Graphics g)
		{
			int oldLines = m_lines;

			if (!m_multiLine)
			{
				m_lines = 1;
			}
			else
			{
				SizeF textSize = g.MeasureString(Text, Font, new SizeF(Width, Height));
				SizeF lineSize = g.MeasureString("M", Font);

				// The line count is the wrapped text height divided by the height of one "M". For
				// example, 45.6 / 15.2 gives 3. Rounding absorbs small differences in line
				// spacing.
				m_lines = (int)Math.Round(textSize.Height / lineSize.Height);
			}

			if (m_lines != oldLines)
			{
				// The event fires only when the count actually changes between paints.
				OnNumberOfLinesChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Invokes Activate() if ENTER key was pressed instead of mouse click
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			// In result-pane mode Enter is handled on key release.
			if(m_keyHandlingMode == KeyHandlingMode.MmcResultPane)
			{
				if(e.KeyData == Keys.Return)
				{
					Activate();
					e.Handled = true;
				}
			}
		}

		[UIPermission(SecurityAction.LinkDemand, Window=UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// In Dialog mode Enter is taken in ProcessDialogKey, before normal key events, so the
			// dialog's own Enter handling does not see it.
			if(m_keyHandlingMode == KeyHandlingMode.Dialog &&
				keyData == Keys.Return)
			{
				Activate();
				return true;
			}
			else
			{
				return base.ProcessDialogKey(keyData);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if(e.KeyData == Keys.Tab)
			{
				OnTabKeyDown();
			}

			// Space activates the link in every key handling mode.
			if(e.KeyData == Keys.Space)
			{
				Activate();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Helper function for Keyboard handling
		/// </summary>
		private void Activate()
		{
			// Only the first link is activated. A control without links ignores the key.
			if(Links.Count > 0)
			{
				OnLinkClicked(
					new LinkLabelLinkClickedEventArgs(Links[0]));
			}
		}

        /// <summary>
        /// Event indicating that the label has changed in the number of lines it spans.
        /// </summary>
        public event EventHandler NumberOfLinesChanged;
        protected virtual void OnNumberOfLinesChanged(EventArgs args)
        {
            if (NumberOfLinesChanged != null)
            {
                NumberOfLinesChanged(this, args);
            }
        }

		private static void InitializeComponent()
		{
		}

	}
}

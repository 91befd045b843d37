/*
 * Shows one piece of text through one of two child controls, chosen when the control loads. When a
 * screen reader is on, it uses a read-only, borderless ResultPaneTextBox; otherwise it uses a
 * TLinkLabel, and the unused child is removed from Controls. Most properties forward to the link
 * label alone. Colours, font, UText and AccessibleName are written to both children, so either can
 * be shown, while WordWrap and ScrollBar reach only the text box. The choice reads
 * OverrideScreenReaderSettings, so that flag must be set before Load to affect it.
 * NumberOfLinesChanged from the link label is re-raised to subscribers of this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls 
{
	/// <summary>
	/// A Text Lablel class.
	/// </summary>
	/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ClassDef/*"/>
	public class TLabel : UserControl 
	{
		/// <summary>
		/// Text box kept in screen reader mode; the designer docks it to fill the control and makes
		/// it multiline and read-only.
		/// </summary>
		ResultPaneTextBox u_textBox;
		/// <summary>
		/// Link label kept in every other case; it is anchored on all four sides, so it stretches
		/// with the control.
		/// </summary>
		TLinkLabel u_tLinkLabel;
		/// <summary>
		/// When true, forces link label mode even with a screen reader on; it is read at Load and
		/// again on every Enter.
		/// </summary>
		private bool m_overrideScrRdrSettings = false;

		/// <summary>
		/// Default Constructor. Initializes all internal components.
		/// </summary>
		public TLabel() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs once at Load, so the chosen mode stays fixed even if the screen reader state or the
		/// override flag changes later.
		/// </summary>
		private void TLabel_Load(object sender, EventArgs e) 
		{
			if (Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn && !m_overrideScrRdrSettings) 
			{
				u_textBox.Visible = true;
				u_tLinkLabel.Visible = false;
				Controls.Remove(u_tLinkLabel);
				// The wrapper becomes selectable only in this mode, so focus can land on it and be
				// handed to the text box by TLabel_Enter.
				SetStyle(System.Windows.Forms.ControlStyles.Selectable, true);
			} 
			else 
			{
				u_textBox.Visible = false;
				u_tLinkLabel.Visible = true;
				Controls.Remove(u_textBox);
				SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
				u_tLinkLabel.IsLabel = true;
			}
		}

		private void TLabel_Enter(object sender, EventArgs e) 
		{
			// Uses the same test as TLabel_Load, so focus is only handed to the text box when it
			// is the child still in Controls.
			if (Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn && !m_overrideScrRdrSettings) 
			{
				u_textBox.Select();
			}
		}

		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/AutoSize/*"/>
		[DefaultValue(false), Category("TLabel")]
		public override bool AutoSize 
		{
			get 
			{
				// AutoSize reads and writes only the link label; the text box is docked to fill
				// and ignores it.
				return u_tLinkLabel.AutoSize;
			}
			set 
			{
				u_tLinkLabel.AutoSize = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/BackColor/*"/>
		public override System.Drawing.Color BackColor 
		{
			get 
			{
				return base.BackColor;
			}

			set 
			{
				// Colours go to both children, not only the one kept at Load, so a value set
				// before Load holds in either mode.
				base.BackColor = value;
				u_textBox.BackColor = value;
				u_tLinkLabel.BackColor = value;
			}
		}

		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ForeColor/*"/>
		public override System.Drawing.Color ForeColor 
		{
			get 
			{
				return base.ForeColor;
			}
			set 
			{
				base.ForeColor = value;
				u_textBox.ForeColor = value;
				u_tLinkLabel.ForeColor = value;
			}
		}

		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/Font/*"/>
		public override System.Drawing.Font Font 
		{
			get 
			{
				return base.Font;
			}

			set 
			{
				// Like the colours, the font reaches both children, so the text box in screen
				// reader mode draws with the same font as the label.
				base.Font = value;
				u_textBox.Font = value;
				u_tLinkLabel.Font = value;
			}
		}

		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/BorderStyle/*"/>
		[DefaultValue(BorderStyle.None), Category("TLabel")]
		public BorderStyle BorderStyle 
		{
			get 
			{
				return u_tLinkLabel.BorderStyle;
			}
			set 
			{
				u_tLinkLabel.BorderStyle = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/FlatStyle/*"/>
		[DefaultValue(FlatStyle.Standard), Category("TLabel")]
		public FlatStyle FlatStyle 
		{
			get 
			{
				return u_tLinkLabel.FlatStyle;
			}
			set 
			{
				u_tLinkLabel.FlatStyle = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/Image/*"/>
		[DefaultValue(null), Category("TLabel")]
		public System.Drawing.Image Image 
		{
			get 
			{
				return u_tLinkLabel.Image;
			}
			set 
			{
				u_tLinkLabel.Image = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ImageAlign/*"/>
		[DefaultValue(System.Drawing.ContentAlignment.MiddleCenter), Category("TLabel")]
		public System.Drawing.ContentAlignment ImageAlign 
		{
			get 
			{
				return u_tLinkLabel.ImageAlign;
			}
			set 
			{
				u_tLinkLabel.ImageAlign = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ImageIndex/*"/>
		[DefaultValue(-1), Category("TLabel")]
		public int ImageIndex 
		{
			get 
			{
				return u_tLinkLabel.ImageIndex;
			}
			set 
			{
				u_tLinkLabel.ImageIndex = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ImageList/*"/>
		[DefaultValue(null), Category("TLabel")]
		public ImageList ImageList 
		{
			get 
			{
				return u_tLinkLabel.ImageList;
			}
			set 
			{
				u_tLinkLabel.ImageList = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/Lines/*"/>
		[Category("TLabel")]
		public int Lines 
		{
			get 
			{
				return u_tLinkLabel.Lines;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/LinkArea/*"/>
		[Category("TLabel")]
		public LinkArea LinkArea 
		{
			get 
			{
				return u_tLinkLabel.LinkArea;
			}
			set 
			{
				u_tLinkLabel.LinkArea = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/Multiline/*"/>
		[DefaultValue(false), Category("TLabel")]
		public bool Multiline 
		{
			get 
			{
				return u_tLinkLabel.Multiline;
			}
			set 
			{
				u_tLinkLabel.Multiline = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/OverrideScreenReaderSettings/*"/>
		[DefaultValue(false), Category("TLabel")]
		public bool OverrideScreenReaderSettings 
		{
			get 
			{
				return m_overrideScrRdrSettings;
			}
			set 
			{
				m_overrideScrRdrSettings = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ShowTruncatedTextToolTip/*"/>
		[Category("TLabel")]
		[DefaultValue(true)]
		public bool ShowTruncatedTextToolTip 
		{
			get 
			{
				return u_tLinkLabel.ShowTruncatedTextToolTip;
			}
			set 
			{
				u_tLinkLabel.ShowTruncatedTextToolTip = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/Text/*"/>
		[Category("TLabel")]
		public override string Text 
		{
			get 
			{
				// Text reaches only the link label; the text box gets its content only through
				// UText, so screen reader mode shows UText and not Text.
				return u_tLinkLabel.Text;
			}
			set 
			{
				u_tLinkLabel.Text = value;
			}
		}


		///<include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/TextAlign/*"/>
		/// <summary>
		/// Sets the alignment based on the Content Alignment
		/// </summary>
		/// <value></value>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/TextAlign/*"/>
		[Description("Sets the alignment of the displayed text. When a screen reader is turned on, the TextAlignment value is transposed to HorizontalAlignment. e.g. TextAlignment.MiddleCenter transposes to HorizontalAlignment.Center")]
		[Category("TLabel")]
		[DefaultValue(ContentAlignment.TopLeft)]
		public ContentAlignment TextAlign 
		{
			get 
			{
				return u_tLinkLabel.TextAlign;
			}
			set 
			{
				u_tLinkLabel.TextAlign = value;
				// Maps the nine-way ContentAlignment onto the text box's three-way
				// HorizontalAlignment by column and drops the vertical part; for example,
				// MiddleRight and BottomRight both become Right.
				switch (value) 
				{
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						u_textBox.TextAlign = HorizontalAlignment.Right;
						break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						u_textBox.TextAlign = HorizontalAlignment.Center;
						break;
					// TopLeft, MiddleLeft and BottomLeft, and any value outside the listed cases,
					// become Left.
					default:
						u_textBox.TextAlign = HorizontalAlignment.Left;
						break;
				}
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ToolTip/*"/>
		[DefaultValue(null), Category("TLabel")]
		public ToolTip ToolTip 
		{
			get 
			{
				return u_tLinkLabel.ToolTip;
			}
			set 
			{
				u_tLinkLabel.ToolTip = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/TruncatedToolTipText/*"/>
		[Localizable(true), Category("TLabel")]
		public string TruncatedToolTipText 
		{
			get 
			{
				return u_tLinkLabel.TruncatedToolTipText;
			}
			set 
			{
				u_tLinkLabel.TruncatedToolTipText = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/UntruncatedToolTipText/*"/>
		[Localizable(true), Category("TLabel")]
		public string UntruncatedToolTipText 
		{
			get 
			{
				return u_tLinkLabel.UntruncatedToolTipText;
			}
			set 
			{
				u_tLinkLabel.UntruncatedToolTipText = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/UseMnemonic/*"/>
		[DefaultValue(true), Category("TLabel")]
		public bool UseMnemonic 
		{
			get 
			{
				return u_tLinkLabel.UseMnemonic;
			}
			set 
			{
				u_tLinkLabel.UseMnemonic = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/UText/*"/>
		[Localizable(true), Category("TLabel")]
		public string UText 
		{
			get 
			{
				return u_tLinkLabel.UText;
			}
			set 
			{
				// Writes the same string to both children, so the text is ready whichever child
				// Load keeps.
				u_tLinkLabel.UText = value;
				u_textBox.Text = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/WordWrap/*"/>
		[DefaultValue(true), Category("TLabel")]
		public bool WordWrap 
		{
			get 
			{
				// WordWrap and ScrollBar act only on the text box, so in link label mode they have
				// no visible effect.
				return u_textBox.WordWrap;
			}
			set 
			{
				u_textBox.WordWrap = value;
			}
		}
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/AccessibleName/*"/>
		[DefaultValue(""), Category("Accessibility")]
		public string AccessibleName 
		{
			get 
			{
				return u_textBox.AccessibleName;
			}
			set 
			{
				// This property hides the inherited one rather than overriding it, so code holding
				// a Control reference reaches the base setter instead; here the wrapper's own name
				// is blanked and the value kept on both children, and the getter returns the text
				// box's copy.
				base.AccessibleName = "";
				u_textBox.AccessibleName = value;
				u_tLinkLabel.AccessibleName = value;
			}
		}

		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/ScrollBar/*"/>
		[DefaultValue(ScrollBars.None), Category("Accessibility")]
		public ScrollBars ScrollBar 
		{
			get 
			{
				return u_textBox.ScrollBars;
			}
			set 
			{
				u_textBox.ScrollBars = value;
			}
		}

		/// <summary>
		/// Number Of Lines changed.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/NumberOfLinesChanged/*"/>
		public event EventHandler NumberOfLinesChanged;

		/// <summary>
		/// Gets fired when the number of lines has changed.
		/// </summary>
		/// <param name="sender">senderobject</param>
		/// <param name="args">args</param>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/TLabel/OnNumberOfLinesChanged/*"/>
		private void OnNumberOfLinesChanged(object sender, System.EventArgs args) 
		{
			// Fire the event
			if (NumberOfLinesChanged != null) 
			{
				// The sender received from the link label is passed on unchanged, so handlers get
				// the TLinkLabel, not this TLabel, as sender.
				NumberOfLinesChanged(sender, args);
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.u_tLinkLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLinkLabel();
			this.u_textBox = new Obrotro.WI.SnapIn.Forms.Controls.ResultPaneTextBox();
			this.SuspendLayout();
			// 
			// u_tLinkLabel
			// 
			this.u_tLinkLabel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.u_tLinkLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.u_tLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_tLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.u_tLinkLabel.Location = new System.Drawing.Point(0, 0);
			this.u_tLinkLabel.Multiline = false;
			this.u_tLinkLabel.Name = "u_tLinkLabel";
			this.u_tLinkLabel.ShowTruncatedTextToolTip = true;
			this.u_tLinkLabel.Size = new System.Drawing.Size(360, 40);
			this.u_tLinkLabel.TabIndex = 0;
			this.u_tLinkLabel.ToolTip = null;
			this.u_tLinkLabel.TruncatedToolTipText = null;
			this.u_tLinkLabel.UntruncatedToolTipText = null;
			this.u_tLinkLabel.UText = "";
			this.u_tLinkLabel.NumberOfLinesChanged += new System.EventHandler(this.OnNumberOfLinesChanged);
			// 
			// u_textBox
			// 
			this.u_textBox.BackColor = System.Drawing.SystemColors.Control;
			this.u_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.u_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.u_textBox.Location = new System.Drawing.Point(0, 0);
			this.u_textBox.Multiline = true;
			this.u_textBox.Name = "u_textBox";
			this.u_textBox.ReadOnly = true;
			this.u_textBox.Size = new System.Drawing.Size(360, 40);
			this.u_textBox.TabIndex = 1;
			this.u_textBox.Text = "";
			// 
			// TLabel
			// 
			this.Controls.Add(this.u_textBox);
			this.Controls.Add(this.u_tLinkLabel);
			this.Name = "TLabel";
			this.Size = new System.Drawing.Size(360, 40);
			this.Load += new System.EventHandler(this.TLabel_Load);
			this.Enter += new System.EventHandler(this.TLabel_Enter);
			this.ResumeLayout(false);
		}
	}
}

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms.Controls 
{
	/// <summary>
	/// A label that adjust its height to contain whole lines of its text.
	/// </summary>
	[UITestsIgnoreMember("u_screenReaderAccessibleDesc", IgnoreCategory.TabOrder)]
	public class HeightAdjustingLabel : System.Windows.Forms.UserControl 
	{
		private const int E_FAIL = unchecked((int)0x80004005);
		private string m_text = "";
		/// <summary>
		/// Localizable Property. The text displayed by the control.
		/// </summary>
		/// <value>The text displayed by the control.</value>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/HeightAdjustingLabel/DisplayText/*"/>
		[Browsable(true),Localizable(true)]
		public string DisplayText 
		{
			get 
			{
				return m_text;
			}
			set 
			{
				// Null is stored as an empty string, so measuring and painting always get a
				// non-null string.
				if (value == null) 
				{
					m_text = "";
				} 
				else 
				{
					m_text = value;
				}
				if (Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn) 
				{
					// The hidden text box mirrors the text only while a screen reader is on.
					u_screenReaderAccessibleDesc.Text = m_text;
				}
				UpdateLayout();
				Invalidate();
			}
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ResultPaneTextBox u_screenReaderAccessibleDesc;
		/// <summary>
		/// Default Constructor. Initializes all components.
		/// </summary>
		public HeightAdjustingLabel() 
		{
			InitializeComponent();
			SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
		}

		/// <summary>
		/// Releases the managed resources.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/HeightAdjustingLabel/Dispose/*" />
		protected override void Dispose(bool disposing) 
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OnFontChanged is called when the font is changed. It calls UpdateLayout
		/// and Invalidate to repaint with the new font.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/HeightAdjustingLabel/OnFontChanged/*" />
		protected override void OnFontChanged(EventArgs e) 
		{
			base.OnFontChanged(e);
			UpdateLayout();
			Invalidate();
		}

		/// <summary>
		/// Called when the control is layed out. Calls updatelayout and 
		/// invalidate to repaint.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/HeightAdjustingLabel/OnLayout/*" />
		protected override void OnLayout(LayoutEventArgs levent) 
		{
			base.OnLayout(levent);
			UpdateLayout();
			Invalidate();
		}

		/// <summary>
		/// Resizes the height so only whole number of lines of text are displayed.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/HeightAdjustingLabel/UpdateLayout/*" />
		protected void UpdateLayout() 
		{
			int numLines;
			SizeF sizeOfText;
			using (Graphics graphics = CreateGraphics()) 
			{
				// The text is wrapped at the current width, so the height follows any width
				// change.
				sizeOfText = (SizeF) graphics.MeasureString(m_text, this.Font, Width);
			}
			// Despite its name, this value is a pixel height, rounded up. For example, a measured
			// 31.2 becomes 32, so the last line is never clipped.
			numLines = (int) Math.Ceiling(sizeOfText.Height);
			SuspendLayout();
			Height = numLines;
			if (Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn) 
			{
				// The text box is given the same size so it covers the whole label.
				u_screenReaderAccessibleDesc.Width = Width;
				u_screenReaderAccessibleDesc.Height = Height;
			}
			ResumeLayout();
		}

		/// <summary>
		/// Paints the text.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) 
		{
			// While a screen reader is on, the text box shows the text, so nothing is painted
			// here.
			if (!Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn) 
			{
				Graphics g = e.Graphics;
				// According to KB 810807, SetScrollBarFixed() will cause a
				// common control to erase the background after we've drawn it.
				// Our fix is to clear the background before we draw. Normally,
				// we'd just use something like SET_REDRAW_TRUE, but we need to
				// paint each screen several times, and doing it this way gets
				// rid of the flicker.
				try 
				{
					// The background is cleared before drawing. An ExternalException with E_FAIL
					// is only traced; any other error code is rethrown.
					g.Clear(this.BackColor);
				} 
				catch (System.Runtime.InteropServices.ExternalException exception) 
				{
					if (exception.ErrorCode != E_FAIL) 
					{
						throw;
					}
					// else ignore it - for some reason we get HRESULT 0x80004005 out of Graphics.Clear().
					Trace.WriteLine("Caught ExternalException: " + exception);
				}
				SolidBrush b = new SolidBrush(this.ForeColor);
				StringFormat sf = new StringFormat();
				Rectangle r = new Rectangle(0, 0, Width, Height);
				g.DrawString(m_text, this.Font, b, r, sf);
				b.Dispose();
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.u_screenReaderAccessibleDesc = new ResultPaneTextBox();
			this.SuspendLayout();
			// 
			// u_screenReaderAccessibleDesc
			// 
			this.u_screenReaderAccessibleDesc.BackColor = System.Drawing.SystemColors.Window;
			this.u_screenReaderAccessibleDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.u_screenReaderAccessibleDesc.Location = new System.Drawing.Point(0, 0);
			this.u_screenReaderAccessibleDesc.Multiline = true;
			this.u_screenReaderAccessibleDesc.Name = "u_screenReaderAccessibleDesc";
			this.u_screenReaderAccessibleDesc.ReadOnly = true;
			this.u_screenReaderAccessibleDesc.Size = new System.Drawing.Size(0, 0);
			this.u_screenReaderAccessibleDesc.TabIndex = 0;
			this.u_screenReaderAccessibleDesc.TabStop = false;
			this.u_screenReaderAccessibleDesc.Text = "";
			// 
			// HeightAdjustingLabel
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.u_screenReaderAccessibleDesc);
			this.Name = "HeightAdjustingLabel";
			this.Size = new System.Drawing.Size(184, 104);
			this.Load += new System.EventHandler(this.HeightAdjustingLabel_Load);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		/// <summary>
		/// The layout is decided once, at Load. If the screen reader setting changes later, the
		/// label does not switch.
		/// </summary>
		private void HeightAdjustingLabel_Load(object sender, System.EventArgs e) 
		{
			if (!Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn) 
			{
				// Without a screen reader, the text box is removed and only the painted text
				// remains.
				Controls.Remove(u_screenReaderAccessibleDesc);
				u_screenReaderAccessibleDesc.Visible = false;
				SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
			} 
			else 
			{
				u_screenReaderAccessibleDesc.BackColor = System.Drawing.SystemColors.Window;
				u_screenReaderAccessibleDesc.TabStop = true;
				// With a screen reader, the label and its text box can take focus, so the text can
				// be read.
				SetStyle(System.Windows.Forms.ControlStyles.Selectable, true);
			}
		}
	}
}

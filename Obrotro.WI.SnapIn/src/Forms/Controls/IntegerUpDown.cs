using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms.Controls 
{
	/// <summary>
	/// IntegerUpDown class
	/// Disallows anything but digits from being entered into the Upsown component.
	/// </summary>
	[UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
	public class IntegerUpDown : NumericUpDown 
	{
		#region Properties

		/// <summary>
		/// The last entered text that was valid.
		/// </summary>
		protected string LastText { get; private set; }

		/// <summary>
		/// Whether we are currently updating the Text property,
		/// preventing future events from firing.
		/// </summary>
		protected bool Updating { get; private set; }

		#endregion

		/// <summary>
		/// Default Constructor. Initializes member variables.
		/// </summary>
		public IntegerUpDown() 
		{
			// This is the starting point that rejected edits are rolled back to.
			LastText = this.Text;
			if (Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn) 
			{
				// The handler is attached only if a screen reader is on when the control is
				// constructed.
				this.ValueChanged += new EventHandler(IntegerUpDown_ValueChanged);
			}
		}

		/// <summary>
		/// Holds the accessibility name.
		/// </summary>
		private string m_accessibilityName = "";

		/// <summary>
		/// Gets/sets galretia accessibility name
		/// </summary>
		/// <value></value>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/IntegerUpDown/GalretiaAccessibilityName/*"/>
		[Browsable(false)]
		public string GalretiaAccessibilityName 
		{
			get 
			{
				return m_accessibilityName;
			}
			set 
			{
				m_accessibilityName = value;
				// The control's own name is cleared and the value is given to the child controls
				// instead.
				AccessibleName = "";
				foreach (Control control in Controls) 
				{
					if (control != null) 
					{
						control.AccessibleName = value;
					}
				}
			}
		}

		/// <summary>
		/// Called when the text typed in changes. Ensures that nothing but digits are entered by the user.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/IntegerUpDown/OnTextChanged/*"/>
		protected override void OnTextChanged(EventArgs e) 
		{
			// Setting Text below raises this method again, and this flag stops that second pass.
			if (Updating) 
			{
				return;
			}

			Updating = true;

			if (this.Text != null && this.Text.Length != 0) 
			{
				// A lone negative sign is kept while typing, but only if Minimum is below zero.
				if (!(this.Text.Equals(NumberFormatInfo.CurrentInfo.NegativeSign) && (Minimum < 0)))
				{
					decimal result;

					// The text is parsed as an integer in the invariant culture. For example,
					// "12a" or "1.5" is rejected and rolled back.
					if (!decimal.TryParse(this.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) 
					{
						string text = this.Text;
						// This finds the first position that differs from the last valid text. For
						// example, "123" edited to "1x23" gives 1, and the caret goes back to
						// position 1.
						int max = Math.Min(LastText.Length, text.Length);
						int start = 0;

						for (; start < max; start++) 
						{
							if (LastText[start] != text[start]) 
							{
								break;
							}
						}

						this.Text = LastText;
						this.Select(start, 0);
					}
				}
			}

			LastText = this.Text;
			Updating = false;
			base.OnTextChanged(e);
			// This runs after Updating is cleared, so the displayed text is refreshed.
			UpdateEditText();
		}

		/// <summary>
		/// Called before focus is lost. Validates the edited text.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e) 
		{
			this.ValidateEditText();
			base.OnValidating(e);
		}

		/// <summary>
		/// Updates the displayed text, unless the Text property is currently being updated.
		/// </summary>
		protected override void UpdateEditText() 
		{
			if (!Updating) 
			{
				base.UpdateEditText();
				if (Type.GetType("Mono.Runtime") != null)
				{
					// Mono keeps ChangingText set when the text stays the same, and would then
					// take the next typed text for its own; Windows clears it after each set.
					ChangingText = false;
				}
			}
		}

		/// <summary>
		/// Ensures that nothing but digits are entered by the user.
		/// </summary>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/IntegerUpDown/OnKeyPress/*"/>
		protected override void OnKeyPress(KeyPressEventArgs e) 
		{
			if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar)) 
			{
				// A negative-sign key passes only when Minimum is below zero; any other non-digit,
				// non-control key is dropped.
				if (!((Minimum < 0) && NumberFormatInfo.CurrentInfo.NegativeSign.IndexOf(e.KeyChar) >= 0)) 
				{
					e.Handled = true;
				}
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// called to manage the ValueChanged event
		/// We call NotifyFocus to tell ScreenReaders to read the value when actually changed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">args</param>
		/// <include file="../Docs/SnapSite.xml" path="SnapSite/IntegerUpDown/ValueChanged/*"/>
		private void IntegerUpDown_ValueChanged(object sender, EventArgs e) 
		{
			if (this.ActiveControl != null) 
			{
				// The name is set again on the inner edit control before NotifyFocus, so the
				// screen reader reads it together with the new value.
				this.ActiveControl.AccessibleName = m_accessibilityName;
			}
			Obrotro.WI.SnapIn.Util.Accessibility.NotifyFocus(this);
		}
	}
}

using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Color = System.Drawing.Color;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms
{
	///<summary>
	/// A custom message box
	///</summary>
	[UITestsIgnoreClass(IgnoreCategory.IgnoreCompletely)]
	public class CtxMessageBox : Form
	{

		#region Constants

		///<summary>
		/// The default button(s) for the CtxMessageBox
		///</summary>
		private const CtxButtons DefaultParam_Buttons = CtxButtons.OK;

		///<summary>
		/// The default real button (one of those displayed) to highlight for the CtxMessageBox
		///</summary>
		private const CtxButtons DefaultParam_DefaultButton = CtxButtons.OK;

		///<summary>
		/// The string to display for "Details"
		///</summary>
		private static readonly string DefaultParam_Details = string.Empty;

		///<summary>
		/// The image to display for the CtxMessageBox
		///</summary>
		private const MessageBoxIcon DefaultParam_Icon = MessageBoxIcon.Error;

		#endregion

		#region Private Variables

		// Margin to be maintained between elements
		private int m_margin = 8;

		// Minimum width required of the dialog box
		private int m_minDialogWidth = 406;

		// Maximum width of the dialog box
		private int m_maxDialogWidth = 700;

		// Width allocated for checkbox
		private int m_checkBoxWidth = 20;

		// Variable to store the Parameter - show Details
		private bool m_showDetails;

		// Variable to store the Parameter - buttons
		private CtxButtons m_buttons;

		// Variable to store the checked status of the checkbox while validating the user preference
		private bool m_checkBoxSettings;

		// Variable to store which is the button clicked
		private CtxButtons m_clickedButton;

		//Variable to store which icon is selected 
		private MessageBoxIcon m_Icon;

		#endregion

		#region [Windows Forms Designer Generated Code]

		private IContainer components;
		private Button detailsButton;
		private Button continueButton;
		private PictureBox collapsePictureBox;
		private PictureBox expandPictureBox;
		private TxRichTextBox detailsTxRichTextBox;
		private TxLinkLabel messageTxLinkLabel;
		private TLabel messageTLabel;
		private Button cancelButton;
		private Button retryButton;
		private Button noButton;
		private Button yesButton;
		private Button abortButton;
		private Button quitButton;
		private Button ignoreButton;
		private Button okButton;
		private CheckBox u_configurationCheckBox;
		private Panel u_IconPanel;
		#endregion

		#region Static Methods

		///<summary>
		/// Displays a CtxMessageBox with a specific control as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		///</summary>
		///<param name="parent">The ShowDialogHost object which will become the Parent of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<returns>An instance of CtxButtons that denotes the button that was clicked in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(Control parent, string text, string caption)
		{
			return Show(ShowDialogHostFactory.CreateInstance(parent), text, caption);
		}
		
		///<summary>
		/// Displays a CtxMessageBox with a specific object implementing ISynchronizeInvoke as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		///</summary>
		///<param name="showDialogHost">The ShowDialogHost object which will become the Parent of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified showDialogHost.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<returns></returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(IShowDialogHost showDialogHost, string text, string caption)
		{
			return Show(showDialogHost, text, caption, DefaultParam_Buttons, DefaultParam_Icon);
		}

		///<summary>
		/// Displays a CtxMessageBox with a specific control as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		/// The CtxMessageBox shows the Buttons represented by the <paramref name="buttons"/> param, the Icon represented by the 
		/// <paramref name="icon"/> param.
		///</summary>
		///<param name="parent">The ShowDialogHost object which will become the Owner of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<param name="buttons">One of the CtxButtons values that specifies which buttons to display on the CtxMessageBox.</param>
		///<param name="icon">One of the MessageBoxIcon values that specifies which icon to display in the CtxMessageBox.</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(Control parent, string text, string caption, CtxButtons buttons, MessageBoxIcon icon)
		{
			return Show(ShowDialogHostFactory.CreateInstance(parent), text, caption, buttons, icon);
		}

		///<summary>
		/// Displays a CtxMessageBox with a specific object implementing ISynchronizeInvoke as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		/// The CtxMessageBox shows the Buttons represented by the <paramref name="buttons"/> param, the Icon represented by the 
		/// <paramref name="icon"/> param.
		///</summary>
		///<param name="showDialogHost">The ShowDialogHost object which will become the Owner of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<param name="buttons">One of the CtxButtons values that specifies which buttons to display on the CtxMessageBox.</param>
		///<param name="icon">One of the MessageBoxIcon values that specifies which icon to display in the CtxMessageBox.</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(IShowDialogHost showDialogHost, string text, string caption, CtxButtons buttons, MessageBoxIcon icon)
		{
			return Show(showDialogHost, text, caption, buttons, icon, DefaultParam_DefaultButton);
		}

		///<summary>
		/// Displays a CtxMessageBox with a specific control as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		/// The CtxMessageBox shows the Buttons represented by the <paramref name="buttons"/> param, the Icon represented by the 
		/// <paramref name="icon"/> param. And the Button represented by <paramref name="defaultButton"/> will be selected by default
		///</summary>
		///<param name="parent">The ShowDialogHost object which will become the Owner of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<param name="buttons">One of the CtxButtons values that specifies which buttons to display on the CtxMessageBox.</param>
		///<param name="icon">One of the MessageBoxIcon values that specifies which icon to display in the CtxMessageBox.</param>
		///<param name="defaultButton">One of the CtxButtons values that specifies which is the default button for the CtxMessageBox.</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(Control parent, string text, string caption, CtxButtons buttons, MessageBoxIcon icon,
																	CtxButtons defaultButton)
		{
			return Show(ShowDialogHostFactory.CreateInstance(parent), text, caption, buttons, icon, defaultButton);
		}

		///<summary>
		/// Displays a CtxMessageBox with a specific object implementing ISynchronizeInvoke as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		/// The CtxMessageBox shows the Buttons represented by the <paramref name="buttons"/> param, the Icon represented by the 
		/// <paramref name="icon"/> param. And the Button represented by <paramref name="defaultButton"/> will be selected by default
		///</summary>
		///<param name="showDialogHost">The ShowDialogHost object which will become the Owner of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<param name="buttons">One of the CtxButtons values that specifies which buttons to display on the CtxMessageBox.</param>
		///<param name="icon">One of the MessageBoxIcon values that specifies which icon to display in the CtxMessageBox.</param>
		///<param name="defaultButton">One of the CtxButtons values that specifies which is the default button for the CtxMessageBox.</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(IShowDialogHost showDialogHost, string text, string caption, CtxButtons buttons,
																	MessageBoxIcon icon, CtxButtons defaultButton)
		{
			return Show(showDialogHost, text, caption, buttons, icon, defaultButton, DefaultParam_Details);
		}

		///<summary>
		/// Displays a CtxMessageBox with a specific control as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		/// The CtxMessageBox shows the Buttons represented by the <paramref name="buttons"/> param, the Icon represented by the 
		/// <paramref name="icon"/> param. And the Button represented by <paramref name="defaultButton"/> will be selected by default
		/// The <paramref name="details"/> will show the extra information needed
		///</summary>
		///<param name="parent">The ShowDialogHost object which will become the Owner of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<param name="buttons">One of the CtxButtons values that specifies which buttons to display on the CtxMessageBox.</param>
		///<param name="icon">One of the MessageBoxIcon values that specifies which icon to display in the CtxMessageBox.</param>
		///<param name="defaultButton">One of the CtxButtons values that specifies which is the default button for the CtxMessageBox.</param>
		///<param name="details"> the exception message to report</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(Control parent, string text, string caption, CtxButtons buttons, MessageBoxIcon icon,
																	CtxButtons defaultButton, string details)
		{
			return Show(ShowDialogHostFactory.CreateInstance(parent), text, caption, buttons, icon, defaultButton, details);
		}

		///<summary>
		/// Displays a CtxMessageBox with a specific object implementing ISynchronizeInvoke as parent. The string <paramref name="text"/> appears in the body of the
		/// CtxMessageBox. The string <paramref name="caption"/> is displayed in the dialog box's title bar.
		/// The CtxMessageBox shows the Buttons represented by the <paramref name="buttons"/> param, the Icon represented by the 
		/// <paramref name="icon"/> param. And the Button represented by <paramref name="defaultButton"/> will be selected by default
		/// The <paramref name="details"/> will show the extra information needed
		///</summary>
		///<param name="showDialogHost">The ShowDialogHost object which will become the Owner of the CtxMessageBox.
		/// The CtxMessageBox will be displayed centered on the same screen as the specified owner.
		/// May pass null if no owner is to be used.</param>
		///<param name="text">The text to display in the CtxMessageBox.</param>
		///<param name="caption">The text to display in the title bar of the dialog box.</param>
		///<param name="buttons">One of the CtxButtons values that specifies which buttons to display on the CtxMessageBox.</param>
		///<param name="icon">One of the MessageBoxIcon values that specifies which icon to display in the CtxMessageBox.</param>
		///<param name="defaultButton">One of the CtxButtons values that specifies which is the default button for the CtxMessageBox.</param>
		///<param name="details"> the exception message to report</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		[DebuggerStepThrough]
		public static CtxButtons Show(IShowDialogHost showDialogHost, string text, string caption, CtxButtons buttons, MessageBoxIcon icon,
																	CtxButtons defaultButton, string details)
		{
            return Show(new CtxMessageBoxOptions(showDialogHost, text, caption)
			{
				Buttons = buttons,
				Icon = icon,
				DefaultButton = defaultButton,
				Details = details
			});
		}

		///<summary>
		/// Displays a CtxMessageBox with given parameters. 
		///</summary>
		///<param name="messageBoxOptions">Caller supplied options</param>
		///<returns>An instance of CtxButtons that denotes the button that was finally in the box.</returns>
		public static CtxButtons Show(CtxMessageBoxOptions messageBoxOptions)
		{
			// When a screen reader is running, the caller's caption is replaced by a severity word
			// taken from the icon. The replacement is written into the caller's options object, so
			// reusing that object keeps the new caption. Error and Stop share Hand's value,
			// Warning shares Exclamation's and Information shares Asterisk's, so every icon except
			// None lands in one of these cases.
			if (Accessibility.IsScreenReaderOn)
			{
			    switch (messageBoxOptions.Icon)
			    {
                    case MessageBoxIcon.None:
                       break;
			        case MessageBoxIcon.Hand:
			            messageBoxOptions.Caption = Strings.MessageBox_Error;
			            break;
			        case MessageBoxIcon.Exclamation:
			            messageBoxOptions.Caption = Strings.MessageBox_Warning;
			            break;
			        case MessageBoxIcon.Asterisk:
			            messageBoxOptions.Caption = Strings.MessageBox_Information;
			            break;
			        case MessageBoxIcon.Question:
			            messageBoxOptions.Caption = Strings.MessageBox_Question;
			            break;
			    }
			       
			}

			CtxMessageBox messageBox = new CtxMessageBox(messageBoxOptions);
			if (messageBoxOptions.LinkClicked != null)
			{
				// One handler serves links in both the message and the details text.
				messageBox.messageTxLinkLabel.LinkClicked += messageBoxOptions.LinkClicked;
				messageBox.detailsTxRichTextBox.TxLinkClicked += messageBoxOptions.LinkClicked;
			}
			
			// Blocks until the dialog closes. The button and checkbox results are read only after
			// this call returns.
			messageBoxOptions.ShowDialogHost.ShowDialog(messageBox, DialogResult.Cancel);
			// The checkbox state is handed back through the same options object, so callers read
			// CheckBoxSetting after Show returns.
			messageBoxOptions.CheckBoxSetting = messageBox.ConfigCheck;
			// If the dialog closes without any button handler running (for example through the
			// title bar close box), this is still the field's initial default(CtxButtons) value.
			return messageBox.m_clickedButton;
		}

		#endregion

        ///<summary>
        /// Initializes a new instance of the CtxMessageBox class with no owner.
        ///</summary>
        ///<remarks>Made internal to discourage users from using this constructor by mistake.</remarks>
		[DebuggerStepThrough]
		internal CtxMessageBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// A LinkLabel starts with one link covering its whole text. Clearing it shows the
			// message as plain text until links are added.
			messageTxLinkLabel.Links.Clear();
		}
        
		/// <summary>
		/// Message and details must be set before ManualInit, because ManualInit runs LayoutForm,
		/// which measures the message text and uses the details length to pick the layout and the
		/// details button.
		/// </summary>
		private CtxMessageBox(CtxMessageBoxOptions messageBoxOptions): this()
		{
			SetMessage(messageBoxOptions.Text);
			SetDetails(messageBoxOptions.Details);
			ManualInit(messageBoxOptions.Caption, messageBoxOptions.Buttons, messageBoxOptions.Icon, messageBoxOptions.DefaultButton, messageBoxOptions.WordWrapDetails, messageBoxOptions.CheckBoxLabel, messageBoxOptions.CheckBoxSetting);
		}

		/// <summary>
		/// Tracks the checkbox through configCheck_Changed and starts at the caller's
		/// CheckBoxSetting, so it is valid even if the box is never shown.
		/// </summary>
		private bool ConfigCheck
		{
			[DebuggerStepThrough]
			get { return m_checkBoxSettings; }
		}

		/// <summary>
		/// Only the label that matches the screen-reader state receives the text; the Load handler
		/// removes the other label.
		/// </summary>
		private void SetMessage(string msg)
		{
			if(Accessibility.IsScreenReaderOn)
			{
                messageTLabel.UText = msg;
				MessageTLabelResize();
			}
			else
			{
				messageTxLinkLabel.Text = msg;	
			} 
		}


        /// <summary>
        /// Grows the screen-reader label's height to fit its wrapped text at its current width. The
        /// 10000 height only acts as an unbounded limit for measuring.
        /// </summary>
        private void MessageTLabelResize()
        {
            //Initialize the Size object with 10000 height. This gives the MeasureString() method an infinite height boundry
            SizeF area = new SizeF(messageTLabel.ClientSize.Width, 10000);

            //claculate the predicted size of the control using MeasureString() method
            Graphics g = CreateGraphics();
            // Example: a measured height of 42.3 at the current width becomes 43, plus a border
            // difference of 2, giving a control height of 45.
            SizeF size = g.MeasureString(messageTLabel.UText, messageTLabel.Font, area);
            g.Dispose();
            
            //calculate the hight difference between actual and clientsize
            int heightDifference = messageTLabel.Size.Height - messageTLabel.ClientSize.Height;

            //Increase the control size to as predicted plus client height difference
            messageTLabel.Size = new System.Drawing.Size(messageTLabel.Size.Width, (int)Math.Ceiling(size.Height) + heightDifference);
        }

		private void SetDetails(string msg)
		{
			detailsTxRichTextBox.Text = msg;
			// The details button appears only for non-empty details. LayoutForm and AddAllButtons
			// test the same length to choose the right-aligned layout.
			detailsButton.Visible = (detailsTxRichTextBox.Text.Length != 0);
		}

		/// <summary>
		/// At least one flag in buttons must match a button. LayoutForm reads the width of the
		/// first listed button and would fail on an empty list.
		/// </summary>
		private void ManualInit(string caption, CtxButtons buttons, MessageBoxIcon icon, CtxButtons defaultButton, bool wordWrapDetails, string checkBoxLabel, bool checkBoxSetting)
		{
			Text = caption;
			m_buttons = buttons;
			detailsTxRichTextBox.WordWrap = wordWrapDetails;
			// Keeps only the four icons that u_IconPanel_Paint can draw. Any other value is
			// treated as None, which hides the icon panel.
			switch (icon)
			{
				case MessageBoxIcon.Asterisk:
					m_Icon = MessageBoxIcon.Asterisk;
					break;

				case MessageBoxIcon.Hand:
					m_Icon = MessageBoxIcon.Hand;
					break;

				case MessageBoxIcon.Exclamation:
					m_Icon = MessageBoxIcon.Exclamation;
					break;

				case MessageBoxIcon.Question:
					m_Icon = MessageBoxIcon.Question;
					break;

				default:
					m_Icon = MessageBoxIcon.None;
					break;
			}
			// Moving the labels to the left margin has to happen before LayoutForm, which sizes
			// the text from the label's Left.
			if (m_Icon == MessageBoxIcon.None)
			{
				u_IconPanel.Visible = false;
				messageTxLinkLabel.Left = m_margin;
				if (Accessibility.IsScreenReaderOn)
				{
					messageTLabel.Left = m_margin;
				}
			}

			m_checkBoxSettings = checkBoxSetting;
			// A null or empty label keeps the checkbox hidden. Its Text is then cleared because
			// LayoutForm and ResizeForm use a non-empty Text to mean the checkbox is shown.
			if (checkBoxLabel != null && checkBoxLabel.Length != 0)
			{
				u_configurationCheckBox.Text = checkBoxLabel;
				u_configurationCheckBox.Visible = true;
				u_configurationCheckBox.Checked = checkBoxSetting;
				u_configurationCheckBox.Left = messageTxLinkLabel.Left;
				if (Accessibility.IsScreenReaderOn)
				{
					u_configurationCheckBox.Left = messageTLabel.Left;
				}
			}
			else
			{
				u_configurationCheckBox.Text = "";
			}

			// Now see which button needs to be highlighted
			AcceptButton = GetButton(defaultButton);
			// Swap with the first button to allow highlighting properly
			int tempTabIndex = continueButton.TabIndex;
			// The default button takes continueButton's tab index and continueButton takes the
			// other. Flag combinations and unknown values map to abortButton in GetButton.
			continueButton.TabIndex = GetButton(defaultButton).TabIndex;
			GetButton(defaultButton).TabIndex = tempTabIndex;

			// Show no Icon on the Form
			Icon = null;

			// Start position of the form
			StartPosition = FormStartPosition.CenterParent;

			// Call the method to align all components on the form
			int buttonCount = LayoutForm();

			// Show ControlBox if cancel button is available
			ControlBox = ((m_buttons & CtxButtons.Cancel) != 0 || buttonCount == 1);
		}

		// Method added to handle DPI scaling of form
		protected override void ScaleCore(float dx, float dy)
		{
			// Each pixel constant is multiplied in place by the horizontal factor and rounded up,
			// e.g. a margin of 8 at 1.25 becomes 10 and a width of 406 becomes 508. Repeated calls
			// compound the factors. The vertical margins use dx as well.
			base.ScaleCore(dx, dy);
			m_margin = (int)Math.Ceiling(m_margin * dx);
			m_minDialogWidth = (int)Math.Ceiling(m_minDialogWidth * dx);
			m_maxDialogWidth = (int)Math.Ceiling(m_maxDialogWidth * dx);
			m_checkBoxWidth = (int)Math.Ceiling(m_checkBoxWidth * dx);
			// Call the method to relign all components on the form
			LayoutForm();
		}

		// Method called whenever the form is displayed to realign all the components on the form
		private int LayoutForm()
		{
			//To see whether the details text field is present or not
			bool detailsTextPresent = !(detailsTxRichTextBox.Text.Length == 0);

			//to get all the buttons to be displayed
			ArrayList buttons = AddAllButtons();

			// This graphics object is used to measure the length of the texts apporpriately.
			Graphics g = CreateGraphics();

			//Calculate the width based on buttons
			int buttonsWidth = (buttons.Count * (((Button)buttons[0]).Width + m_margin)) + m_margin;

			// Calculate the width based on the length of the available message

			SizeF messageCoordinates = g.MeasureString(messageTxLinkLabel.Text, messageTxLinkLabel.Font);

			// Sizing uses the label the user will actually see. The width measured without a limit
			// is the single-line width of the text.
			if (Accessibility.IsScreenReaderOn)
			{
				messageCoordinates = g.MeasureString(messageTLabel.UText, messageTLabel.Font);
			}

			// Add the message and its margins to the form to get the width left
			int textWidth = (int)Math.Ceiling(messageCoordinates.Width) + m_margin * 2;

			// Calculate the width associated with the configure check box only if the text has been set.
			if (u_configurationCheckBox.Text.Length != 0)
			{
				SizeF checkBoxCoordinates = g.MeasureString(u_configurationCheckBox.Text, u_configurationCheckBox.Font);
				// The checkbox needs room for its text, both margins and the box glyph. The wider
				// of message and checkbox wins.
				textWidth = Math.Max(textWidth, (int)Math.Ceiling(checkBoxCoordinates.Width + m_margin * 2 + m_checkBoxWidth));
			}

			// Calculate the width based on the position of the message and its length.
			if (m_Icon != MessageBoxIcon.None)
			{
				// The icon panel's right edge is added so the text starts after the icon.
				textWidth += u_IconPanel.Location.X + u_IconPanel.Width;
			}

			// Initialize with the normal user specified text width without the details
			int formWidth = textWidth;
			// Without details the form is sized to the text, capped at m_maxDialogWidth, and
			// widened if the buttons need more. The minimum width does not apply here. With
			// details, the text is ignored and the width is max(m_minDialogWidth, buttons).
			if (!detailsTextPresent)
			{
				// First trim the form width to not be bigger than the max width allowed
				if (textWidth > m_maxDialogWidth)
				{
					// The wrapped text then needs more height, which the label height used in
					// ResizeForm has to provide.
					formWidth = m_maxDialogWidth;
				}

				// Now calculate the form width based on the maximum of the buttons or mesasage
				Width = Math.Max(formWidth, buttonsWidth) + (Size.Width - ClientSize.Width);

				// Set the buttons in the middle
				int buttonStartPos = (int)Math.Floor((ClientSize.Width - (buttonsWidth - m_margin * 2)) / 2.0);

				// Now start lining the buttons from the middle position, keeping into effect the Left to Right lanaguage
				foreach (Button button in buttons)
				{
					// The row is centred. For 2 buttons 75 wide with margin 8, buttonsWidth is
					// 2*(75+8)+8 = 174. The row without outer margins is 158, so in a 400 client
					// the buttons start at 121 and 204. All buttons are assumed to be as wide as
					// the first.
					button.Left = buttonStartPos;
					buttonStartPos += (button.Width + m_margin);
				}
			}
			else
			{
				// Increase the width as the min dialog width
				Width = Math.Max(m_minDialogWidth, buttonsWidth + (Size.Width - ClientSize.Width));

				// Reverse the buttons to line them up from the right edge of the dialog box
				buttons.Reverse();

				// The list arrives in Continue, Abort, Retry, OK, Yes, No, Ignore, Quit, Cancel
				// order. It is reversed so it can be placed from the right edge, which gives the
				// same left-to-right order as the centred layout.
				int startPos = 0;
				foreach (Button button in buttons)
				{
					startPos += 1;
					// The k-th button from the right ends one margin in from its neighbour. With a
					// client width of 390, width 75 and margin 8, the buttons go at 307 and 224.
					// The details button keeps its designer position on the left.
					button.Left = ClientSize.Width - (startPos * (m_margin + button.Width));
				}
			}

			// Reduce the width of the associated message and the configure check box
			if(Accessibility.IsScreenReaderOn)
			{
				// The label spans the remaining client width, and the checkbox matches it so both
				// wrap at the same width.
				messageTLabel.Width = ClientSize.Width - messageTLabel.Left - m_margin;
				u_configurationCheckBox.Width = messageTLabel.Width;
			}
			else
			{
				messageTxLinkLabel.Width = ClientSize.Width - messageTxLinkLabel.Left - m_margin;
				u_configurationCheckBox.Width = messageTxLinkLabel.Width;
			}

			// Calculate the width and height of the checkbox text
			SizeF checkBoxTextCoordinates = g.MeasureString(u_configurationCheckBox.Text, u_configurationCheckBox.Font, u_configurationCheckBox.Width - m_checkBoxWidth);

			// For releasing all the resources
			g.Dispose();

			// Add some more space for the heigh of the text of the checkbox
			FontFamily helveticaNarrow = u_configurationCheckBox.Font.FontFamily;
			// One font descent is converted from design units to the font's size and added below
			// the measured checkbox text, plus 4. For example, a descent of 434 in an em height of
			// 2048 at size 8.25 adds about 1.75.
			int lineSpacing = helveticaNarrow.GetCellDescent(u_configurationCheckBox.Font.Style);
			float lineSpaceInPixels = u_configurationCheckBox.Font.Size * lineSpacing
			 / helveticaNarrow.GetEmHeight(u_configurationCheckBox.Font.Style);
			// Measured at the checkbox width minus the glyph, so long labels wrap and the height
			// grows to fit.
			u_configurationCheckBox.Height = (int)Math.Ceiling(checkBoxTextCoordinates.Height + lineSpaceInPixels + 4);

			// Details text set to start as the same position as buttons
			detailsTxRichTextBox.Width = ClientSize.Width - 2 * m_margin;
			// Form to be resized as per the components has been located
			ResizeForm();

			// return the number of buttons available for display
			return buttons.Count;
		}

		// This method returns the Button Object based on the type which was selected in the enum
		private Button GetButton(CtxButtons b)
		{
			// Takes a single flag. Any other value, including a combination, returns abortButton.
			switch (b)
			{
				case CtxButtons.Abort:
					return abortButton;

				case CtxButtons.Cancel:
					return cancelButton;

				case CtxButtons.Continue:
					return continueButton;

				case CtxButtons.Ignore:
					return ignoreButton;

				case CtxButtons.No:
					return noButton;

				case CtxButtons.OK:
					return okButton;

				case CtxButtons.Quit:
					return quitButton;

				case CtxButtons.Retry:
					return retryButton;

				case CtxButtons.Yes:
					return yesButton;
				default:
					return abortButton;
			}
		}

		// This method adds all the buttons in an arraylist that needs to be displayed in the UI.
		// The buttons are added to the arraylist based on a order priority so that based on the language settings, the buttons appear
		// as desired
		private ArrayList AddAllButtons()
		{
			// The insertion order, reversed at the end, sets the left-to-right order of the
			// buttons. Only flags present in m_buttons are made visible and listed.
			int count = 0;
			ArrayList listButtons = new ArrayList();
			Button button = AddButton(CtxButtons.Cancel, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}

			button = AddButton(CtxButtons.Quit, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}	
						
			button = AddButton(CtxButtons.Ignore, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}
			
			button = AddButton(CtxButtons.No, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}
			button = AddButton(CtxButtons.Yes, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}

			button = AddButton(CtxButtons.OK, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}
			button = AddButton(CtxButtons.Retry, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}

			button = AddButton(CtxButtons.Abort, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}

			button = AddButton(CtxButtons.Continue, ref count);
			if (button != null)
			{
				listButtons.Add(button);
			}

			// Increase the count, if details button is available
			if (detailsTxRichTextBox.Text.Length != 0)
			{
				// The count includes the details button but is never used outside this method;
				// only the list size is returned.
				count += 1;
			}

			// Reverse the buttons to maintain the continue button to be at the start
			listButtons.Reverse();
			return listButtons;
		}

		// Method to add a button
		private Button AddButton(CtxButtons b, ref int count)
		{
			// Setting Visible here is the only place a button is shown; unmatched buttons keep
			// their designer visibility.
			if ((b & m_buttons) != 0)
			{
				count += 1;
				Button button = GetButton(b);
				button.Visible = true;
				return button;
			}
			return null;
		}

		// Method to resize the Form to ensure all the components are placed properly
		private void ResizeForm()
		{
			//Set label height using message label or ScreenReader label
			int labelHeight = messageTxLinkLabel.Height;
			// The content height is the visible label plus, when the checkbox is shown, its height
			// and two margins. The icon's bottom is used if it is lower.
			if (Accessibility.IsScreenReaderOn)
			{
				labelHeight = messageTLabel.Height;
			}
			if (u_configurationCheckBox.Text.Length != 0)
				labelHeight += u_configurationCheckBox.Height + 2 * m_margin;
			// Example: label top 12, label height 40 and no checkbox give 52. With an icon panel
			// ending at 44, the content bottom is 52 and the buttons start at 68.
			int yposMessageOrCheckBox  = Math.Max(messageTxLinkLabel.Top + labelHeight,
				           u_IconPanel.Top + u_IconPanel.Height);

			//realign the design time components on the form
			u_configurationCheckBox.Top = messageTxLinkLabel.Top + messageTxLinkLabel.Height + 2 * m_margin;
			
			if (Accessibility.IsScreenReaderOn)
			{
				yposMessageOrCheckBox = Math.Max(messageTLabel.Top + labelHeight,
																 u_IconPanel.Top + u_IconPanel.Height);
				u_configurationCheckBox.Top = messageTLabel.Top + messageTLabel.Height + 2 * m_margin;
			}

			// Every button shares this top, hidden ones included, so a button made visible later
			// is already aligned.
			continueButton.Top = yposMessageOrCheckBox + 2 * m_margin;
			detailsButton.Top = continueButton.Top;
			yesButton.Top = continueButton.Top;
			noButton.Top = continueButton.Top;
			okButton.Top = continueButton.Top;
			abortButton.Top = continueButton.Top;
			cancelButton.Top = continueButton.Top;
			retryButton.Top = continueButton.Top;
			quitButton.Top = continueButton.Top;
			ignoreButton.Top = continueButton.Top;

			// Adjust the details screen to start from here
			detailsTxRichTextBox.Top = continueButton.Top + continueButton.Height + m_margin;

			// The height is rebuilt from the lowest visible element plus one margin. The
			// non-client height (Height minus ClientSize.Height) is added, so the client area fits
			// exactly. The width is kept.
			System.Drawing.Size correctSize;

			// m_showDetails starts false, so the dialog always opens collapsed.
			if (m_showDetails)
			{
				// Change the image to collapse
				detailsButton.Image = collapsePictureBox.Image;

				// Calculate the size of the dialog box based on the width of the dialog box and its height included the details
				correctSize = new System.Drawing.Size(Width,
					(Height - ClientSize.Height) + detailsTxRichTextBox.Top + detailsTxRichTextBox.Height + m_margin);

				// To be correctly shown when the form through ResizeForm() call loses and regains the focus
				detailsTxRichTextBox.Visible = true;
			}
			else
			{
				// Change the image to expand
				detailsButton.Image = expandPictureBox.Image;

				// Collapsed, the form ends one margin below the button row and the details box
				// sits outside the client area.
				correctSize = new System.Drawing.Size(Width,
					(Height - ClientSize.Height) + continueButton.Top + continueButton.Height + m_margin);

				// To be correctly shown when the form through ResizeForm() call loses and regains the focus
				detailsTxRichTextBox.Visible = false;
			}
			// Set the calculated size of the form to relayout the form properly
			Size = correctSize;
		}
		
		#region Event Handlers

		/// <summary>
		/// Only the height changes when details are toggled; widths stay as LayoutForm set them.
		/// </summary>
		private void detailsButton_Click(object sender, EventArgs e)
		{
			// Toggle the status of the details to be shown
			m_showDetails = !m_showDetails;
			// Resize the dialog box
			ResizeForm();
		}

		/// <summary>
		/// The clicked value is stored before Close because Show reads it after ShowDialog returns.
		/// The other button handlers follow the same pattern.
		/// </summary>
		private void continueButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Continue;
			Close();
		}

		private void retryButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Retry;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Cancel;
			Close();
		}

		private void abortButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Abort;
			Close();
		}

		private void quitButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Quit;
			Close();
		}

		private void ignoreButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Ignore;
			Close();
		}

		private void yesButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.Yes;
			Close();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.OK;
			Close();
		}

		private void noButton_Click(object sender, EventArgs e)
		{
			m_clickedButton = CtxButtons.No;
			Close();
		}

		/// <summary>
		/// Keeps the returned setting in step with the box, since the control is not read again
		/// after the dialog closes.
		/// </summary>
		private void configCheck_Changed(object sender, EventArgs e)
		{
			m_checkBoxSettings = u_configurationCheckBox.Checked;
		}

		/// <summary>
		/// Exactly one message label stays in Controls, so tab order and screen readers see a
		/// single message.
		/// </summary>
		private void CtxMessageBox_Load(object sender, EventArgs e)
		{
			if(!Accessibility.IsScreenReaderOn)
			{
				Controls.Remove(messageTLabel);
				messageTLabel.Visible = false;
			}
			else
			{
				Controls.Remove(messageTxLinkLabel);
				messageTxLinkLabel.Visible = false;
			}			
		}

		/// <summary>
		/// The system icon is stretched to the panel's client rectangle. None draws nothing, and
		/// the panel is already hidden in that case.
		/// </summary>
		private void u_IconPanel_Paint(object sender, PaintEventArgs e)
		{
			switch (m_Icon)
			{
				case MessageBoxIcon.Asterisk:
					e.Graphics.DrawIcon(SystemIcons.Asterisk, u_IconPanel.ClientRectangle);
					break;

				case MessageBoxIcon.Hand:
					e.Graphics.DrawIcon(SystemIcons.Error, u_IconPanel.ClientRectangle);
					break;

				case MessageBoxIcon.Exclamation:
					e.Graphics.DrawIcon(SystemIcons.Exclamation, u_IconPanel.ClientRectangle);
					break;

				case MessageBoxIcon.Question:
					e.Graphics.DrawIcon(SystemIcons.Question, u_IconPanel.ClientRectangle);
					break;
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing; designer controls go with the
			// form's own disposal in base.Dispose.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtxMessageBox));
            this.detailsButton = new System.Windows.Forms.Button();
            this.continueButton = new System.Windows.Forms.Button();
            this.collapsePictureBox = new System.Windows.Forms.PictureBox();
            this.expandPictureBox = new System.Windows.Forms.PictureBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.quitButton = new System.Windows.Forms.Button();
            this.retryButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.yesButton = new System.Windows.Forms.Button();
            this.abortButton = new System.Windows.Forms.Button();
            this.ignoreButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.u_configurationCheckBox = new System.Windows.Forms.CheckBox();
            this.u_IconPanel = new System.Windows.Forms.Panel();
            this.detailsTxRichTextBox = new Obrotro.WI.SnapIn.Forms.Controls.TxRichTextBox();
            this.messageTxLinkLabel = new Obrotro.WI.SnapIn.Forms.Controls.TxLinkLabel();
            this.messageTLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.collapsePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expandPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // detailsButton
            // 
            resources.ApplyResources(this.detailsButton, "detailsButton");
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
            // 
            // continueButton
            // 
            this.continueButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.continueButton, "continueButton");
            this.continueButton.Name = "continueButton";
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            // 
            // collapsePictureBox
            // 
            resources.ApplyResources(this.collapsePictureBox, "collapsePictureBox");
            this.collapsePictureBox.Name = "collapsePictureBox";
            this.collapsePictureBox.TabStop = false;
            // 
            // expandPictureBox
            // 
            resources.ApplyResources(this.expandPictureBox, "expandPictureBox");
            this.expandPictureBox.Name = "expandPictureBox";
            this.expandPictureBox.TabStop = false;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // quitButton
            // 
            resources.ApplyResources(this.quitButton, "quitButton");
            this.quitButton.Name = "quitButton";
            this.quitButton.Click += new System.EventHandler(this.quitButton_Click);
            // 
            // retryButton
            // 
            resources.ApplyResources(this.retryButton, "retryButton");
            this.retryButton.Name = "retryButton";
            this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
            // 
            // noButton
            // 
            resources.ApplyResources(this.noButton, "noButton");
            this.noButton.Name = "noButton";
            this.noButton.Click += new System.EventHandler(this.noButton_Click);
            // 
            // yesButton
            // 
            resources.ApplyResources(this.yesButton, "yesButton");
            this.yesButton.Name = "yesButton";
            this.yesButton.Click += new System.EventHandler(this.yesButton_Click);
            // 
            // abortButton
            // 
            resources.ApplyResources(this.abortButton, "abortButton");
            this.abortButton.Name = "abortButton";
            this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
            // 
            // ignoreButton
            // 
            resources.ApplyResources(this.ignoreButton, "ignoreButton");
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Click += new System.EventHandler(this.ignoreButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // u_configurationCheckBox
            // 
            resources.ApplyResources(this.u_configurationCheckBox, "u_configurationCheckBox");
            this.u_configurationCheckBox.Name = "u_configurationCheckBox";
            this.u_configurationCheckBox.CheckedChanged += new System.EventHandler(this.configCheck_Changed);
            // 
            // u_IconPanel
            // 
            resources.ApplyResources(this.u_IconPanel, "u_IconPanel");
            this.u_IconPanel.Name = "u_IconPanel";
            this.u_IconPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.u_IconPanel_Paint);
            // 
            // detailsTxRichTextBox
            // 
            this.detailsTxRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.detailsTxRichTextBox, "detailsTxRichTextBox");
            this.detailsTxRichTextBox.Name = "detailsTxRichTextBox";
            this.detailsTxRichTextBox.ReadOnly = true;
            // 
            // messageTxLinkLabel
            // 
            resources.ApplyResources(this.messageTxLinkLabel, "messageTxLinkLabel");
            this.messageTxLinkLabel.Name = "messageTxLinkLabel";
            this.messageTxLinkLabel.TabStop = true;
            this.messageTxLinkLabel.UseCompatibleTextRendering = true;
            // 
            // messageTLabel
            // 
            this.messageTLabel.AccessibleName = null;
            this.messageTLabel.BackColor = System.Drawing.SystemColors.Control;
            this.messageTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.messageTLabel, "messageTLabel");
            this.messageTLabel.Multiline = true;
            this.messageTLabel.Name = "messageTLabel";
            this.messageTLabel.TruncatedToolTipText = null;
            this.messageTLabel.UntruncatedToolTipText = null;
            // 
            // CtxMessageBox
            // 
            this.AcceptButton = this.continueButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.detailsTxRichTextBox);
            this.Controls.Add(this.u_IconPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.abortButton);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.noButton);
            this.Controls.Add(this.retryButton);
            this.Controls.Add(this.quitButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.messageTxLinkLabel);
            this.Controls.Add(this.messageTLabel);
            this.Controls.Add(this.expandPictureBox);
            this.Controls.Add(this.collapsePictureBox);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.detailsButton);
            this.Controls.Add(this.u_configurationCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CtxMessageBox";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.CtxMessageBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.collapsePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expandPictureBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }

    /// <summary>
    /// Input to CtxMessageBox.Show. Show also writes back into it: Caption when a screen reader is
    /// on, and CheckBoxSetting after the dialog closes.
    /// </summary>
    public class CtxMessageBoxOptions
    {
        public CtxMessageBoxOptions(string text, string caption)
            : this(null, text, caption)
        {
        }

        public CtxMessageBoxOptions(IWin32Window parent, ISynchronizeInvoke invoker, string text, string caption)
            : this(ShowDialogHostFactory.CreateInstance(parent, invoker), text, caption)
        {
        }

        /// <summary>
        /// These defaults match the DefaultParam constants in CtxMessageBox. Changing one set
        /// without the other makes Show(options) behave differently from the short Show overloads.
        /// </summary>
        public CtxMessageBoxOptions(IShowDialogHost showDialogHost, string text, string caption)
        {
            ShowDialogHost = showDialogHost;
            Text = text;
            Caption = caption;
            Buttons = CtxButtons.OK;
            DefaultButton = CtxButtons.OK;
            Icon = MessageBoxIcon.Error;
            WordWrapDetails = true;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public IShowDialogHost ShowDialogHost { get; set; }

        public string Text { get; set; }

        public string Caption { get; set; }

        public CtxButtons Buttons { get; set; }

        public CtxButtons DefaultButton { get; set; }

        public MessageBoxIcon Icon { get; set; }

        public string Details { get; set; }

        public bool WordWrapDetails { get; set; }

        /// <summary>
        /// A null or empty label hides the checkbox. CheckBoxSetting is then returned unchanged.
        /// </summary>
        public string CheckBoxLabel { get; set; }

        public bool CheckBoxSetting { get; set; }

        public FormStartPosition StartPosition { get; set; }

        /// <summary>
        /// Attached to both the message label and the details text box. When null, links are not
        /// handled.
        /// </summary>
        public LinkLabelLinkClickedEventHandler LinkClicked { get; set; }
    }
}

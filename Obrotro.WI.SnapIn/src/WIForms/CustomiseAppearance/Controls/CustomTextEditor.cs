using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    public partial class CustomTextEditor : UserControl
    {
        #region constructor

        public CustomTextEditor()
        {
            InitializeComponent();            
            MaintainAccessibility();
        }   

        #endregion

        #region Public API

        /// <summary>
        /// Holds the form's accept button while the message box has focus, so Enter inserts a new
        /// line instead of clicking that button.
        /// </summary>
        private IButtonControl m_lastAcceptedButton;
        /// <summary>
        /// True until the first text change or a non-null PlainMessage; while true the text is
        /// placeholder information text that is selected whole on focus.
        /// </summary>
        private bool m_displayInformationText = true;
        private bool m_displayAssistiveText = true;
        private bool m_informationTextChanged = false;

        /// <summary>
        /// Fires when the information text is removed
        /// </summary>
        [DescriptionAttribute("Handles event when the information text is removed in the CustomTextEditor"),
        Category("Property Changed")]
        public event EventHandler OnInfoTextRemoved;

        /// <summary>
        /// The text to be displayed in the header of the Custom text editor tool
        /// </summary>
        [Category("Appearance"), Localizable(true),
        Description("The header for the customized text editor")]
        public string CustomiseMessageText
        {
            get
            {
                return u_CustomMessageLabel.Text;
            }
            set
            {
                u_CustomMessageLabel.Text = value;
            }
        }        

        /// <summary>
        /// Decides whether to show the assistive text or not
        /// </summary>
        [CategoryAttribute("Appearance"), DescriptionAttribute("Decides whether to show the assistive text or not")]
        public bool DisplayAssistiveText
        {
            get { return m_displayAssistiveText; }
            set 
            { 
                m_displayAssistiveText = value;
                u_assistText.Visible = m_displayAssistiveText;
            }
        }

        #endregion

        #region helper

        public bool InformationTextChanged
        {
            get { return m_informationTextChanged; }
        }

        internal bool DisplayInformationText
        {
            get { return m_displayInformationText; }
        }

        /// <summary>
        /// Validates the element value of the control
        /// </summary>
        /// <returns>true if all valid</returns>
        internal bool ValidateInput()
        {
            bool valid = true;            
            // Every message is accepted; nothing here rejects any text.
            return valid;
        }

        /// <summary>
        /// The user message being displayed
        /// on this control
        /// </summary>
        internal string PlainMessage
        {
            get
            {
                return u_messageText.Text.Trim();
            }
            set
            {
                // A null message leaves the information-text flag as it was, so the placeholder
                // behaviour continues; any other value, even empty, ends it.
                if (null == value)
                {
                    u_messageText.Text = string.Empty;
                }
                else
                {
                    u_messageText.Text = value.Trim();
                    m_displayInformationText = false;
                }
            }
        }
       
        #endregion

        #region Accessibility

        private void MaintainAccessibility()
        {
            u_messageText.AccessibleName = u_CustomMessageLabel.Text;
        }

        #endregion
       
        #region Event handlers

        private void u_messageText_Enter(object sender, EventArgs e)
        {
            // ParentForm is used without a null check, so the control must sit on a form when it
            // gets focus or text changes.
            m_lastAcceptedButton = this.ParentForm.AcceptButton;
            this.ParentForm.AcceptButton = null;
        }

        private void u_messageText_Leave(object sender, EventArgs e)
        {
            this.ParentForm.AcceptButton = m_lastAcceptedButton;
        }

        internal sealed class TextBoxPasteHelper 
        {
            /// <summary>
            /// Pastes the clipboard text over the current selection as plain text,
            /// without any formatting, for Ctrl+V and Shift+Ins (with or without
            /// further Ctrl or Shift, but never with Alt).
            /// Nothing is pasted when the Clipboard holds no Unicode text.
            /// </summary>                           

            internal static void KeyDown(RichTextBox textBox, KeyEventArgs e)
            {                
                // Ctrl+V and Shift+Insert are taken over so pasted text arrives as plain Unicode
                // text; without this the RichTextBox would keep formatting.
                if ((e.KeyCode == Keys.V && e.Control && !e.Alt) ||                    
                    (e.KeyCode == Keys.Insert && e.Shift && !e.Alt))
                {
                    // A clipboard that cannot be opened, or a null data object, is ignored and
                    // nothing is pasted.
                    try
                    {
                        IDataObject dataObject = Clipboard.GetDataObject();
                        if (dataObject.GetDataPresent(DataFormats.UnicodeText) )
                        {
                            textBox.Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        }                        
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                    // Marks the key handled even when nothing was pasted, so the box's own paste
                    // never runs for these keys.
                    e.Handled = true;
                }
            }
        }
        
        private void u_messageText_KeyDown(object sender, KeyEventArgs e)
        {
            // Set on any key, including navigation keys, so it means a key was pressed rather than
            // that the text changed.
            m_informationTextChanged = true;
            TextBoxPasteHelper.KeyDown((RichTextBox)sender, e); 
        }

        private void u_messageText_InfoTextRemoved(object sender, EventArgs e)
        {
            // Mono's RichTextBox raises TextChanged for text set before the editor is on a form;
            // Windows keeps that text until the box's window exists and raises nothing.
            if (Type.GetType("Mono.Runtime") != null && this.ParentForm == null)
            {
                return;
            }
            if (m_displayInformationText)
            {
                m_displayInformationText = false;
                // Raised once, on the first text change, with no null check, so a handler must be
                // attached before text is set, including through PlainMessage.
                OnInfoTextRemoved(this, e);
            }
            // Repeats the Enter handler's step only while the box has focus and the form has
            // regained an accept button, so the saved button is never overwritten with null.
            if (u_messageText.Focused && this.ParentForm.AcceptButton != null)
            {
                m_lastAcceptedButton = this.ParentForm.AcceptButton;
                this.ParentForm.AcceptButton = null;
            }
        }


        private void u_messageText_GotFocus(object sender, EventArgs e)
        {
            if (m_displayInformationText)
            {
                u_messageText.SelectAll();
            }
        }
      
        #endregion
    }
}

/*
 * Pairs a label with a text box for a title and reports edits through three events.
 * m_displayDefaultText starts true. The first TextChanged clears it and raises
 * OnDefaultTextRemoved once. Every TextChanged then raises OnTextRemoved when the box is empty, or
 * OnTextAdded otherwise. Setting DisplayDefaultText to true re-arms the flag for the next change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Util;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    [UITestsIgnoreMember("u_nameTextBox", IgnoreCategory.AccessibleName)]
    public partial class TitleTextBox : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TitleTextBox()
        {
            InitializeComponent();
            // Called once, after InitializeComponent. The accessible name keeps the label text
            // from that moment; later TitleLabel assignments do not refresh it.
            MaintainAccessibility();
        }

        /// <summary>
        /// Event handler for default text Removed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Handles event when the default text is removed in the CustomTextEditor")]
        public event EventHandler OnDefaultTextRemoved;

        /// <summary>
        /// Event handler for text removed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Handles event when the text is removed in the CustomTextEditor")]
        public event EventHandler OnTextRemoved;

        /// <summary>
        /// Event handler for text added.
        /// </summary>
        [Category("Property Changed")]
        [Description("Handles event when the text is added in the CustomTextEditor")]
        public event EventHandler OnTextAdded;

        /// <summary>
        /// Property for the label to describe the purpose of the textbox
        /// </summary>
        [Category("Appearance")]
        [Description("The label to describe the purpose of the textbox")]
        [Localizable(true)]
        public string TitleLabel
        {
            get
            {
                return u_nameLabel.Text;
            }
            set
            {
                // A null value throws here, unlike PlainTitle, which maps null to an empty string.
                u_nameLabel.Text = value.Trim();
            }
        }

        /// <summary>
        /// Property for the value of the Text property of the textbox
        /// </summary>
        [Category("Appearance")]
        [Description("The value of the Text property of the textbox")]
        [Localizable(true)]
        public string PlainTitle
        {
            get
            {
                return u_nameTextBox.Text;
            }
            set
            {
                // Null becomes String.Empty and other values are trimmed, e.g. "  Welcome " is
                // stored as "Welcome". A change raises TextChanged, so setting this property fires
                // the events and can clear the default-text flag.
                if (value == null)
                {
                    u_nameTextBox.Text = String.Empty;
                }
                else
                {
                    u_nameTextBox.Text = value.Trim();
                }
            }
        }

        public bool DisplayDefaultText
        {
            set
            {
                m_displayDefaultText = value;
            }
        }


        bool m_displayDefaultText = true;

        /// <summary>
        /// Validate data before write back to data store. 
        /// </summary>
        internal bool ValidateInput()
        {

            // No checks are made, so any text is accepted, including an empty title.
            bool res = true;

            return res;
        }

        private void MaintainAccessibility()
        {
            u_nameTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_nameLabel.Text);
        }

        private void u_nameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The flag is cleared before the event is raised, so OnDefaultTextRemoved fires only
            // on the first change after the flag was last set.
            if (m_displayDefaultText)
            {
                m_displayDefaultText = false;
                if (OnDefaultTextRemoved != null)
                {
                    OnDefaultTextRemoved(this, e);
                }
            }

            // An empty box means the user removed all text. Whitespace-only text counts as added,
            // because it is not trimmed here.
            if (u_nameTextBox.Text == null || u_nameTextBox.Text.Length == 0)
            {
                if (OnTextRemoved != null)
                {
                    OnTextRemoved(this, e);
                }
            }
            else
            {
                if (OnTextAdded != null)
                {
                    OnTextAdded(this, e);
                }
            }
        }

        private void u_nameTextBox_GotFocus(object sender, EventArgs e)
        {

            // While the initial text is still in place, the whole text is selected, so typing
            // replaces it instead of being added to it.
            if (m_displayDefaultText)
            {
                u_nameTextBox.SelectAll();
            }
        }                
    }
}

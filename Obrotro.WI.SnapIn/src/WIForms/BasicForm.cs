/*
 * Serves as the base dialog for these forms, providing OK and Cancel buttons, an assistive
 * description text at the top and a help extender. The buttons' DialogResult values close a modal
 * dialog, and the form's AcceptButton and CancelButton map Enter and Escape to them. The title,
 * description, OK text and OK enabled state are exposed as properties, and button clicks are
 * routed to the empty virtual OnOK and OnCancel hooks for subclasses.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;

namespace Obrotro.WI.SnapIn.WIForms
{
    [UITests.Support.UITestsIgnoreMember("u_okButton", UITests.Support.IgnoreCategory.ButtonHotKey)]
    [UITests.Support.UITestsIgnoreMember("u_cancelButton", UITests.Support.IgnoreCategory.ButtonHotKey)]
    public partial class BasicForm : Form
    {
        #region WinForms Methods/EventHandlers

        public BasicForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Dialog properties

        [System.ComponentModel.Category("WIForm")]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Description("The title for the form.")]
        [System.ComponentModel.DefaultValue("Title is not initialized")]
        public string FormTitle
        {
            // Returns Text, which includes the description suffix if a screen reader was on when
            // the title was set.
            get
            {
                return Text;
            }
            set
            {
                Text = value;
                if (Accessibility.IsScreenReaderOn)
                {
                    // For example, a title of "Edit" with description "Change URL" gives "Edit -
                    // Change URL". The description is read only at this moment, so a later change
                    // to it is not reflected.
                    Text = value + " - " + FormDescription;
                }
            }
        }

        [System.ComponentModel.Category("WIForm")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("The description for the form. To be displayed at the top of the form")]
        [System.ComponentModel.DefaultValue("Form description is not initialized")]
        [System.ComponentModel.Localizable(true)]
        public string FormDescription
        {
            get
            {
                return u_assistiveText.XmlText;
            }
            set
            {
                u_assistiveText.XmlText = value;
                // Makes the description focusable when it contains a help link; nothing here sets
                // TabStop back to false.
                if (value.Contains("<helplink"))
                    u_assistiveText.TabStop = true;
            }
        }

        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("WIForm")]
        [System.ComponentModel.Description("Text label for the OK button")]
        public string OkButtonText
        {
            get
            {
                return u_okButton.Text;
            }
            set
            {
                u_okButton.Text = value;
            }
        }

        /// <summary>
        /// Lets subclasses enable or disable the OK button; the value is stored only on the button
        /// itself.
        /// </summary>
        protected bool OkEnabled
        {
            get { return u_okButton.Enabled; }
            set { u_okButton.Enabled = value; }
        }

        #endregion

        #region Events

        private void OnOK(object sender, EventArgs e)
        {
            OnOK();
        }

        /// <summary>
        /// Empty by default and runs from the OK button's Click; AGEURLForm saves in OnClosing
        /// instead of here.
        /// </summary>
        protected virtual void OnOK()
        {
        }

        private void OnCancel(object sender, EventArgs e)
        {
            OnCancel();
        }

        /// <summary>
        /// Empty by default and runs from the Cancel button's Click, before the button's
        /// DialogResult closes the dialog.
        /// </summary>
        protected virtual void OnCancel()
        {
        }

        #endregion
    }
}

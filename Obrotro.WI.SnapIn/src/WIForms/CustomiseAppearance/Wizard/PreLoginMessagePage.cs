/*
 * Wizard page that edits the pre-login screen's title, message and button caption. The constructor
 * that takes a wizard and a store loads any stored PreLogin_Screen values into two TitleTextBox
 * controls and a CustomTextEditor, then points the preview at the pre-login screen.
 * UpdateConfiguration writes all three back under that area. Only the message editor is validated.
 * The forward button follows two sources: the message editor's information-text state, and the
 * button caption box gaining or losing text. On Load both title boxes are set to show their
 * default text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Prompts the user for the customizations to the Login Screen.
    /// </summary>
    public class PreLoginMessagePage : CustomTextPage
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox u_titleTextBox;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox u_buttonTextBox;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_messageTextEditor;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview u_miniOverview1;

        #endregion

        #region Constructors

        public PreLoginMessagePage()
        {
            InitializeComponent();
        }

        public PreLoginMessagePage(
            AddCustomTextWizard parent, 
            CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            // Depends on InitializeComponent having created the controls it fills.
            PopulateFromData(customTextStore);
        }

        #endregion

        #region Overridden methods

        internal override void UpdateConfiguration(
            CustomTextStore customTextStore)
        {
            // The message is written when the editor reports a change or holds a non-null message;
            // the stored message is kept only when it is both unchanged and null. The title and
            // the button caption are always written.
            if (u_messageTextEditor.InformationTextChanged ||
                u_messageTextEditor.PlainMessage != null)
            {
                customTextStore.AddOrUpdate(
                    CustomTextStore.CustomisableAreas.PreLogin_Screen,
                    CustomTextStore.CustomisableMessages.PreLogin_Message,
                    u_messageTextEditor.PlainMessage);
            }
            customTextStore.AddOrUpdate(
                CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Title,
                u_titleTextBox.PlainTitle);
            customTextStore.AddOrUpdate(
                CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Button,
                u_buttonTextBox.PlainTitle);
        }

        protected override bool ValidateInput()
        {
            // Validation rests only on the message editor; the title and the button caption are
            // not checked here.
            return u_messageTextEditor.ValidateInput();
        }

        protected override void UpdateControlStates()
        {
            // Turns the button off while the message editor shows information text; otherwise the
            // state set by the text event handlers is left as it is.
            if (u_messageTextEditor.DisplayInformationText)
            {
                // The <Next> button should be disabled,
                // because the editors are still showing their information text
                // instead of user input.
                EnableForwardButton(false);
                this.Focus();
            }
        }

        #endregion

        #region Private Methods

        private void PopulateFromData(CustomTextStore customTextStore)
        {
            String preLoginTitle = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Title);
            String preLoginMessage = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Message);
            String preLoginButton = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Button);

            // Null means the message has no stored customisation, so the control keeps its initial
            // content.
            if (preLoginTitle != null)
            {
                u_titleTextBox.PlainTitle = preLoginTitle;
            }
            if (preLoginMessage != null)
            {
                u_messageTextEditor.PlainMessage = preLoginMessage;
            }
            if (preLoginButton != null)
            {
                u_buttonTextBox.PlainTitle = preLoginButton;
            }

            // Selects the pre-login screen in the preview control.
            u_miniOverview1.Screen = Screen.PreLogin;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised when the message editor's information text is removed.
        /// </summary>
        private void u_InfoTextRemoved(object sender, System.EventArgs e)
        {
            EnableForwardButton(true);
        }
        /// <summary>
        /// This handler, u_OnTextAdded and u_InfoTextRemoved all set the same forward-button state,
        /// so the most recent event decides it. For example, typing a message (enabled) and then
        /// clearing the button caption (disabled) leaves the button off.
        /// </summary>
        private void u_OnTextRemoved(object sender, System.EventArgs e)
        {
            EnableForwardButton(false);
        }
        private void u_OnTextAdded(object sender, System.EventArgs e)
        {
            EnableForwardButton(true);
        }

        /// <summary>
        /// Runs on the page's Load event, after the constructor has filled the controls, and
        /// switches both title boxes to show their default text.
        /// </summary>
        private void u_PageLoad(object sender, System.EventArgs e)
        {
            u_titleTextBox.DisplayDefaultText = true;
            u_buttonTextBox.DisplayDefaultText = true;
        }

        #endregion

        #region Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the button caption box reports text being added or removed; the title box has no
        /// handlers, and the message editor reports removal of its information text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreLoginMessagePage));
            u_titleTextBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            u_buttonTextBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            u_messageTextEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            u_miniOverview1 = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview();
            this.SuspendLayout();
            // 
            // u_titleTextBox
            // 
            resources.ApplyResources(u_titleTextBox, "u_titleTextBox");
            u_titleTextBox.MinimumSize = new System.Drawing.Size(0, 34);
            u_titleTextBox.Name = "u_titleTextBox";
            // 
            // u_buttonTextBox
            // 
            resources.ApplyResources(u_buttonTextBox, "u_buttonTextBox");
            u_buttonTextBox.MinimumSize = new System.Drawing.Size(0, 34);
            u_buttonTextBox.Name = "u_buttonTextBox";
            u_buttonTextBox.OnTextRemoved += new System.EventHandler(u_OnTextRemoved);
            u_buttonTextBox.OnTextAdded += new System.EventHandler(u_OnTextAdded);
            // 
            // u_messageTextEditor
            // 
            resources.ApplyResources(u_messageTextEditor, "u_messageTextEditor");
            u_messageTextEditor.BackColor = System.Drawing.SystemColors.Control;
            u_messageTextEditor.DisplayAssistiveText = true;
            u_messageTextEditor.Name = "u_messageTextEditor";
            u_messageTextEditor.OnInfoTextRemoved += new System.EventHandler(u_InfoTextRemoved);
            // 
            // u_miniOverview1
            // 
            resources.ApplyResources(u_miniOverview1, "u_miniOverview1");
            u_miniOverview1.BackColor = System.Drawing.SystemColors.Control;
            u_miniOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            u_miniOverview1.HighlightFooter = false;
            u_miniOverview1.HighlightHeader = false;
            u_miniOverview1.Name = "u_miniOverview1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(u_miniOverview1);
            this.Controls.Add(u_titleTextBox);
            this.Controls.Add(u_messageTextEditor);
            this.Controls.Add(u_buttonTextBox);
            this.Name = "PreLoginMessagePage";
            this.Load += new System.EventHandler(u_PageLoad);
            this.ResumeLayout(false);
        }      

        #endregion

    }
}

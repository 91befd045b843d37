/*
 * Wizard page that edits the title, welcome text and system text of the login screen. The
 * constructor that takes a wizard and a CustomTextStore fills the three controls from any stored
 * Login_Screen values and points the preview at the login screen. UpdateConfiguration later writes
 * all three values back under that area. ValidateInput needs every control to accept its input.
 * UpdateControlStates turns the forward button off while the editors show information text, and
 * the shared u_InfoTextRemoved handler turns it back on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Prompts the user for the custom text of the Login Screen.
    /// </summary>
    public class LoginTextPage : CustomTextPage
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_welcomeTextEditor;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_systemTextEditor;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview u_miniOverview1;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox u_titleTextBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls only: no parent wizard is set and no stored text is loaded.
        /// </summary>
        public LoginTextPage()
        {
            InitializeComponent();
        }

        public LoginTextPage(
            AddCustomTextWizard parent, 
            CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes into the controls that
            // InitializeComponent creates.
            PopulateFromData(customTextStore);
        }

        #endregion

        #region Overridden methods

        internal override void UpdateConfiguration(
            CustomTextStore customTextStore)
        {
            // All three values are written unconditionally, so each control's current content
            // replaces the stored value for its message, even if the user never touched it.
            customTextStore.AddOrUpdate(
                CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_Title,
                u_titleTextBox.PlainTitle);
            customTextStore.AddOrUpdate(
                CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_Welcome,
                u_welcomeTextEditor.PlainMessage);
            customTextStore.AddOrUpdate(
                CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_System,
                u_systemTextEditor.PlainMessage);
        }

        protected override bool ValidateInput()
        {
            // Checks run in the order title, welcome, system, and stop at the first failure, so
            // later controls are not validated once an earlier one fails.
            return u_titleTextBox.ValidateInput() &&
                    u_welcomeTextEditor.ValidateInput() &&
                    u_systemTextEditor.ValidateInput();
        }

        protected override void UpdateControlStates()
        {
            // The button is turned off only when both editors still show information text; if
            // either holds user text, this method leaves the button state unchanged.
            if (u_welcomeTextEditor.DisplayInformationText &&
                u_systemTextEditor.DisplayInformationText)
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
            String loginTitle = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_Title);
            String loginWelcome = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_Welcome);
            String loginSystem = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_System);

            // A null result means the message has no customisation, so the control keeps its
            // initial content instead of being set to null.
            if (loginTitle != null)
            {
                u_titleTextBox.PlainTitle = loginTitle;
            }
            if (loginWelcome != null)
            {
                u_welcomeTextEditor.PlainMessage = loginWelcome;
            }
            if (loginSystem != null)
            {
                u_systemTextEditor.PlainMessage = loginSystem;
            }

            // Selects the login screen in the preview control.
            u_miniOverview1.Screen = Screen.Login;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Wired to both editors' OnInfoTextRemoved and to the title box's OnDefaultTextRemoved, so
        /// clearing placeholder text from any one of the three enables the forward button.
        /// </summary>
        private void u_InfoTextRemoved(object sender, System.EventArgs e)
        {
            EnableForwardButton(true);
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
        /// Creates the four controls, applies localized resources, and connects all three text
        /// controls to the one u_InfoTextRemoved handler; only the welcome editor has
        /// DisplayAssistiveText turned off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginTextPage));
            u_welcomeTextEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            u_systemTextEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            u_miniOverview1 = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview();
            u_titleTextBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            this.SuspendLayout();
            // 
            // u_welcomeTextEditor
            // 
            resources.ApplyResources(u_welcomeTextEditor, "u_welcomeTextEditor");
            u_welcomeTextEditor.BackColor = System.Drawing.SystemColors.Control;
            u_welcomeTextEditor.DisplayAssistiveText = false;
            u_welcomeTextEditor.ForeColor = System.Drawing.Color.Black;
            u_welcomeTextEditor.Name = "u_welcomeTextEditor";
            u_welcomeTextEditor.OnInfoTextRemoved += new System.EventHandler(u_InfoTextRemoved);
            // 
            // u_systemTextEditor
            // 
            resources.ApplyResources(u_systemTextEditor, "u_systemTextEditor");
            u_systemTextEditor.BackColor = System.Drawing.SystemColors.Control;
            u_systemTextEditor.DisplayAssistiveText = true;
            u_systemTextEditor.ForeColor = System.Drawing.Color.Black;
            u_systemTextEditor.Name = "u_systemTextEditor";
            u_systemTextEditor.OnInfoTextRemoved += new System.EventHandler(u_InfoTextRemoved);
            // 
            // u_miniOverview1
            // 
            resources.ApplyResources(u_miniOverview1, "u_miniOverview1");
            u_miniOverview1.BackColor = System.Drawing.SystemColors.Control;
            u_miniOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            u_miniOverview1.ForeColor = System.Drawing.Color.Black;
            u_miniOverview1.HighlightFooter = false;
            u_miniOverview1.HighlightHeader = false;
            u_miniOverview1.Name = "u_miniOverview1";
            // 
            // u_titleTextBox
            // 
            resources.ApplyResources(u_titleTextBox, "u_titleTextBox");
            u_titleTextBox.ForeColor = System.Drawing.Color.Black;
            u_titleTextBox.MinimumSize = new System.Drawing.Size(0, 38);
            u_titleTextBox.Name = "u_titleTextBox";
            u_titleTextBox.OnDefaultTextRemoved += new System.EventHandler(u_InfoTextRemoved);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(u_titleTextBox);
            this.Controls.Add(u_miniOverview1);
            this.Controls.Add(u_welcomeTextEditor);
            this.Controls.Add(u_systemTextEditor);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "LoginTextPage";
            this.ResumeLayout(false);
        }        

        #endregion
    }
}

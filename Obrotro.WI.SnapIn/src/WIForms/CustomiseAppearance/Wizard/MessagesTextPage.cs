/*
 * Wizard page that edits the welcome text and the title of the messages screen. The constructor
 * that takes a wizard and a store loads any stored Messages values into one CustomTextEditor and
 * one TitleTextBox, then points the preview at the messages screen. UpdateConfiguration writes
 * both values back under the Messages area. The welcome editor alone drives the forward button:
 * UpdateControlStates turns it off while the editor shows information text, and the editor's
 * OnInfoTextRemoved event turns it back on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Prompts the user for the custom text of the Messages screen.
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_nameTextBox", UITests.Support.IgnoreCategory.AccessibleName)]
    public class MessagesTextPage : CustomTextPage
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_welcomeTextEditor;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox u_titleTextBox;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview u_miniOverview1;

        #endregion

        #region Constructors

        public MessagesTextPage() 
        {
            InitializeComponent();
        }

        public MessagesTextPage(
            AddCustomTextWizard parent, 
            CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the editor, title box and preview already exist.
            PopulateFromData(customTextStore);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// The welcome text is written only when the editor reports InformationTextChanged and
        /// holds a non-null message; otherwise any stored welcome text is kept. The title is always
        /// written.
        /// </summary>
        internal override void UpdateConfiguration(
            CustomTextStore customTextStore)
        {
            // First update the Welcome Text.
            // There is no option to enter a null message, the control requires
            // that we enter at least a space.
            if (u_welcomeTextEditor.InformationTextChanged &&
                u_welcomeTextEditor.PlainMessage != null)
            {
                customTextStore.AddOrUpdate(
                    CustomTextStore.CustomisableAreas.Messages,
                    CustomTextStore.CustomisableMessages.Messages_Welcome,
                    u_welcomeTextEditor.PlainMessage);
            }

            // Next update the Title.
            customTextStore.AddOrUpdate(
                CustomTextStore.CustomisableAreas.Messages,
                CustomTextStore.CustomisableMessages.Messages_Title,
                u_titleTextBox.PlainTitle);
        }

        protected override bool ValidateInput()
        {
            // The welcome editor is checked first, and the title box is not validated if the
            // editor fails.
            return u_welcomeTextEditor.ValidateInput() &&
                    u_titleTextBox.ValidateInput();
        }

        protected override void UpdateControlStates()
        {
            // With a single editor, the button is turned off whenever that editor shows
            // information text; otherwise the state set by the OnInfoTextRemoved handler stands.
            if (u_welcomeTextEditor.DisplayInformationText)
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
            String welcomeText = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Messages,
                CustomTextStore.CustomisableMessages.Messages_Welcome);
            String titleText = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Messages,
                CustomTextStore.CustomisableMessages.Messages_Title);
            // A null value means not customised, so the control keeps its initial content.
            if (welcomeText != null)
            {
                u_welcomeTextEditor.PlainMessage = welcomeText;
            }
            if (titleText != null)
            {
                u_titleTextBox.PlainTitle = titleText;
            }

            u_miniOverview1.Screen = Screen.Messages;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Only the welcome editor's OnInfoTextRemoved is wired to this handler, so editing the
        /// title alone never enables the forward button.
        /// </summary>
        private void u_InfoTextRemoved(object sender, System.EventArgs e)
        {
            EnableForwardButton(true);
        }

        /// <summary>
        /// Wired to the page's Load event, so it runs when the page is first loaded, after the
        /// constructor has already filled the controls.
        /// </summary>
        private void u_PageLoad(object sender, System.EventArgs e)
        {
            u_titleTextBox.DisplayDefaultText = true;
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
		/// The title box has no event handler attached, unlike the welcome editor; the page's Load
		/// event is hooked here to u_PageLoad.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagesTextPage));
            u_welcomeTextEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            u_titleTextBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            u_miniOverview1 = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview();
            this.SuspendLayout();
            // 
            // u_welcomeTextEditor
            // 
            resources.ApplyResources(u_welcomeTextEditor, "u_welcomeTextEditor");
            u_welcomeTextEditor.BackColor = System.Drawing.SystemColors.Control;
            u_welcomeTextEditor.DisplayAssistiveText = true;
            u_welcomeTextEditor.ForeColor = System.Drawing.Color.Black;
            u_welcomeTextEditor.Name = "u_welcomeTextEditor";
            u_welcomeTextEditor.OnInfoTextRemoved += new System.EventHandler(u_InfoTextRemoved);
            // 
            // u_titleTextBox
            // 
            resources.ApplyResources(u_titleTextBox, "u_titleTextBox");
            u_titleTextBox.MinimumSize = new System.Drawing.Size(0, 38);
            u_titleTextBox.Name = "u_titleTextBox";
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(u_miniOverview1);
            this.Controls.Add(u_titleTextBox);
            this.Controls.Add(u_welcomeTextEditor);
            this.Name = "MessagesTextPage";
            this.Load += new System.EventHandler(this.u_PageLoad);
            this.ResumeLayout(false);
        }        

        #endregion
    }
}

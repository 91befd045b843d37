/*
 * First page of the custom text wizard, where five check boxes choose which areas are to be
 * customised: pre-login, login, access point, messages and footer. When the parent is an
 * EditCustomTextWizard, the boxes start from the areas already customised in the CustomTextStore.
 * ValidateInput blocks progress while no box is checked. Once at least one box is checked, it
 * copies each box into the matching Display...Page flag on the AddCustomTextWizard, which decides
 * which later pages appear. UpdateConfiguration removes every unchecked area from the store, and
 * each check change reruns UpdateControlStates to update the Next button and the info message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Prompts the user to select the appearance areas
    /// that need to be customised.
    /// </summary>
    public class TextSelectionPage : CustomTextPage
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox u_loginOption;
        private System.Windows.Forms.CheckBox u_accessPointOption;
        private System.Windows.Forms.CheckBox u_messagesOption;
        private System.Windows.Forms.CheckBox u_footerOption;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_infoMessage;
        private System.Windows.Forms.CheckBox u_preLoginOption;
        /// <summary>
        /// Container for the five check boxes; the info message sits directly on the page.
        /// </summary>
        private Panel u_bodyPanel;

        #endregion

        #region Constructors

        public TextSelectionPage()
        {
            InitializeComponent();
        }

        public TextSelectionPage(
            AddCustomTextWizard parent,
            CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the CheckedChanged handlers are already attached
            // when the boxes are set.
            PopulateFromData(customTextStore);
        }

        #endregion

        #region Overridden methods

        protected override bool ValidateInput()
        {
			// Starts as true and becomes false only when all five boxes are unchecked.
			bool valid = true;
            // We have to make sure all the pages accessed from this
            // are accessible. In this case, unless an option has been
            // selected, we can go no further than this.
            if (!u_preLoginOption.Checked &&
				!u_loginOption.Checked && 
                !u_accessPointOption.Checked &&
                !u_messagesOption.Checked &&
                !u_footerOption.Checked)
            {
                valid = false;
            }
            else
            {
                // Set the wizard's (hidden) internal flags so 
                // that it's aware of what customisation areas it should
                // traverse through.
                AddCustomTextWizard parent = (AddCustomTextWizard)ParentWizard;
                parent.DisplayPreLoginMessagePage = u_preLoginOption.Checked;
                parent.DisplayLoginTextPage = u_loginOption.Checked;
                parent.DisplayAccessPointTextPage = u_accessPointOption.Checked;
                parent.DisplayMessagesTextPage = u_messagesOption.Checked;
                parent.DisplayFooterPage = u_footerOption.Checked;
            }

			return valid;
        }

        /// <summary>
        /// Each unchecked area is removed from the store as a whole, dropping all of its messages;
        /// checked areas are left for their own pages to update. For example, unchecking Footer
        /// while editing discards any stored footer text.
        /// </summary>
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // Update the configuration here if the "Customise" checkbox had
            // been unchecked.
            if (!u_accessPointOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.AccessPoint);
            }
            if (!u_loginOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.Login_Screen);
            }
            if (!u_messagesOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.Messages);
            }
            if (!u_footerOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.Footer);
            }
            if (!u_preLoginOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.PreLogin_Screen);
            }
        }

        #endregion

        #region Private Methods

        private void PopulateFromData(CustomTextStore customTextStore)
        {
            // Boxes are pre-checked only under the edit wizard; in any other wizard they keep the
            // Checked state set by InitializeComponent.
            if (ParentWizard is EditCustomTextWizard)
            {
                // Setting Checked to a new value raises CheckedChanged, which reruns
                // UpdateControlStates after each box changes.
                u_preLoginOption.Checked = customTextStore.IsCustomisedArea(
                    CustomTextStore.CustomisableAreas.PreLogin_Screen);
                u_loginOption.Checked = customTextStore.IsCustomisedArea(
                    CustomTextStore.CustomisableAreas.Login_Screen);
                u_accessPointOption.Checked = customTextStore.IsCustomisedArea(
                    CustomTextStore.CustomisableAreas.AccessPoint);
                u_messagesOption.Checked = customTextStore.IsCustomisedArea(
                    CustomTextStore.CustomisableAreas.Messages);
                u_footerOption.Checked = customTextStore.IsCustomisedArea(
                    CustomTextStore.CustomisableAreas.Footer);
            }
        }

        protected override void UpdateControlStates()
        {
            // Update the "Next" button depending on whether or not this option
            // was checked.
            bool customisation = (u_preLoginOption.Checked || u_loginOption.Checked || u_accessPointOption.Checked ||
                u_messagesOption.Checked || u_footerOption.Checked);

            ParentWizard.EnableButton(EditorButton.Next, customisation);

            // Shown whenever any of the login, access point, messages or footer boxes is
            // unchecked; the pre-login box plays no part. With those four checked, the message is
            // hidden whatever the pre-login box shows.
            u_infoMessage.Visible =
                !u_loginOption.Checked || !u_accessPointOption.Checked
                || !u_messagesOption.Checked || !u_footerOption.Checked;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Shared by all five check boxes, so any change refreshes the Next button and the info
        /// message.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();       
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
        /// Creates the five check boxes and the info message, places the boxes inside u_bodyPanel,
        /// and attaches each box's CheckedChanged to the one shared handler; layout of the panel
        /// and the page is suspended until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextSelectionPage));
            u_loginOption = new System.Windows.Forms.CheckBox();
            u_accessPointOption = new System.Windows.Forms.CheckBox();
            u_messagesOption = new System.Windows.Forms.CheckBox();
            u_footerOption = new System.Windows.Forms.CheckBox();
            u_infoMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            u_preLoginOption = new System.Windows.Forms.CheckBox();
            u_bodyPanel = new Panel();
            u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_loginOption
            // 
            u_loginOption.AccessibleDescription = null;
            u_loginOption.AccessibleName = null;
            resources.ApplyResources(u_loginOption, "u_loginOption");
            u_loginOption.BackgroundImage = null;
            u_loginOption.Font = null;
            u_loginOption.Name = "u_loginOption";
            u_loginOption.UseVisualStyleBackColor = true;
            u_loginOption.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
            // 
            // u_accessPointOption
            // 
            u_accessPointOption.AccessibleDescription = null;
            u_accessPointOption.AccessibleName = null;
            resources.ApplyResources(u_accessPointOption, "u_accessPointOption");
            u_accessPointOption.BackgroundImage = null;
            u_accessPointOption.Font = null;
            u_accessPointOption.Name = "u_accessPointOption";
            u_accessPointOption.UseVisualStyleBackColor = true;
            u_accessPointOption.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
            // 
            // u_messagesOption
            // 
            u_messagesOption.AccessibleDescription = null;
            u_messagesOption.AccessibleName = null;
            resources.ApplyResources(u_messagesOption, "u_messagesOption");
            u_messagesOption.BackgroundImage = null;
            u_messagesOption.Font = null;
            u_messagesOption.Name = "u_messagesOption";
            u_messagesOption.UseVisualStyleBackColor = true;
            u_messagesOption.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
            // 
            // u_footerOption
            // 
            u_footerOption.AccessibleDescription = null;
            u_footerOption.AccessibleName = null;
            resources.ApplyResources(u_footerOption, "u_footerOption");
            u_footerOption.BackgroundImage = null;
            u_footerOption.Font = null;
            u_footerOption.Name = "u_footerOption";
            u_footerOption.UseVisualStyleBackColor = true;
            u_footerOption.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
            // 
            // u_infoMessage
            // 
            u_infoMessage.AccessibleDescription = null;
            u_infoMessage.AccessibleName = null;
            resources.ApplyResources(u_infoMessage, "u_infoMessage");
            u_infoMessage.BackgroundImage = null;
            u_infoMessage.Font = null;
            u_infoMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            u_infoMessage.MaximumSize = new System.Drawing.Size(388, 0);
            u_infoMessage.Name = "u_infoMessage";
            // 
            // u_preLoginOption
            // 
            u_preLoginOption.AccessibleDescription = null;
            u_preLoginOption.AccessibleName = null;
            resources.ApplyResources(u_preLoginOption, "u_preLoginOption");
            u_preLoginOption.BackgroundImage = null;
            u_preLoginOption.Font = null;
            u_preLoginOption.Name = "u_preLoginOption";
            u_preLoginOption.UseVisualStyleBackColor = true;
            u_preLoginOption.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
            // 
            // u_bodyPanel
            // 
            u_bodyPanel.AccessibleDescription = null;
            u_bodyPanel.AccessibleName = null;
            resources.ApplyResources(u_bodyPanel, "u_bodyPanel");
            u_bodyPanel.BackgroundImage = null;
            u_bodyPanel.Controls.Add(u_preLoginOption);
            u_bodyPanel.Controls.Add(u_loginOption);
            u_bodyPanel.Controls.Add(u_accessPointOption);
            u_bodyPanel.Controls.Add(u_footerOption);
            u_bodyPanel.Controls.Add(u_messagesOption);
            u_bodyPanel.Font = null;
            u_bodyPanel.Name = "u_bodyPanel";
            // 
            // $this
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(u_bodyPanel);
            this.Controls.Add(u_infoMessage);
            this.Font = null;
            this.Name = "TextSelectionPage";
            ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            u_bodyPanel.ResumeLayout(false);
            u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }       

        #endregion
    }
}

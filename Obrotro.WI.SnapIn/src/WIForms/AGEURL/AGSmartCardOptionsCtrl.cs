using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.AGEURL;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    /// <summary>
    /// User control for choosing how smart card users are authenticated.
    /// </summary>
    public class AGSmartCardOptionsCtrl : UserControl
    {
        private IContainer components;
        private TLabel u_instructionLabel;
        private RadioButton u_promptForPIN;
        private RadioButton u_enablePassthrough;
        private AssistiveText u_enabledUsersHelpMessage;
        private SecurityMessage u_securityMessage;

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public AGSmartCardOptionsCtrl() 
        {
            InitializeComponent();
            MaintainAccessibility();
            // Puts both radio buttons in one group, so checking one clears the other and the pair
            // always holds exactly one choice.
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_promptForPIN, u_enablePassthrough });
        }

        /// <summary>
        /// Maintain Accessibility after translation by VS
        /// </summary>
        private void MaintainAccessibility()
        {
            // The security message takes keyboard focus only while a screen reader is running.
            // Otherwise tabbing skips it, matching the designer default of TabStop false.
            u_securityMessage.TabStop = Accessibility.IsScreenReaderOn;
        }

        /// <summary>
        /// Gets the Authentication method setting based on the user controls data
        /// </summary>
        public AGAuthenticationMethod AuthenticationMethod
        {
            get
            {
                // Any state other than pass-through checked maps to certificate mapping. So a
                // control with neither button checked still reports SmartCard.
                if (u_enablePassthrough.Checked)
                    return AGAuthenticationMethod.SmartCardKerberos;
                else
                    return AGAuthenticationMethod.SmartCard;    
            }
        }

        /// <summary>
        /// Populate user control based on existing authpoint configuration
        /// </summary>
        /// <param name="authPoint">Enhanced URL Authpoint currently selected</param>
        public void PopulateFromData(AuthPointAG authPoint)
        {
            // Only the pass-through method checks pass-through. Every other stored method,
            // including ones this dialog cannot produce, shows as the PIN prompt.
            u_enablePassthrough.Checked = (authPoint.AuthenticationMethod == AGAuthenticationMethod.SmartCardKerberos);
            // Set explicitly rather than left to the button group, so the pair is consistent even
            // if grouping has not run yet.
            u_promptForPIN.Checked = !u_enablePassthrough.Checked;
        }

        /// <summary>
        /// Update the enhanced URL authpoint with the authentication method setting based on the selection made by the user
        /// </summary>
        /// <param name="authPoint">Enhanced URL authpoint currently selected</param>
        public void UpdateConfiguration(AuthPointAG authPoint)
        {
            // Writes directly to the auth point. The form calls this only when no pass-through
            // transition is involved.
            authPoint.AuthenticationMethod = this.AuthenticationMethod;
        }

        /// <summary>
        /// Gets the help message shown for enabled users.
        /// </summary>
        public AssistiveText EnabledUsersHelpMessage
        {
            get { return u_enabledUsersHelpMessage; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGSmartCardOptionsCtrl));
            this.u_promptForPIN = new System.Windows.Forms.RadioButton();
            this.u_enablePassthrough = new System.Windows.Forms.RadioButton();
            this.u_enabledUsersHelpMessage = new AssistiveText();
            this.u_securityMessage = new Obrotro.WI.SnapIn.Forms.Controls.SecurityMessage();
            this.u_instructionLabel = new Forms.Controls.TLabel();
            this.SuspendLayout();
            resources.ApplyResources(this.u_promptForPIN, "u_promptForPIN");
            this.u_promptForPIN.Checked = true;
            this.u_promptForPIN.Name = "u_promptForPIN";
            this.u_promptForPIN.TabStop = true;
            this.u_promptForPIN.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.u_enablePassthrough, "u_enablePassthrough");
            this.u_enablePassthrough.Name = "u_enablePassthrough";
            this.u_enablePassthrough.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.u_enabledUsersHelpMessage, "u_enabledUsersHelpMessage");
            this.u_enabledUsersHelpMessage.Name = "u_enabledUsersHelpMessage";
            resources.ApplyResources(this.u_securityMessage, "u_securityMessage");
            this.u_securityMessage.Name = "u_securityMessage";
            this.u_securityMessage.TabStop = false;
            this.u_instructionLabel.AccessibleName = null;
            this.u_instructionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_instructionLabel, "u_instructionLabel");
            this.u_instructionLabel.Multiline = true;
            this.u_instructionLabel.Name = "u_instructionLabel";
            this.u_instructionLabel.TruncatedToolTipText = null;
            this.u_instructionLabel.UntruncatedToolTipText = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_enabledUsersHelpMessage);
            this.Controls.Add(this.u_securityMessage);
            this.Controls.Add(this.u_enablePassthrough);
            this.Controls.Add(this.u_promptForPIN);
            this.Controls.Add(this.u_instructionLabel);
            this.Name = "AGSmartCardOptionsCtrl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

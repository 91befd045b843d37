/*
 * User control that shows and edits two SecurID options on an ExplicitAuth: sending fully
 * qualified user names, and password integration. PopulateFromData copies the stored flags into
 * the check boxes, and UpdateConfiguration writes them back. UpdateConfiguration also switches on
 * the site's explicit username/password authentication when SafeWord or effective password
 * integration is on. Each check box change re-runs UpdateControlStates and passes the change on
 * through DataChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    /// <summary>
    /// UserControl for ASP SecurID settings
    /// Translation Note: Must not have incomplete localization, can cause stack overflow
    /// </summary>
    public class ASPSecurIDCtrl : UserControl
    {
        private System.Windows.Forms.CheckBox u_PasswordIntegration;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_RequiresRSAMessage;
        private System.Windows.Forms.CheckBox u_SendDomain;

        public ASPSecurIDCtrl()
        {
            InitializeComponent();
        }

        internal void PopulateFromData( ExplicitAuth explicitAuth )
        {
            TwoFactorAuthOption.FromExplicitAuth(explicitAuth);

            // Setting Checked in code raises CheckedChanged whenever the value changes, so loading
            // can already raise DataChanged.
            u_SendDomain.Checked =
                ((TwoFactorAuthMethod)explicitAuth.SecurID).UseFullyQualifiedUserNames;
            u_PasswordIntegration.Checked =
                ((TwoFactorAuthMethod)explicitAuth.SecurID).PasswordIntegration;

            UpdateControlStates();
        }

        internal void UpdateConfiguration( AuthenticationConfiguration siteConfig, ExplicitAuth explicitAuth)
        {
            ((TwoFactorAuthMethod)explicitAuth.SecurID).UseFullyQualifiedUserNames =
                u_SendDomain.Checked;
            ((TwoFactorAuthMethod)explicitAuth.SecurID).PasswordIntegration =
                u_PasswordIntegration.Checked;

            //if SafeWord or Windows Password Integration are enabled, UserName/Domain/Password authentication forms must be enabled as well
            if (((TwoFactorAuthMethod)explicitAuth.SafeWord).Enabled || IsUsingWindowsPasswordIntegration)
            {
                // This is only ever set to true here; when both conditions are false, the existing
                // ExplicitUDP setting is left unchanged.
                siteConfig.ExplicitUDP.Enabled = true;
            }
        }

        internal bool IsUsingWindowsPasswordIntegration
        {
            get
            {
                // A checked but disabled box counts as not using integration.
                return u_PasswordIntegration.Checked && u_PasswordIntegration.Enabled;
            }
        }

        #region Code quality exemption - 33% code complexity is due to auto-generated code
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ASPSecurIDCtrl));
            this.u_PasswordIntegration = new System.Windows.Forms.CheckBox();
            this.u_SendDomain = new System.Windows.Forms.CheckBox();
            this.u_RequiresRSAMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.SuspendLayout();
            // 
            // u_PasswordIntegration
            // 
            resources.ApplyResources(this.u_PasswordIntegration, "u_PasswordIntegration");
            this.u_PasswordIntegration.Name = "u_PasswordIntegration";
            this.u_PasswordIntegration.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_SendDomain
            // 
            resources.ApplyResources(this.u_SendDomain, "u_SendDomain");
            this.u_SendDomain.Name = "u_SendDomain";
            this.u_SendDomain.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_RequiresRSAMessage
            // 
            resources.ApplyResources(this.u_RequiresRSAMessage, "u_RequiresRSAMessage");
            this.u_RequiresRSAMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_RequiresRSAMessage.Name = "u_RequiresRSAMessage";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_RequiresRSAMessage);
            this.Controls.Add(this.u_PasswordIntegration);
            this.Controls.Add(this.u_SendDomain);
            this.Name = "ASPSecurIDCtrl";
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region private member functions

        private void UpdateControlStates()
        {
            // The check boxes follow this control's own Enabled value, but this runs only on load
            // and on a check box change, not when Enabled itself changes.
            bool b = Enabled;
            u_PasswordIntegration.Enabled = b;
            u_SendDomain.Enabled = b;

            // The RSA notice is hidden whenever the control is disabled, even if the box is
            // checked.
            bool show = b && u_PasswordIntegration.Checked;
            u_RequiresRSAMessage.Visible = show;
        }

        [Description("Fires an event when a UI control value has changed by the user"),
        Category("Action"),
        Localizable(true)]
        public event EventHandler DataChanged;

        private void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();

            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }

        #endregion

    }
}

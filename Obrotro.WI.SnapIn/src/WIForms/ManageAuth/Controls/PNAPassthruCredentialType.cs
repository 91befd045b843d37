/*
 * User control with one check box that maps the PNA single sign-on credential type between the
 * stored logon configuration and the UI. PopulateFromData reads the type from the transaction's
 * LogonConfig, and UpdateConfiguration writes it back. No change event is wired, so nothing else
 * runs between those two calls.
 */
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    /// <summary>
    /// UserControl for configuring the credential type used by PNA Passthru SSON
    /// </summary>
    public class PNAPassthruCredentialType : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_credentialTypeBar;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_credentialDesc;
        /// <summary>
        /// The only input, and its checked state holds the whole stored choice: NT or DEFAULT.
        /// </summary>
        private System.Windows.Forms.CheckBox u_useNT;

        /// <summary>
        /// Only NT checks the box; any other stored type shows it unchecked.
        /// </summary>
        internal void PopulateFromData(IPNATransaction transaction)
        {
            // Loading and saving each fetch LogonConfig fresh from the transaction they are given,
            // so a round trip needs the same transaction for both calls.
            Logon logon = transaction.ClientConfiguration.LogonConfig;

            u_useNT.Checked  = logon.SingleSignOn.CredentialType == SSOnCredentialType.NT;
        }

        /// <summary>
        /// An unchecked box always writes DEFAULT, so a stored type other than NT or DEFAULT
        /// becomes DEFAULT after a load and save.
        /// </summary>
        internal void UpdateConfiguration(IPNATransaction transaction)
        {
            Logon logon = transaction.ClientConfiguration.LogonConfig;

            logon.SingleSignOn.CredentialType = 
                u_useNT.Checked ? SSOnCredentialType.NT : SSOnCredentialType.DEFAULT;
        }

        /// <summary>
        /// InitializeComponent creates u_useNT, which both PopulateFromData and UpdateConfiguration
        /// read or set.
        /// </summary>
        public PNAPassthruCredentialType()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Translation Note: Must not have incomplete localization, can cause stack overflow
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(PNAPassthruCredentialType));
            this.u_credentialDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_useNT = new System.Windows.Forms.CheckBox();
            this.u_credentialTypeBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_credentialDesc
            // 
            this.u_credentialDesc.AccessibleName = null;
            resources.ApplyResources(this.u_credentialDesc, "u_credentialDesc");
            this.u_credentialDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_credentialDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_credentialDesc.Multiline = true;
            this.u_credentialDesc.Name = "u_credentialDesc";
            this.u_credentialDesc.TruncatedToolTipText = null;
            this.u_credentialDesc.UntruncatedToolTipText = null;
            // 
            // u_useNT
            // 
            resources.ApplyResources(this.u_useNT, "u_useNT");
            this.u_useNT.Name = "u_useNT";
            this.u_useNT.UseVisualStyleBackColor = true;
            // 
            // u_credentialTypeBar
            // 
            resources.ApplyResources(this.u_credentialTypeBar, "u_credentialTypeBar");
            this.u_credentialTypeBar.Name = "u_credentialTypeBar";
            this.u_credentialTypeBar.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_credentialTypeBar);
            this.Controls.Add(this.u_credentialDesc);
            this.Controls.Add(this.u_useNT);
            this.Name = "PNAPassthruCredentialType";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

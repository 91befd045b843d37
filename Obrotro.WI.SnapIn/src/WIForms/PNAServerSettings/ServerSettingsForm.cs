/*
 * A dialog that edits a site's client server-communication settings. It has two buttons that open
 * failover and redirection sub-dialogs, each created on the first click and reused after that. The
 * constructor stores the configuration objects and fills the embedded SvrCommunicationsCtrl.
 * Values are written back only when the dialog closes with OK: the control's values first, then
 * those of any sub-dialog that was opened.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using UITests.Support;

    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.SnapIn.Util;

    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class ServerSettingsForm : BasicForm
    {
        private PNAConfiguration m_SiteConfig = null;
        private PNAClientConfiguration m_ClientConfig = null;

        /// <summary>
        /// Null until the matching button is first clicked. When a sub-dialog was never opened,
        /// UpdateConfiguration leaves its part of the configuration alone.
        /// </summary>
        private FailoverForm m_FailoverForm = null;
        private RedirectionForm m_RedirectionForm = null;

        private System.Windows.Forms.GroupBox u_FailoverGroup;
        private System.Windows.Forms.Button u_FailoverButton;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_FailoverDesc;
        private System.Windows.Forms.GroupBox u_RedirectGroup;
        private System.Windows.Forms.Button u_RedirectButton;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_RedirectDesc;
        private SvrCommunicationsCtrl u_SvrCommunicationsCtrl;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates the controls without loading any configuration.
        /// </summary>
        public ServerSettingsForm()
        {
            InitializeComponent();
        }

        public ServerSettingsForm(string siteName,
            PNAConfiguration siteConfig, PNAClientConfiguration clientConfig)
        {
            InitializeComponent();
            // The localized base title is combined with the site name.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_SiteConfig = siteConfig;
            m_ClientConfig = clientConfig;
            // Runs after InitializeComponent because it needs u_SvrCommunicationsCtrl to exist.
            PopulateFromData();
        }

        private void PopulateFromData()
        {
            u_SvrCommunicationsCtrl.PopulateFromData(m_ClientConfig);
        }

        private void UpdateConfiguration()
        {
            u_SvrCommunicationsCtrl.UpdateConfiguration(m_ClientConfig);

            if (m_FailoverForm != null)
            {
                // The failover form receives only the FailoverConfig sub-object, while the
                // redirection form receives the whole client configuration.
                m_FailoverForm.UpdateConfiguration(m_ClientConfig.FailoverConfig);
            }

            if (m_RedirectionForm != null)
            {
                m_RedirectionForm.UpdateConfiguration(m_ClientConfig);
            }
        }

        private bool ValidateInput()
        {
            // Always succeeds, so closing with OK always writes the configuration back.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsForm));
            this.u_FailoverGroup = new System.Windows.Forms.GroupBox();
            this.u_FailoverButton = new System.Windows.Forms.Button();
            this.u_FailoverDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_RedirectGroup = new System.Windows.Forms.GroupBox();
            this.u_RedirectButton = new System.Windows.Forms.Button();
            this.u_RedirectDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_SvrCommunicationsCtrl = new Obrotro.WI.SnapIn.WIForms.PNAServerSettings.SvrCommunicationsCtrl();
            this.u_FailoverGroup.SuspendLayout();
            this.u_RedirectGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_FailoverGroup
            // 
            this.u_FailoverGroup.Controls.Add(this.u_FailoverButton);
            this.u_FailoverGroup.Controls.Add(this.u_FailoverDesc);
            resources.ApplyResources(this.u_FailoverGroup, "u_FailoverGroup");
            this.u_FailoverGroup.Name = "u_FailoverGroup";
            this.u_FailoverGroup.TabStop = false;
            // 
            // u_FailoverButton
            // 
            resources.ApplyResources(this.u_FailoverButton, "u_FailoverButton");
            this.u_FailoverButton.Name = "u_FailoverButton";
            this.u_FailoverButton.Click += new System.EventHandler(this.u_FailoverButton_Click);
            // 
            // u_FailoverDesc
            // 
            this.u_FailoverDesc.AccessibleName = null;
            this.u_FailoverDesc.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_FailoverDesc, "u_FailoverDesc");
            this.u_FailoverDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_FailoverDesc.Multiline = true;
            this.u_FailoverDesc.Name = "u_FailoverDesc";
            this.u_FailoverDesc.TruncatedToolTipText = null;
            this.u_FailoverDesc.UntruncatedToolTipText = null;
            // 
            // u_RedirectGroup
            // 
            this.u_RedirectGroup.Controls.Add(this.u_RedirectButton);
            this.u_RedirectGroup.Controls.Add(this.u_RedirectDesc);
            resources.ApplyResources(this.u_RedirectGroup, "u_RedirectGroup");
            this.u_RedirectGroup.Name = "u_RedirectGroup";
            this.u_RedirectGroup.TabStop = false;
            // 
            // u_RedirectButton
            // 
            resources.ApplyResources(this.u_RedirectButton, "u_RedirectButton");
            this.u_RedirectButton.Name = "u_RedirectButton";
            this.u_RedirectButton.Click += new System.EventHandler(this.u_RedirectButton_Click);
            // 
            // u_RedirectDesc
            // 
            this.u_RedirectDesc.AccessibleName = null;
            this.u_RedirectDesc.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_RedirectDesc, "u_RedirectDesc");
            this.u_RedirectDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_RedirectDesc.Multiline = true;
            this.u_RedirectDesc.Name = "u_RedirectDesc";
            this.u_RedirectDesc.TruncatedToolTipText = null;
            this.u_RedirectDesc.UntruncatedToolTipText = null;
            // 
            // u_SvrCommunicationsCtrl
            // 
            resources.ApplyResources(this.u_SvrCommunicationsCtrl, "u_SvrCommunicationsCtrl");
            this.u_SvrCommunicationsCtrl.Name = "u_SvrCommunicationsCtrl";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_SvrCommunicationsCtrl);
            this.Controls.Add(this.u_RedirectGroup);
            this.Controls.Add(this.u_FailoverGroup);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ServerSettingsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_FailoverGroup, 0);
            this.Controls.SetChildIndex(this.u_RedirectGroup, 0);
            this.Controls.SetChildIndex(this.u_SvrCommunicationsCtrl, 0);
            this.u_FailoverGroup.ResumeLayout(false);
            this.u_RedirectGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing with Cancel or any other result skips the write-back.
            if (DialogResult == DialogResult.OK)
            {
                if (ValidateInput())
                {
                    UpdateConfiguration();
                }
                else
                {
                    // Cancelling the close keeps the dialog open.
                    e.Cancel = true;
                }
            }
            // Runs after e.Cancel may have been set, so base handlers see the decision.
            base.OnClosing(e);
        }

        private void u_FailoverButton_Click(object sender, EventArgs e)
        {
            if (m_FailoverForm == null)
            {
                m_FailoverForm = new FailoverForm(
                    m_ClientConfig.FailoverConfig);
            }
            // Called on every click, not only when the form is created.
            m_FailoverForm.PopulateFromData();
            m_FailoverForm.ShowDialog(this);
        }

        private void u_RedirectButton_Click(object sender, EventArgs e)
        {
            if (m_RedirectionForm == null)
            {
                m_RedirectionForm = new RedirectionForm(m_ClientConfig);
            }
            m_RedirectionForm.PopulateFromData();
            m_RedirectionForm.ShowDialog(this);
        }
    }
}

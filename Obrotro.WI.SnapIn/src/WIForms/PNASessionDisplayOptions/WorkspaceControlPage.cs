/*
 * Property page that edits the client's reconnect settings through an embedded reconnect-options
 * control. It also shows an information notice, but only when application streaming is enabled in
 * the main configuration. The two-argument constructor loads the control from the passed reconnect
 * object, and UpdateConfiguration later writes the control's values back into that same object, so
 * the page edits it in place. Changes made in the control are forwarded to the page's data-changed
 * handling.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient.UI;

namespace Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions
{
    public class WorkspaceControlPage : BasicPropertyPage
    {
        private const string PAGE_ID = "WISnapIn:PNASESSIONDISPLAY:WORKSPACECONTROLPAGE";
        private Reconnect m_ReconnectConfig;
        private PNAConfiguration m_Config;
        private Obrotro.WI.SnapIn.WIForms.WorkspaceCtrl.ReconnectOptions u_reconnectOptions;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_iconMessage;
        public WorkspaceControlPage()
        {
            InitializeComponent();
        }

        public WorkspaceControlPage(PNAClientConfiguration clientConfig, PNAConfiguration config)
            : base(PAGE_ID)
        {
            InitializeComponent();
            u_iconMessage.Message = Strings.WIForms_PNA_SettingsApplyToIcaOnly;
            u_reconnectOptions.updateApplyButton += new Obrotro.WI.SnapIn.WIForms.WorkspaceCtrl.ReconnectOptions.ControlsDataChanged(PageDataChanged);

            m_ReconnectConfig = clientConfig.ReconnectConfig;
            m_Config = config;

            PopulateFromData();
        }

        protected override bool ValidateInput()
        {
            // The page has no checks of its own, so its input is always accepted.
            return true;
        }

        protected override void UpdateConfiguration()
        {
            u_reconnectOptions.UpdateConfiguration(m_ReconnectConfig);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceControlPage));
            this.u_reconnectOptions = new WIForms.WorkspaceCtrl.ReconnectOptions();
            this.u_iconMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.SuspendLayout();
            // 
            // reconnectOptions
            // 
            resources.ApplyResources(this.u_reconnectOptions, "u_reconnectOptions");
            this.u_reconnectOptions.Name = "u_reconnectOptions";
            // 
            // iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // WorkspaceControlPage
            // 
            this.Controls.Add(this.u_reconnectOptions);
            this.Controls.Add(this.u_iconMessage);
            this.Name = "WorkspaceControl";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 30;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called once from the constructor, so the notice's visibility reflects the streaming
        /// setting as it was when the page was built.
        /// </summary>
        private void PopulateFromData()
        {
            u_reconnectOptions.PopulateFromData(m_ReconnectConfig);
            // Make the message visible only if application streaming is enabled
            u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
        }

        protected override void PageDataChanged(object sender, System.EventArgs e)
        {

            base.PageDataChanged(sender, e);

        }

    }
}

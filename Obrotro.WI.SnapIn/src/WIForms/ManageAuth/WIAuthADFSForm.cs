/*
 * A dialog that edits the global log-off setting of an ADFS authentication point inside a
 * configuration transaction. On load it sets a checkpoint and copies the setting into the check
 * box. OK writes the check box back and commits, while Cancel rolls back. When the authentication
 * point is not ADFS, the box shows unchecked and its value is not saved.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    public class WIAuthADFSForm : BasicForm
    {

        private ITransaction<WIConfiguration> m_configTransaction;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox u_logoutCheck;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPane;

        public WIAuthADFSForm()
            : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the controls exist first. The transaction
        /// must be supplied before the form loads, because OnLoad uses it.
        /// </summary>
        public WIAuthADFSForm(ITransaction<WIConfiguration> configTransaction)
            : this()
        {
            m_configTransaction = configTransaction;
        }

        private void PopulateFromData()
        {
            AuthenticationConfiguration aConfig =
                    m_configTransaction.Configuration.AuthenticationConfiguration;
            // Starts unchecked so that a point that is not ADFS shows no global log-off.
            u_logoutCheck.Checked = false;
            if (aConfig.AuthPoint is AuthPointADFS)
            {
                u_logoutCheck.Checked = ((AuthPointADFS)aConfig.AuthPoint).GlobalLogOff;
            }
        }

        private void UpdateConfiguration()
        {
            AuthenticationConfiguration aConfig =
                m_configTransaction.Configuration.AuthenticationConfiguration;

            if (aConfig.AuthPoint is AuthPointADFS)
            {
                ((AuthPointADFS)aConfig.AuthPoint).GlobalLogOff = u_logoutCheck.Checked;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The checkpoint is taken before any data is read, so Cancel can return to this state.
            m_configTransaction.CreateCheckpoint();
            PopulateFromData();
        }

        protected override void OnCancel()
        {
            base.OnCancel();
            m_configTransaction.Rollback();
        }

        protected override void OnOK()
        {
            base.OnOK();
            // The check box value is written before Commit so that it is included.
            UpdateConfiguration();
            m_configTransaction.Commit();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIAuthADFSForm));
            this.u_logoutCheck = new System.Windows.Forms.CheckBox();
            this.u_bodyPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_bodyPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_logoutCheck
            // 
            resources.ApplyResources(this.u_logoutCheck, "u_logoutCheck");
            this.u_logoutCheck.Name = "u_logoutCheck";
            this.u_logoutCheck.UseVisualStyleBackColor = true;
            // 
            // u_bodyPane
            // 
            resources.ApplyResources(this.u_bodyPane, "u_bodyPane");
            this.u_bodyPane.Controls.Add(this.u_logoutCheck);
            this.u_bodyPane.Name = "u_bodyPane";
            // 
            // WIAuthADFSForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_bodyPane);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "WIAuthADFSForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPane, 0);
            this.u_bodyPane.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    } // class WIAuthADFSForm
} // namespace Obrotro.WI.SnapIn.WIForms.ManageAuth

/*
 * Property page for a PNA transaction that edits whether single sign-on enforces Kerberos in the
 * client logon configuration. The constructor caches the logon config, and PopulateFromData then
 * loads the checkbox and chooses its label and explanation text from which pass-through modes are
 * enabled. ValidateInput saves the checkbox back and always accepts. Checkbox changes only go on
 * to the base page's PageDataChanged.
 */
using System;
using Obrotro.WI.SnapIn.Forms.Property;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using System.ComponentModel;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
	public class PNAKerberosPage : BasicPropertyPage
	{

        #region constructor or destructor
		public PNAKerberosPage()
		{
			InitializeComponent();
		}

		/// <param name="parentPage"></param>
		/// <param name="configTransaction"></param>
		public PNAKerberosPage(CategoryPage parentPage, IPNATransaction configTransaction)
			: base(parentPage, c_PageID)
		{
			InitializeComponent();
            m_configTransaction = configTransaction;
            // Cached for choosing the label in PopulateFromData; the checkbox value itself is read
            // and written through the transaction each time.
            m_logonConfig = configTransaction.ClientConfiguration.LogonConfig;
			PopulateFromData();
		}
		#endregion //constructor or destructor
		#region data validation
		/// <returns></returns>
		protected override bool ValidateInput()
		{
			// Saving happens inside validation, so this page never rejects input.
			UpdateConfiguration();
			return true;
		}
		#endregion //data validation

		#region populate and update
		protected override void UpdateConfiguration()
		{
			m_configTransaction.ClientConfiguration.LogonConfig.SingleSignOn.EnforceKerberos = u_KerberosOnly.Checked;          
		}

		private void PopulateFromData()
		{
			u_KerberosOnly.Checked = m_configTransaction.ClientConfiguration.LogonConfig.SingleSignOn.EnforceKerberos;

            // Two flags are checked in this order. If both smart card and plain pass-through are
            // enabled, the combined label and message are used. If only smart card is enabled, the
            // smart card label and message are used. In any other case, such as plain pass-through
            // alone or neither, the plain label is shown and both messages are hidden.
            if ( m_logonConfig.SmartcardSingleSignOn.Enabled && m_logonConfig.SingleSignOn.Enabled)
            {
                u_KerberosOnly.Text = Obrotro.WI.SnapIn.Resources.Strings.ManageAuth_PassThruAndSmartCardPassThruKerberosCheckboxLabel;
                u_PassThruSmartCardAuthExplnMsg.Visible = false;
                u_PassThruAndScPassThruAuthExplnMsg.Visible = true;
                // Returning early keeps the later branches from overwriting the label and message
                // visibility set here.
                return;
            }
            if (m_logonConfig.SmartcardSingleSignOn.Enabled)
            {
                u_KerberosOnly.Text = Obrotro.WI.SnapIn.Resources.Strings.ManageAuth_SmartCardPassThruKerberosCheckboxLabel;
                u_PassThruSmartCardAuthExplnMsg.Visible = true;
                u_PassThruAndScPassThruAuthExplnMsg.Visible = false;
                return;
            }
            u_KerberosOnly.Text = Obrotro.WI.SnapIn.Resources.Strings.ManageAuth_PassThruKerberosCheckboxLabel;
            u_PassThruSmartCardAuthExplnMsg.Visible = false;
            u_PassThruAndScPassThruAuthExplnMsg.Visible = false;
            return;
        }
		#endregion //populate and update
		#region new methods, windows form designer generated code
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }
		#region windows form designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAKerberosPage));
            this.u_KerberosOnly = new System.Windows.Forms.CheckBox();
            this.u_PassThruSmartCardAuthExplnMsg = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_PassThruAndScPassThruAuthExplnMsg = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_KerberosOnly
            // 
            resources.ApplyResources(this.u_KerberosOnly, "u_KerberosOnly");
            this.u_KerberosOnly.Name = "u_KerberosOnly";
            this.u_KerberosOnly.UseVisualStyleBackColor = true;
            this.u_KerberosOnly.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PassThruSmartCardAuthExplnMsg
            // 
            this.u_PassThruSmartCardAuthExplnMsg.AccessibleName = null;
            this.u_PassThruSmartCardAuthExplnMsg.BackColor = System.Drawing.SystemColors.Control;
            this.u_PassThruSmartCardAuthExplnMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_PassThruSmartCardAuthExplnMsg, "u_PassThruSmartCardAuthExplnMsg");
            this.u_PassThruSmartCardAuthExplnMsg.Multiline = true;
            this.u_PassThruSmartCardAuthExplnMsg.Name = "u_PassThruSmartCardAuthExplnMsg";
            this.u_PassThruSmartCardAuthExplnMsg.TruncatedToolTipText = null;
            this.u_PassThruSmartCardAuthExplnMsg.UntruncatedToolTipText = null;
            // 
            // u_PassThruAndScPassThruAuthExplnMsg
            // 
            this.u_PassThruAndScPassThruAuthExplnMsg.AccessibleName = null;
            this.u_PassThruAndScPassThruAuthExplnMsg.BackColor = System.Drawing.SystemColors.Control;
            this.u_PassThruAndScPassThruAuthExplnMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_PassThruAndScPassThruAuthExplnMsg, "u_PassThruAndScPassThruAuthExplnMsg");
            this.u_PassThruAndScPassThruAuthExplnMsg.Multiline = true;
            this.u_PassThruAndScPassThruAuthExplnMsg.Name = "u_PassThruAndScPassThruAuthExplnMsg";
            this.u_PassThruAndScPassThruAuthExplnMsg.TruncatedToolTipText = null;
            this.u_PassThruAndScPassThruAuthExplnMsg.UntruncatedToolTipText = null;
            // 
            // PNAKerberosPage
            // 
            this.Controls.Add(this.u_PassThruAndScPassThruAuthExplnMsg);
            this.Controls.Add(this.u_PassThruSmartCardAuthExplnMsg);
            this.Controls.Add(this.u_KerberosOnly);
            this.Name = "PNAKerberosPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion //windows form designer generated code
		#endregion

        #region private members

        private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGES.PNAKERBEROSPAGE";
        private Logon m_logonConfig;
        private IPNATransaction m_configTransaction;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox u_KerberosOnly;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_PassThruSmartCardAuthExplnMsg;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_PassThruAndScPassThruAuthExplnMsg;
        #endregion
	}
}

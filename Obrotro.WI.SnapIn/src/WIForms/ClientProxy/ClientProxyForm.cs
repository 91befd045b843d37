/*
 * Edits the client proxy policy as a table. Each rule that has a condition becomes a row, and the
 * policy's default proxy becomes the last row. Add and Edit from the mapping control open
 * AddMappingForm, EditMappingForm or EditDefaultMapping on a row item. An OK close rebuilds the
 * policy from the rows in list order, replacing both the default and the whole rule list. A note
 * about ICA-only settings is shown when streaming is enabled.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Forms.Controls;
using System.Collections;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
	/// <summary>
	/// Summary description for ClientProxyForm.
	/// </summary>
	public class ClientProxyForm : BasicForm
	{
		private Obrotro.WI.ConfigModel.Configuration m_Config;
		/// <summary>
		/// Taken from the configuration in the constructor; both population and update work on it.
		/// </summary>
		private ClientProxyPolicy m_ProxyPolicy = null;

        private System.Windows.Forms.Panel u_bodyPanel;
        private AERUDMapping u_mapping;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_ButtonSepBar;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_icaOnlySettingsMsg;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// 
		/// </summary>
		public ClientProxyForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			u_icaOnlySettingsMsg.Message = Obrotro.WI.SnapIn.Resources.Strings.WIForms_PNA_SettingsApplyToIcaOnly;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="siteName"></param>
		/// <param name="config"></param>
        public ClientProxyForm(string siteName, Obrotro.WI.ConfigModel.Configuration config)
            : this()
        {
            this.FormTitle = Obrotro.WI.SnapIn.Util.UIStringsHelper.CreateWindowTitle(this.FormTitle, siteName);
			// Get the ClientProxyPolicy
			m_ProxyPolicy = config.ClientProxyPolicy;
			m_Config = config;
			
			// PopulateFromData reads m_ProxyPolicy and m_Config, so both are assigned before it
			// runs.
			PopulateFromData();
		}

		#region Property Population

		private void PopulateFromData()
		{
			ListView lv = u_mapping.ManagedList;

			ProxySpecification defaultSpec = m_ProxyPolicy.Default;
			
			ClientProxyListViewItem defaultLVR = new ClientProxyListViewItem(defaultSpec, true);
			
			ArrayList lvrs = new ArrayList();

			foreach ( ClientProxyRule rule in m_ProxyPolicy.Rules )
			{
				// Rules without a condition get no row. Because UpdateConfiguration replaces Rules
				// with only the listed rows, such rules are not in the saved list.
				if ( rule.Condition != null )
				{
					ListViewItem lvr = new ClientProxyListViewItem(rule, false);
					lvrs.Add(lvr);
				}
			}

            lv.Items.AddRange((ListViewItem[])lvrs.ToArray(typeof(ListViewItem)));
            // The default row is added after all rules, matching the last row that AERUDMapping
            // locks.
            lv.Items.Add(defaultLVR);

            u_icaOnlySettingsMsg.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
		}

		private bool ValidateInput()
		{
			return true;
		}

		private void UpdateConfiguration()
		{
			ListView lv = u_mapping.ManagedList;

			ArrayList rules = new ArrayList();
			// Rows are read top to bottom, so the order set with the up/down buttons becomes the
			// rule order.
			foreach (ClientProxyListViewItem lvr in lv.Items)
			{
				if (lvr.IsDefault)
				{
					m_ProxyPolicy.Default = CreateProxySpec( lvr);
				} 
				else
				{
					ClientProxyRule rule = CreateRule(lvr);
					rules.Add(rule);
				}
			}

			// Add all successfully processed rules to the ProxyPolicy
			m_ProxyPolicy.Rules = rules;
		}

		private ProxySpecification CreateProxySpec(ClientProxyListViewItem lvi) 
		{
			ProxySpecification resultSpec;
			ProxyType pt = lvi.Method.Type;
			// Only HTTPS and SOCKS carry an address and port. For example, a SOCKS row keeps its
			// ProxyAddress and ProxyPort, while any other type is built from the type alone and
			// ignores them.
			if (pt == ProxyType.HTTPS || pt == ProxyType.SOCKS)
			{
				resultSpec = m_ProxyPolicy.CreateProxySpecification(pt, lvi.ProxyAddress, lvi.ProxyPort);
			}
			else
			{
				resultSpec = m_ProxyPolicy.CreateProxySpecification(pt);
			}

			return resultSpec;
		}

		private ClientProxyRule CreateRule(ClientProxyListViewItem lvi)
		{
			// Each rule gets an address-and-mask condition from the row, plus a proxy spec built
			// the same way as the default's.
			ClientProxyRule rule = m_ProxyPolicy.CreateRule();
			AddressMaskCondition amc = rule.CreateMaskCondition(lvi.Address, lvi.Mask);
			rule.Condition = amc;
			rule.Result = CreateProxySpec(lvi);
			return rule;
		}
		#endregion

		#region event handlers

        ///<summary>
        /// 
        ///</summary>
        ///<param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				bool valid = ValidateInput();
				if (valid)
				{
					UpdateConfiguration();
				}
				else
				{
					e.Cancel = true;
				}
			}

			base.OnClosing (e);
        }  // OnClosing

        #endregion


        ///<summary>
        ///
        ///</summary>
        ///<param name="disposing"></param>
        protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientProxyForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_mapping = new Obrotro.WI.SnapIn.WIForms.ClientProxy.AERUDMapping();
            this.u_ButtonSepBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_icaOnlySettingsMsg = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_mapping);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_mapping
            // 
            this.u_mapping.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.u_mapping, "u_mapping");
            this.u_mapping.Name = "u_mapping";
            this.u_mapping.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditClientRoute);
            this.u_mapping.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddClientRoute);
            // 
            // u_ButtonSepBar
            // 
            resources.ApplyResources(this.u_ButtonSepBar, "u_ButtonSepBar");
            this.u_ButtonSepBar.Name = "u_ButtonSepBar";
            this.u_ButtonSepBar.TabStop = false;
            // 
            // u_icaOnlySettingsMsg
            // 
            resources.ApplyResources(this.u_icaOnlySettingsMsg, "u_icaOnlySettingsMsg");
            this.u_icaOnlySettingsMsg.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_icaOnlySettingsMsg.Name = "u_icaOnlySettingsMsg";
            // 
            // ClientProxyForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_icaOnlySettingsMsg);
            this.Controls.Add(this.u_ButtonSepBar);
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.clientSideProxy);
            this.Name = "ClientProxyForm";
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ButtonSepBar, 0);
            this.Controls.SetChildIndex(this.u_icaOnlySettingsMsg, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region AER
		
		private void AddClientRoute(object sender,  // lint -esym( 818, sender) can't be 'const'
			ItemManagementEventArgs e )
		{

			ListView managedList = u_mapping.ManagedList;
			// false marks a non-default row; AddMappingForm fills it in place.
			ClientProxyListViewItem lvr = new ClientProxyListViewItem(false);

			AddMappingForm add = new AddMappingForm(managedList, lvr, m_Config);
            this.AddOwnedForm(add);
			// The row joins the list only on OK; cancelling discards it.
			if (add.ShowDialog() == DialogResult.OK)
			{
				u_mapping.AddItem(lvr);
			}
		}

		private void EditClientRoute(object sender,  // lint -esym( 818, sender ) can't be 'const'
			ItemManagementEventArgs e)
		{
			ListView managedList = u_mapping.ManagedList;
			
			// Edit needs exactly one selected row; zero or several do nothing.
			if (managedList.SelectedItems.Count != 1)
			{
				return;
			}

			
			ClientProxyListViewItem lvr = (ClientProxyListViewItem)managedList.SelectedItems[0];
						
			BasicForm frm;
			// The default row opens its own dialog, which, unlike EditMappingForm, is not given
			// the list.
			if (lvr.IsDefault)
			{
				frm = new EditDefaultMapping(lvr, m_Config);
			}
			else
			{
				frm = new EditMappingForm(managedList, lvr, m_Config);
			}
            this.AddOwnedForm(frm);
			frm.ShowDialog();

		}
		#endregion
	}
}

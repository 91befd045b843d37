/*
 * Dialog that edits the explicit NDS authentication settings held in a configuration transaction:
 * an optional list of search contexts, an optional list of contextless lookup servers with a
 * load-balance flag, and, for PNA transactions, the credential pass-through type. On load it
 * creates a checkpoint on the transaction and copies the stored settings into the controls. When
 * it closes with OK it writes the controls back and commits; with any other result it rolls back.
 * Radio changes and list edits all lead to UpdateControlStates, which enables each list only while
 * its radio is checked. The transaction from the second constructor must be set before the form
 * loads, since loading, closing and both visibility checks read it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
	/// <summary>
	/// Dialog for editing the explicit NDS authentication settings
	/// </summary>
    [UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public class NDSSettingsForm : BasicForm
	{
		#region private members
		/// <summary>
		/// Only the transaction constructor sets this, so using the parameterless constructor alone
		/// leaves it null.
		/// </summary>
		private ITransaction m_configTransaction;
		private System.Windows.Forms.Panel u_contextlessPanel;
		private System.Windows.Forms.RadioButton u_contextless;
		private System.Windows.Forms.RadioButton u_ignoreContextless;
		private System.Windows.Forms.CheckBox u_lookupLoadbalance;
		private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_contextLessBar;
		private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView u_ldapServersList;
		private System.Windows.Forms.Panel u_contextPanel;
		private System.Windows.Forms.RadioButton u_context;
		private System.Windows.Forms.RadioButton u_ignoreContext;
		private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_searchContextBar;
		private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView u_searchContextList;
		private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_bottomBar;
		private System.Windows.Forms.FlowLayoutPanel u_flowPanel;
		private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.PNAPassthruCredentialType u_credentialPassthru;
		private System.ComponentModel.IContainer components;
		#endregion //private members

        #region initializaton
        /// <summary>
        /// Initializes a new instance of NDSSettingsForm with default values
        /// </summary>
        public NDSSettingsForm() 
        {
            InitializeComponent();
            
			u_searchContextList.UseShortcutKeySet = ShortcutKeySet.Search;
			u_ldapServersList.UseShortcutKeySet = ShortcutKeySet.Resources;
        }

		public NDSSettingsForm(ITransaction configTransaction) : this()
		{
			m_configTransaction = configTransaction;

			// The contextless lookup section is shown only for a WIConfiguration. Even when it is
			// hidden, UpdateConfiguration still writes the hidden controls back, so the values
			// PopulateFromData loaded into them are saved again unchanged.
			u_contextlessPanel.Visible = SupportLDAP;
            // Shown only for a PNA transaction whose client logon config has single sign-on
            // enabled.
            u_credentialPassthru.Visible = SupportCredentialPassthru;
		}
    
		

		#endregion //initializaton
			
		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion //dispose

		#region windows form designer code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NDSSettingsForm));
			this.u_contextlessPanel = new System.Windows.Forms.Panel();
			this.u_contextless = new System.Windows.Forms.RadioButton();
			this.u_ignoreContextless = new System.Windows.Forms.RadioButton();
			this.u_lookupLoadbalance = new System.Windows.Forms.CheckBox();
			this.u_contextLessBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_ldapServersList = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
			this.u_contextPanel = new System.Windows.Forms.Panel();
			this.u_context = new System.Windows.Forms.RadioButton();
			this.u_ignoreContext = new System.Windows.Forms.RadioButton();
			this.u_searchContextBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_searchContextList = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
			this.u_bottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_flowPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.u_credentialPassthru = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.PNAPassthruCredentialType();
			this.u_contextlessPanel.SuspendLayout();
			this.u_contextPanel.SuspendLayout();
			this.u_flowPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_contextlessPanel
			// 
			this.u_contextlessPanel.Controls.Add(this.u_contextless);
			this.u_contextlessPanel.Controls.Add(this.u_ignoreContextless);
			this.u_contextlessPanel.Controls.Add(this.u_lookupLoadbalance);
			this.u_contextlessPanel.Controls.Add(this.u_contextLessBar);
			this.u_contextlessPanel.Controls.Add(this.u_ldapServersList);
			resources.ApplyResources(this.u_contextlessPanel, "u_contextlessPanel");
			this.u_contextlessPanel.Name = "u_contextlessPanel";
			// 
			// u_contextless
			// 
			resources.ApplyResources(this.u_contextless, "u_contextless");
			this.u_contextless.Name = "u_contextless";
			this.u_contextless.CheckedChanged += new System.EventHandler(this.u_contextless_CheckedChanged);
			// 
			// u_ignoreContextless
			// 
			this.u_ignoreContextless.Checked = true;
			resources.ApplyResources(this.u_ignoreContextless, "u_ignoreContextless");
			this.u_ignoreContextless.Name = "u_ignoreContextless";
			this.u_ignoreContextless.TabStop = true;
			this.u_ignoreContextless.CheckedChanged += new System.EventHandler(this.u_ignoreContextless_CheckedChanged);
			// 
			// u_lookupLoadbalance
			// 
			this.u_lookupLoadbalance.Checked = true;
			this.u_lookupLoadbalance.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.u_lookupLoadbalance, "u_lookupLoadbalance");
			this.u_lookupLoadbalance.Name = "u_lookupLoadbalance";
			// 
			// u_contextLessBar
			// 
			resources.ApplyResources(this.u_contextLessBar, "u_contextLessBar");
			this.u_contextLessBar.Name = "u_contextLessBar";
			this.u_contextLessBar.TabStop = false;
			// 
			// u_ldapServersList
			// 
			resources.ApplyResources(this.u_ldapServersList, "u_ldapServersList");
			this.u_ldapServersList.Name = "u_ldapServersList";
			this.u_ldapServersList.ShowUpDown = true;
			this.u_ldapServersList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ldapServersList_Edit);
			this.u_ldapServersList.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ldapServersList_Remove);
			this.u_ldapServersList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ldapServersList_Add);
			// 
			// u_contextPanel
			// 
			this.u_contextPanel.Controls.Add(this.u_context);
			this.u_contextPanel.Controls.Add(this.u_ignoreContext);
			this.u_contextPanel.Controls.Add(this.u_searchContextBar);
			this.u_contextPanel.Controls.Add(this.u_searchContextList);
			resources.ApplyResources(this.u_contextPanel, "u_contextPanel");
			this.u_contextPanel.Name = "u_contextPanel";
			// 
			// u_context
			// 
			resources.ApplyResources(this.u_context, "u_context");
			this.u_context.Name = "u_context";
			this.u_context.CheckedChanged += new System.EventHandler(this.u_context_CheckedChanged);
			// 
			// u_ignoreContext
			// 
			this.u_ignoreContext.Checked = true;
			resources.ApplyResources(this.u_ignoreContext, "u_ignoreContext");
			this.u_ignoreContext.Name = "u_ignoreContext";
			this.u_ignoreContext.TabStop = true;
			this.u_ignoreContext.CheckedChanged += new System.EventHandler(this.u_ignoreContextless_CheckedChanged);
			// 
			// u_searchContextBar
			// 
			resources.ApplyResources(this.u_searchContextBar, "u_searchContextBar");
			this.u_searchContextBar.Name = "u_searchContextBar";
			this.u_searchContextBar.TabStop = false;
			// 
			// u_searchContextList
			// 
			resources.ApplyResources(this.u_searchContextList, "u_searchContextList");
			this.u_searchContextList.Name = "u_searchContextList";
			this.u_searchContextList.ShowUpDown = false;
			this.u_searchContextList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_searchContextList_Edit);
			this.u_searchContextList.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_searchContextList_Remove);
			this.u_searchContextList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_searchContextList_Add);
			// 
			// u_bottomBar
			// 
			resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
			this.u_bottomBar.Name = "u_bottomBar";
			this.u_bottomBar.TabStop = false;
			// 
			// u_flowPanel
			// 
			resources.ApplyResources(this.u_flowPanel, "u_flowPanel");
			this.u_flowPanel.Controls.Add(this.u_contextPanel);
			this.u_flowPanel.Controls.Add(this.u_contextlessPanel);
			this.u_flowPanel.Controls.Add(this.u_credentialPassthru);
			this.u_flowPanel.Controls.Add(this.u_bottomBar);
			this.u_flowPanel.Name = "u_flowPanel";
			// 
			// u_credentialPassthru
			// 
			resources.ApplyResources(this.u_credentialPassthru, "u_credentialPassthru");
			this.u_credentialPassthru.Name = "u_credentialPassthru";
			// 
			// NDSSettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_flowPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "NDSSettingsForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_flowPanel, 0);
			this.u_contextlessPanel.ResumeLayout(false);
			this.u_contextPanel.ResumeLayout(false);
			this.u_flowPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion rest of windows form designer code
		
		#region Button Click
        /// <summary>
        /// Validates the values of the settings page 
        /// </summary>
        /// <returns>bool based on the validation</returns>
        internal bool ValidateInput()
        {
			// No checks are made, so pressing OK always leads OnClosing on to UpdateConfiguration
			// and Commit.
			return true;
        }
		#endregion //Button Click

		/// <summary>
		/// Updates the config transaction with the current settings.
		/// </summary>
		private void UpdateConfiguration()
		{
			// Edits go straight into the transaction's configuration object, and OnClosing calls
			// Commit right after this method returns.
			ExplicitNDSAuth nds = AuthConfig.ExplicitNDS;
			if (u_ignoreContext.Checked)
			{
				// Null stands for "ignore contexts". Choosing the contexts radio with no entries
				// instead stores an empty list, which PopulateFromData treats as ignore if IsEmpty
				// reports it empty.
				nds.ContextList = null;
			}
			else
			{
				// Item texts are copied in list order into a list sized to the item count.
				ArrayList searchContextList = new ArrayList(u_searchContextList.ManagedList.Items.Count);
				foreach (ListViewItem item in u_searchContextList.ManagedList.Items)
				{
					searchContextList.Add(item.Text);
				}
				nds.ContextList = searchContextList;
			}

			
			// Lookup servers follow the same rule: null when ignored, otherwise the item texts in
			// displayed order, which the up/down arrows can change.
			if (u_ignoreContextless.Checked)
			{
				nds.ContextServerList = null;
			}
			else
			{
				ArrayList contextlessServers = new ArrayList(u_ldapServersList.ManagedList.Items.Count);
				foreach (ListViewItem item in u_ldapServersList.ManagedList.Items)
				{
					contextlessServers.Add(item.Text);
				}
				nds.ContextServerList = contextlessServers;
			}
			
			// The flag is saved even while the checkbox is disabled because servers are ignored,
			// so it keeps the last loaded or clicked value.
			nds.ContextServerLoadBalance = u_lookupLoadbalance.Checked;

			// Only a PNA transaction has the client logon config that the pass-through control
			// edits.
			if (m_configTransaction is IPNATransaction)
			{
				u_credentialPassthru.UpdateConfiguration((IPNATransaction)m_configTransaction);
			}
		}

		/// <summary>
		/// A WIConfiguration is used directly and anything else is cast to PNAConfiguration, so any
		/// third configuration type throws InvalidCastException here.
		/// </summary>
		private AuthenticationConfiguration AuthConfig
		{
			get
			{
				AuthenticationConfiguration authConfig;
				if (m_configTransaction.Configuration is WIConfiguration)
				{
					authConfig = ((WIConfiguration)m_configTransaction.Configuration).AuthenticationConfiguration;
				}
				else
				{
					authConfig = ((PNAConfiguration)m_configTransaction.Configuration).AuthenticationConfiguration;
				}

				return authConfig;
			}
		}

		private void PopulateFromData()
        {
			ExplicitNDSAuth nds = AuthConfig.ExplicitNDS;

			// The list is cleared first so that loading again does not duplicate entries.
			u_searchContextList.ManagedList.Items.Clear();
			// An empty context list selects the ignore radio; otherwise the contexts radio is
			// selected and each stored context is added in stored order.
			if (IEnumerableHelper.IsEmpty(nds.ContextList))
			{
				u_ignoreContext.Checked = true;
			}
			else
			{
				u_context.Checked = true;
				foreach (string context in nds.ContextList)
				{
					u_searchContextList.ManagedList.Items.Add(context);
				}
			}


			// lookup servers
			u_ldapServersList.ManagedList.Items.Clear();
			if (IEnumerableHelper.IsEmpty(nds.ContextServerList))
			{
				u_ignoreContextless.Checked = true;
			}
			else
			{
				u_contextless.Checked = true;
				foreach (string server in nds.ContextServerList)
				{
					u_ldapServersList.ManagedList.Items.Add(server);
				}
			}

			// load balance
			u_lookupLoadbalance.Checked = nds.ContextServerLoadBalance;

			// credential passthru
			if (m_configTransaction is IPNATransaction)
			{
				u_credentialPassthru.PopulateFromData((IPNATransaction)m_configTransaction);
			}

			// Needed because checking a radio that is already checked raises no CheckedChanged.
			// The designer checks both ignore radios by default, so an empty configuration would
			// otherwise never refresh the enabled states.
			UpdateControlStates();
		}

		/// <summary>
		/// The contexts list follows its radio; the servers list and the load-balance box both
		/// follow the contextless radio.
		/// </summary>
		private void UpdateControlStates()
		{
			u_searchContextList.Enabled = u_context.Checked;
			u_ldapServersList.Enabled = u_contextless.Checked;
			u_lookupLoadbalance.Enabled = u_contextless.Checked;
		}

		private bool SupportLDAP
		{
			get
			{
				// Contextless lookup applies only to a WIConfiguration; any other configuration
				// returns false.
				return (m_configTransaction.Configuration is WIConfiguration);
			}
		}

        private bool SupportCredentialPassthru
        {
            get
            {
                // False for non-PNA transactions; for PNA transactions it mirrors whether single
                // sign-on is enabled in the client logon config.
                bool result = false;

                if (m_configTransaction is IPNATransaction)
                {
                    Logon logon = ((IPNATransaction)m_configTransaction).ClientConfiguration.LogonConfig;
                    result = logon.SingleSignOn.Enabled;
                }

                return result;
            }
        }
		#region events
		/// <summary>
		/// OnLoad(e)
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The checkpoint is created before PopulateFromData runs, and OnClosing later ends the
			// session with either Commit or Rollback.
			m_configTransaction.CreateCheckpoint();

			PopulateFromData();
		}

		/// <summary>
		/// OnClosing(e)
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Only OK saves; Cancel or closing through the window's close button leads to the
			// Rollback branch.
			if (DialogResult == DialogResult.OK)
			{
				bool inputValidated = ValidateInput();
				// if we don't validate, don't exit the dialog...
				e.Cancel = !inputValidated;
				if (inputValidated)
				{
					UpdateConfiguration();

					// save changes...
					m_configTransaction.Commit();
				}
			}
			else
			{
				m_configTransaction.Rollback();
			}

			base.OnClosing(e);
		}
		
        private void u_ignoreContextless_CheckedChanged(object sender, System.EventArgs e)
        {
			// Both ignore radios are wired to this handler. Like the other CheckedChanged
			// handlers, it only recalculates which controls are enabled.
			UpdateControlStates();
        }

        private void u_context_CheckedChanged(object sender, System.EventArgs e)
        {
			UpdateControlStates();
        }

		private void u_searchContextList_Add(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// The dialog does client side verification for dupes
			AddContextForm addContextForm = new AddContextForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
			// The add dialog becomes an owned form of this dialog, so it stays in front of it and
			// minimizes with it.
			AddOwnedForm(addContextForm);

			DialogResult result = addContextForm.ShowDialog();

			if (result == DialogResult.OK)
			{
				// The new context is appended at the end; if the dialog is cancelled, nothing is
				// added and the event is not marked handled.
				u_searchContextList.ManagedList.Items.Add(addContextForm.Context);

				// want to make sure the resource list doesn't add that item...
				e.Handled = true;
			}
			// Runs whether the dialog was accepted or cancelled.
			UpdateControlStates();
		}

		private void u_searchContextList_Edit(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// Editing needs exactly one selected item. With none or several, no dialog opens and
			// the event is left unhandled.
			if (e.ManagedList.SelectedItems.Count == 1)
			{
				ListViewItem item = e.ManagedList.SelectedItems[0];

				// The current entries are passed for the duplicate check, along with the text
				// being edited.
				EditContextForm editContextForm = new EditContextForm(UIStringsHelper.ToStringCollection(e.ManagedList), item.Text);
				AddOwnedForm(editContextForm);

				DialogResult result = editContextForm.ShowDialog();
				if (result == DialogResult.OK)
				{
					item.Text = editContextForm.Context;

					// want to make sure the resource list doesn't edit that item...
					e.Handled = true;
				}
			}
		}

		private void u_searchContextList_Remove(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// The event is marked handled every time, even when nothing was selected.
			u_searchContextList.RemoveSelectedItems();
			UpdateControlStates();

			// want to make sure the resource list doesn't remove that item...
			e.Handled = true;
		}

        private void u_contextless_CheckedChanged(object sender, System.EventArgs e)
        {
			UpdateControlStates();
        }

		private void u_ldapServersList_Add(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// The dialog does client side verification for dupes
			AddLookupServerForm addLookupServerForm = new AddLookupServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
			AddOwnedForm(addLookupServerForm);

			DialogResult result = addLookupServerForm.ShowDialog();

			if (result == DialogResult.OK)
			{
				// The URL returned by the dialog is appended as the last server, and that position
				// is kept when the list is saved.
				u_ldapServersList.ManagedList.Items.Add(addLookupServerForm.URL);

				// want to make sure the resource list doesn't add that item...
				e.Handled = true;
			}
			UpdateControlStates();
		}

		private void u_ldapServersList_Edit(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// Same single-selection rule as the context edit.
			if (e.ManagedList.SelectedItems.Count == 1)
			{
				ListViewItem item = e.ManagedList.SelectedItems[0];

				EditLookupServerForm editLookupServerForm = new EditLookupServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), item.Text);
				AddOwnedForm(editLookupServerForm);

				DialogResult result = editLookupServerForm.ShowDialog();
				if (result == DialogResult.OK)
				{
					item.Text = editLookupServerForm.URL;

					// want to make sure the resource list doesn't edit that item...
					e.Handled = true;
				}
			}
		}

		private void u_ldapServersList_Remove(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			u_ldapServersList.RemoveSelectedItems();
			UpdateControlStates();

			// want to make sure the resource list doesn't remove that item...
			e.Handled = true;
		}
        #endregion //events
	}
}

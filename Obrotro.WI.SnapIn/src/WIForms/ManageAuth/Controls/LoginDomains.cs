/*
 * Edits one list of login domains in one of two modes, chosen by IsDisplayList. In plain mode the
 * list mirrors ExplicitUDPAuth.Domains. In display-list mode it mirrors DisplayDomains, and when
 * domains are restricted, m_domainSelection holds the restricted domains not yet shown. Adding,
 * editing, removing and clearing then move names between that pool and the list. IsDisplayList
 * must be set before PopulateFromData, because it also decides which property UpdateConfiguration
 * writes and which dialogs the list handlers open. List edits raise UpdateDomains.
 */
namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.ConfigModel.Authentication;
    using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
    using Obrotro.WI.SnapIn.Resources;
    using Obrotro.WI.SnapIn.Util;
    using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;

    public class LoginDomains : UserControl
    {
        private AERUDManagedListView u_domainList;
        private bool m_isDisplayList;
        /// <summary>
        /// A copy of DomainsRestricted, taken by PopulateFromData only in display-list mode. The
        /// add and edit handlers use it to choose the restricted dialogs.
        /// </summary>
        private bool m_restrictedDomains;
        private Container components = null;

        /// <summary>
        /// The pool of restricted domains that are not currently in the list, used only in
        /// restricted display-list mode. Remove drops only the first matching entry and does
        /// nothing for a missing name.
        /// </summary>
        private StringCollection m_domainSelection = new StringCollection();

        internal delegate void DomainsChanged();
        
        public LoginDomains()
        {
            InitializeComponent();

            // Maintain the accessible name differently for the domain controls here since  the pages are displayed as unsed controls
            MaintainAccessibility();
            u_domainList.UseShortcutKeySet = ShortcutKeySet.KEYLIST_AERU;
        }

        private void MaintainAccessibility()
        {
            u_domainList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_domainList.ListTitle);
        }

        internal bool IsDisplayList
        {
            get { return m_isDisplayList; }
            set { m_isDisplayList = value; }
        }

        internal ListView Domains
        {
            get { return u_domainList.ManagedList; }
            set { u_domainList.ManagedList = value; }
        }

        internal String Title
        {
            get { return u_domainList.ListTitle; }
            set { u_domainList.ListTitle = value; }
        }

        internal bool ShowUpDown
        {
            get { return u_domainList.ShowUpDown; }
            set { u_domainList.ShowUpDown = value; }
        }

        internal void PopulateFromData(ExplicitUDPAuth conf)
        {         
            u_domainList.ManagedList.Items.Clear();
            // In display-list mode the restricted pool is refreshed first, so that names can be
            // taken out of it as they are shown.
            if (IsDisplayList)
            {
                m_restrictedDomains = conf.DomainsRestricted;
                if (m_restrictedDomains)
                {
                    // The pool is rebuilt only when domains are restricted. Unrestricted display
                    // mode leaves it unchanged, since the add and edit handlers ignore it then.
                    m_domainSelection.Clear();
                    foreach (String domainName in conf.Domains)
                    {
                        if (domainName != null) m_domainSelection.Add(domainName);
                    }
                }
                foreach (String displayName in conf.DisplayDomains)
                {
                    if (displayName.Length > 0)
                    {
                        // With a restriction, display names outside Domains are dropped. Example:
                        // Domains {A, B, C} and DisplayDomains {B, D} show only B and leave the
                        // pool as {A, C}.
                        if (!conf.DomainsRestricted || conf.Domains.Contains(displayName))
                        {
                            u_domainList.ManagedList.Items.Add(displayName);
                            m_domainSelection.Remove(displayName);
                        }
                    }
                }
            }
            else
            {
                // Plain mode lists Domains directly and skips empty names; the pool plays no part
                // here.
                m_domainSelection.Clear();
                foreach (String domainName in conf.Domains)
                {
                    if (domainName.Length > 0) u_domainList.ManagedList.Items.Add(domainName);
                }
            }
        }

        //
        // Update the configuration manager to the values in Domains list view
        //
        internal void UpdateConfiguration(ExplicitUDPAuth conf)
        {
            // A disabled list writes an empty list rather than its items.
            List<string> domains = new List<String>(u_domainList.ManagedList.Items.Count);
            if (u_domainList.Enabled)
            {
                foreach (ListViewItem li in u_domainList.ManagedList.Items)
                {
                    domains.Add(li.Text);
                }
            }
            // The mode decides the target: DisplayDomains in display-list mode, Domains otherwise.
            // The other property is not touched.
            if (IsDisplayList)
            {
                conf.DisplayDomains = domains;
            }
            else
            {
                conf.Domains = domains;
            }
        }

        internal event DomainsChanged UpdateDomains;

        /// <summary>
        /// Adds one or more domains to the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_domainList_Add(object sender, ItemManagementEventArgs e)
        {
            // Restricted display-list mode offers only the pooled domains. When the pool is empty
            // there is nothing left to add, so only a message is shown.
            if (IsDisplayList && m_restrictedDomains)
            {
                if (m_domainSelection.Count == 0)
                {
                    // don't allow adding domains if all of the restricted domains are already displayed
                    MessageBoxHelper.InfoBox(Strings.MessageBox_ManageAuth_AllDomainsAlreadyIncluded_Message);
                }
                else
                {
                    AddRestrictedDomainForm addDomainDlg = new AddRestrictedDomainForm(m_domainSelection);
                    this.ParentForm.AddOwnedForm(addDomainDlg);
                    DialogResult ret = addDomainDlg.ShowDialog();

                    if (ret == DialogResult.OK)
                    {
                        // Each chosen domain moves from the pool into the list, which keeps the
                        // two disjoint.
                        foreach(string domain in addDomainDlg.Domains)
                        {
                            u_domainList.ManagedList.Items.Add(domain);
                            m_domainSelection.Remove(domain);
                        }
                    }
                }
            }
            else
            {
                // Otherwise a free-form dialog receives the current entries and an empty starting
                // value, and its single result is appended.
                AddDomainForm addDomainForm = new AddDomainForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
                DialogResult ret = addDomainForm.ShowDialog(this);

                if (ret == DialogResult.OK)
                {
                    u_domainList.ManagedList.Items.Add(addDomainForm.Domain);
                }
            }
            // UpdateDomains is raised even when the dialog was cancelled or only the message box
            // was shown, and e.Handled is set on every path.
            if (UpdateDomains != null)
            {
                UpdateDomains();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Edits the selected domain.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_domainList_Edit(object sender, ItemManagementEventArgs e)
        {
            // Only a single selection can be edited. With none or several selected, nothing
            // happens except marking the event handled.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem listItem = e.ManagedList.SelectedItems[0];
                if (IsDisplayList && m_restrictedDomains)
                {
                    if (m_domainSelection.Count == 0)
                    {
                        // don't allow editing domains if all of the restricted domains are already displayed
                        MessageBoxHelper.InfoBox(Strings.MessageBox_ManageAuth_AllDomainsAlreadyIncluded_Message);
                    }
                    else
                    {
                        EditRestrictedDomainForm editForm = new EditRestrictedDomainForm(m_domainSelection);

                        this.ParentForm.AddOwnedForm(editForm);
                        DialogResult ret = editForm.ShowDialog();

                        if (ret == DialogResult.OK)
                        {
                            // Swaps a name between the list and the pool: the old name returns to
                            // the pool and the new one leaves it. Example: for item B with pool
                            // {A, C}, choosing A gives pool {C, B} and item A.
                            m_domainSelection.Add(listItem.Text);
                            m_domainSelection.Remove(editForm.Domain);
                            listItem.Text = editForm.Domain;
                        }
                    }
                }
                else
                {
                    // Unrestricted or plain mode edits the text freely, giving the dialog the
                    // current entries and the selected text.
                    EditDomainForm editForm = new EditDomainForm(UIStringsHelper.ToStringCollection(e.ManagedList), listItem.Text);
                    this.ParentForm.AddOwnedForm(editForm);
                    DialogResult ret = editForm.ShowDialog();

                    if (ret == DialogResult.OK)
                    {
                        listItem.Text = editForm.Domain;
                    }
                }
                if (UpdateDomains != null)
                {
                    UpdateDomains();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Removes the selected domains.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_domainList_Remove(object sender, ItemManagementEventArgs e)
        {
            // Each removed name goes back to the pool, so the restricted add dialog can offer it
            // again.
            ListView.SelectedListViewItemCollection items = e.ManagedList.SelectedItems;
            if (items.Count > 0)
            {
                foreach (ListViewItem item in items)
                {
                    e.ManagedList.Items.Remove(item);
                    m_domainSelection.Add(item.Text);
                }
                if (UpdateDomains != null)
                {
                    UpdateDomains();
                }
                // e.Handled is set only when something was selected.
                e.Handled = true;
            }
        }

        internal void EnableAddButton(bool enable)
        {
            u_domainList.EnableAddButton(enable);
        }

        /// <summary>
        /// Returns every shown domain to the pool before emptying the list. Unlike the list
        /// handlers, it does not raise UpdateDomains.
        /// </summary>
        internal void ClearDomains()
        {
            foreach (ListViewItem item in u_domainList.ManagedList.Items)
            {
                m_domainSelection.Add(item.Text);
            }
            u_domainList.ManagedList.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the managed list's Add, Edit and Remove events to the handlers above; layout and
        /// captions come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginDomains));
            this.u_domainList = new AERUDManagedListView();
            this.SuspendLayout();
            // 
            // u_domainList
            // 
            resources.ApplyResources(this.u_domainList, "u_domainList");
            this.u_domainList.Name = "u_domainList";
            this.u_domainList.ShowUpDown = true;
            this.u_domainList.Edit += new ManagedListViewBase.ItemManagementEventHandler(this.u_domainList_Edit);
            this.u_domainList.Remove += new ManagedListViewBase.ItemManagementEventHandler(this.u_domainList_Remove);
            this.u_domainList.Add += new ManagedListViewBase.ItemManagementEventHandler(this.u_domainList_Add);
            // 
            // LoginDomains
            // 
            this.Controls.Add(this.u_domainList);
            this.Name = "LoginDomains";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}

/*
 * Edits the allowed UPN suffixes. One radio button accepts any suffix; the other limits the
 * setting to the listed suffixes and enables the list. Only the restrict button's CheckedChanged
 * is handled, which is enough because switching between the pair always changes that button's
 * state. UpdateControlStates keeps the list's enabled state in step and raises UpdateUPN, and it
 * runs after a toggle, an add or a remove. PopulateFromData picks the mode from whether any
 * suffixes are stored, and UpdateConfiguration writes an empty list for the any-suffix mode.
 */
namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.ConfigModel.Authentication;
    using Obrotro.WI.SnapIn.Forms.Controls;
    using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
    using Obrotro.WI.SnapIn.Resources;
    using Obrotro.WI.SnapIn.Util;
    using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;

    [UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public class UPNSuffixes : UserControl
    {
        private AERUDManagedListView u_upnSuffixesList;
        private SeparatorBar u_upnBar;
        private RadioButton u_anyUPN;
        private RadioButton u_restrictUPN;
        private Container components = null;

        internal delegate void UPNChanged();
       
        public UPNSuffixes()
        {
            InitializeComponent();

                ButtonHandler.CreateButtonGroup(
                        new ButtonBase[] 
                        { 
                                u_anyUPN, 
                                u_restrictUPN 
                        });
            
            this.u_upnSuffixesList.UseShortcutKeySet = ShortcutKeySet.KEYLIST_AER;

            // Don't automatically clear the list when the user selects "Use any UPN suffix" here, 
            // we want to keep the entered suffixes in case the switch back
            u_upnSuffixesList.ClearListOnDisable = false;
        }

        internal ListView Suffixes
        {
            get { return u_upnSuffixesList.ManagedList; }
            set { u_upnSuffixesList.ManagedList = value; }
        }

        /// <summary>
        /// Restrict mode with an empty list is refused with a warning box; the any-suffix mode
        /// always passes.
        /// </summary>
        internal bool ValidateInput()
        {
            bool valid = true;
            if (u_restrictUPN.Checked)
            {
                if (u_upnSuffixesList.ManagedList.Items.Count == 0)
                {
                    MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_NoUPNSuffixSpecified_Message);
                    valid = false;
                }
            }
            return valid;
        }

        internal void PopulateFromData(ExplicitUDPAuth conf)
        {
            // Fill the list of suffixes
            this.u_upnSuffixesList.ManagedList.Items.Clear();
            // Each entry is cast to String, and empty suffixes are skipped.
            foreach (object suffix in conf.UPNSuffixes)
            {
                String upn = (String)suffix;
                if (upn.Length > 0)
                {
                    this.u_upnSuffixesList.ManagedList.Items.Add(upn);
                }
            }

            // The mode follows the content: at least one non-empty suffix selects restrict mode.
            // Example: stored {"", "a"} lists one suffix and checks restrict, while stored {""}
            // checks any. Checking restrict raises CheckedChanged, which also sets the list's
            // enabled state and raises UpdateUPN.
            u_upnSuffixesList.Enabled = !(this.u_upnSuffixesList.ManagedList.Items.Count == 0);
            u_restrictUPN.Checked = u_upnSuffixesList.Enabled;
            u_anyUPN.Checked = !u_restrictUPN.Checked;
        }

        internal void UpdateConfiguration(ExplicitUDPAuth conf)
        {
            // Copy the values in the Suffixes list view into the configuration manager value
            if (u_anyUPN.Checked)
            {
                // Any-suffix mode saves an empty list, and the suffixes kept in the disabled list
                // view are not saved.
                conf.UPNSuffixes = new List<string>();
            }
            else
            {
                List<string> suffixes = new List<String>(this.u_upnSuffixesList.ManagedList.Items.Count);
                foreach (ListViewItem li in this.u_upnSuffixesList.ManagedList.Items)
                {
                    suffixes.Add(li.Text);
                }
                conf.UPNSuffixes = suffixes;
            }
        }

        /// <summary>
        /// Checks without any message box: true for any-suffix mode, or for an enabled list with at
        /// least one entry, since &amp;&amp; binds tighter than ||.
        /// </summary>
        internal bool RequiredFieldsFilled()
        {
            return u_anyUPN.Checked ||
                u_upnSuffixesList.Enabled && u_upnSuffixesList.ManagedList.Items.Count > 0;
        }

        private void UpdateControlStates()
        {
            this.u_upnSuffixesList.Enabled = u_restrictUPN.Checked;

            if (null != UpdateUPN)
            {
                UpdateUPN();
            }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UPNSuffixes));
            this.u_upnSuffixesList = new AERUDManagedListView();
            this.u_upnBar = new SeparatorBar();
            this.u_anyUPN = new RadioButton();
            this.u_restrictUPN = new RadioButton();
            this.SuspendLayout();
            // 
            // u_upnSuffixesList
            // 
            resources.ApplyResources(this.u_upnSuffixesList, "u_upnSuffixesList");
            this.u_upnSuffixesList.Name = "u_upnSuffixesList";
            this.u_upnSuffixesList.ShowUpDown = false;
            this.u_upnSuffixesList.Edit += new ManagedListViewBase.ItemManagementEventHandler(this.u_upnSuffixesList_Edit);
            this.u_upnSuffixesList.Remove += new ManagedListViewBase.ItemManagementEventHandler(this.u_upnSuffixesList_Remove);
            this.u_upnSuffixesList.Add += new ManagedListViewBase.ItemManagementEventHandler(this.u_upnSuffixesList_Add);
            // 
            // u_upnBar
            // 
            resources.ApplyResources(this.u_upnBar, "u_upnBar");
            this.u_upnBar.Name = "u_upnBar";
            this.u_upnBar.TabStop = false;
            // 
            // u_anyUPN
            // 
            this.u_anyUPN.Checked = true;
            resources.ApplyResources(this.u_anyUPN, "u_anyUPN");
            this.u_anyUPN.Name = "u_anyUPN";
            this.u_anyUPN.TabStop = true;
            // 
            // u_restrictUPN
            // 
            resources.ApplyResources(this.u_restrictUPN, "u_restrictUPN");
            this.u_restrictUPN.Name = "u_restrictUPN";
            this.u_restrictUPN.TabStop = true;
            this.u_restrictUPN.CheckedChanged += new EventHandler(this.u_restrictUPN_CheckedChanged);
            // 
            // UPNSuffixes
            // 
            this.Controls.Add(this.u_restrictUPN);
            this.Controls.Add(this.u_anyUPN);
            this.Controls.Add(this.u_upnSuffixesList);
            this.Controls.Add(this.u_upnBar);
            this.Name = "UPNSuffixes";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        internal event UPNChanged UpdateUPN;

        private void u_restrictUPN_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_upnSuffixesList_Add(object sender, ItemManagementEventArgs e)
        {
            // The dialog receives the current entries and an empty starting value. e.Handled is
            // set only when the user confirms, as in the edit and remove handlers.
            AddUPNSuffixForm addUPNForm = new AddUPNSuffixForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            this.ParentForm.AddOwnedForm(addUPNForm);
            DialogResult ret = addUPNForm.ShowDialog();

            if (ret == DialogResult.OK)
            {
                this.u_upnSuffixesList.ManagedList.Items.Add(addUPNForm.UPNSuffix);
                // Raises UpdateUPN again so that listeners are told the count changed.
                this.UpdateControlStates();
                e.Handled = true;
            }
        }

        private void u_upnSuffixesList_Edit(object sender, ItemManagementEventArgs e)
        {
            // Only a single selection is edited, and because the count does not change,
            // UpdateControlStates is not called.
            if(e.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem listItem = e.ManagedList.SelectedItems[0];
                EditUPNSuffixForm editForm = new EditUPNSuffixForm(UIStringsHelper.ToStringCollection(e.ManagedList), listItem.Text);

                this.ParentForm.AddOwnedForm(editForm);
                DialogResult ret = editForm.ShowDialog();

                if (ret == DialogResult.OK)
                {
                    listItem.Text = editForm.UPNSuffix;
                    e.Handled = true;
                }
            }
        }

        private void u_upnSuffixesList_Remove(object sender, ItemManagementEventArgs e)
        {
            // Removes an item only when exactly one is selected, then refreshes the states so an
            // emptied list is reported through UpdateUPN.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                e.ManagedList.Items.Remove(e.ManagedList.SelectedItems[0]);
                UpdateControlStates();
                e.Handled = true;
            }
        }
    }
}

/*
 * Edits the STA group of a policy's SG route: an ordered list of STA URLs, a load-balancing check
 * box and a bypass duration. Setting Configuration stores the policy and copies the group's URLs
 * and settings into the controls. The list's Add and Edit buttons open AddSTAForm or EditSTAForm,
 * which check a URL against the others before changing the ListViewItem. ValidateInput checks the
 * list against the policy's SG rule and two-tickets setting. UpdateConfiguration rebuilds the URL
 * collection in display order and writes it, with the other values, back to the group.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings
{
    public class STASettingsLeaf : UserControl
    {
        #region Private members

        /// <summary>
        /// Null until Configuration is set; both ValidateInput and UpdateConfiguration read the SG
        /// route through it.
        /// </summary>
        private ConnectionRoutingPolicy m_Policy;

        #endregion

        #region Windows Form controls and designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_BypassDuration;
        /// <summary>
        /// Each item's Text is one STA URL, and the on-screen order is the order stored back into
        /// the group.
        /// </summary>
        private AERUDManagedListView u_STAManagedList;
        private CheckBox u_UseForLoadBalancingCB;
        private Label u_BypassDurationLabel;

    #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public STASettingsLeaf()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            MaintainAccessibility();

            // Set the default values first
            // Minimum Duration = 1 minute
            u_BypassDuration.Minimum = 1;
            // With the Minimum of 1 set above, this replaces the designer's range of 0 to
            // int.MaxValue; InitializeComponent runs first, so these values are the ones kept.
            u_BypassDuration.Maximum = Int32.MaxValue;
         }


        #region Properties

        /// <summary>
        /// Write-only; changes reach the policy only through UpdateConfiguration.
        /// </summary>
        public ConnectionRoutingPolicy Configuration
        {
            set
            {
                m_Policy = value;
                PopulateFromData(value.CreateSGRoute());
            }
        }

        #endregion

        /// <summary>
        /// This method maintains the accessibility settings
        /// </summary>
        private void MaintainAccessibility()
        {
            // Create accessibility info for role fo Ria
            u_BypassDuration.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_BypassDurationLabel.Text);
        }


        /// <summary>
        /// Populate the contro.ls from data
        /// </summary>
        private void PopulateFromData(SGConnectionRoute sgRoute)
        {
            STAGroup stGroup = sgRoute.TicketAuthorities;
            // Each URL becomes one list item, kept in the group's order.
            foreach (string sta in stGroup.STAURLs)
            {
                u_STAManagedList.ManagedList.Items.Add(sta);
            }

            u_UseForLoadBalancingCB.Checked = stGroup.UseLoadBalancing;
            u_BypassDuration.Duration = stGroup.BypassDuration;
        }


        #region Leaf Data Handler
        internal bool ValidateInput(bool silent)
        {
            bool valid = true;

            bool hasRule = SecureClientAccessConfigHelpers.HasSGRule(m_Policy);
            // An STA counts as configured as soon as the list has one item; the URL text is not
            // re-checked here, since the dialogs check each entry.
            bool staConfigured = (u_STAManagedList.ManagedList.Items.Count > 0);

            // Outcomes: STAs with no SG rule fail, and a rule with an empty list fails. A rule
            // with a single STA while two tickets is on fails. No rule and an empty list pass.
            if (staConfigured && !hasRule)
            {
                if (!silent) MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_NotConfiguredGatewayRoute_Message);
                valid = false;
            }
            else if (hasRule)
            {
                SGConnectionRoute sgRoute = m_Policy.CreateSGRoute();
                if (!staConfigured)
                {
                    if (!silent) MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_NoSTADefined_Message);
                    valid = false;
                }
                else if (u_STAManagedList.ManagedList.Items.Count < 2 && sgRoute.EnableUseTwoTickets)
                {
                    if (!silent) MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_OneServiceForTwoTickets_Message);
                    valid = false;
                }
            }

            return valid;
        }

        internal void UpdateConfiguration()
        {
            SGConnectionRoute sgRoute = m_Policy.CreateSGRoute();
            
            // Update STAGroup
            STAGroup staGroup = sgRoute.TicketAuthorities;
            // A fresh collection replaces the group's URL list whole, so removals and reordering
            // in the list are carried over.
            StringCollection stringCollection = new StringCollection();
            foreach (ListViewItem lvi in u_STAManagedList.ManagedList.Items)
            {
                stringCollection.Add(lvi.Text);
            }
            staGroup.STAURLs = stringCollection;
            staGroup.UseLoadBalancing = u_UseForLoadBalancingCB.Checked;
            staGroup.BypassDuration = u_BypassDuration.Duration;
        }
        #endregion


        #region List handler

        /// <summary>
        /// Handles the add button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddItem(object sender, ItemManagementEventArgs e)
        {
            //Get the sunc list
            StringCollection otherSTAs = new StringCollection();
            // Snapshot of the current URLs, passed to the dialog for its duplicate check.
            foreach (ListViewItem lvi in u_STAManagedList.ManagedList.Items)
            {
                otherSTAs.Add(lvi.Text);
            }

            // A blank item goes to the dialog and is added only when it returns OK, by which time
            // validation has filled in its text.
            ListViewItem newItem = new ListViewItem();
            using (AddSTAForm frm = new AddSTAForm(otherSTAs, newItem))
            {
                // ParentForm must be non-null, so the control has to be placed on a form before
                // Add is used.
                ParentForm.AddOwnedForm(frm);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    u_STAManagedList.ManagedList.Items.Add(newItem);
                }

                // DataChanged is raised even when the dialog was cancelled.
                PageDataChanged(this, new EventArgs());
            }
        }
        
        private void EditItem(object sender, ItemManagementEventArgs e)
        {
            // Only a single selection opens the dialog; with none or several nothing opens, but
            // DataChanged still fires below.
            if (u_STAManagedList.ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem lvi = u_STAManagedList.ManagedList.SelectedItems[0];

                //Get the sunc list
                StringCollection otherSTAs = new StringCollection();
                // This includes the item being edited; the dialog excludes the item's own original
                // text from the duplicate check.
                foreach (ListViewItem l in u_STAManagedList.ManagedList.Items)
                {
                    otherSTAs.Add(l.Text);
                }

                using (EditSTAForm frm = new EditSTAForm(otherSTAs, lvi))
                {
                    ParentForm.AddOwnedForm(frm);
                    // The result is ignored because on OK the dialog writes the new text straight
                    // into the selected item.
                    frm.ShowDialog();
                }
            }

            PageDataChanged(this, new EventArgs());
        }

        #endregion

        #region Windows Forms Designer generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STASettingsLeaf));
            this.u_BypassDuration = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_STAManagedList = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_UseForLoadBalancingCB = new System.Windows.Forms.CheckBox();
            this.u_BypassDurationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_BypassDuration
            // 
            this.u_BypassDuration.CtxAccessibilityName = null;
            this.u_BypassDuration.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_BypassDuration.Duration = 0;
            this.u_BypassDuration.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_BypassDuration, "u_BypassDuration");
            this.u_BypassDuration.Maximum = int.MaxValue;
            this.u_BypassDuration.Minimum = 0;
            this.u_BypassDuration.Name = "u_BypassDuration";
            this.u_BypassDuration.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_BypassDuration.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_STAManagedList
            // 
            resources.ApplyResources(this.u_STAManagedList, "u_STAManagedList");
            this.u_STAManagedList.Name = "u_STAManagedList";
            this.u_STAManagedList.ShowAddEditRemove = true;
            this.u_STAManagedList.ShowUpDown = true;
            this.u_STAManagedList.MoveDown += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_STAManagedList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditItem);
            this.u_STAManagedList.MoveUp += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_STAManagedList.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_STAManagedList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddItem);
            // 
            // u_UseForLoadBalancingCB
            // 
            resources.ApplyResources(this.u_UseForLoadBalancingCB, "u_UseForLoadBalancingCB");
            this.u_UseForLoadBalancingCB.Name = "u_UseForLoadBalancingCB";
            this.u_UseForLoadBalancingCB.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_BypassDurationLabel
            // 
            resources.ApplyResources(this.u_BypassDurationLabel, "u_BypassDurationLabel");
            this.u_BypassDurationLabel.Name = "u_BypassDurationLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_BypassDuration);
            this.Controls.Add(this.u_STAManagedList);
            this.Controls.Add(this.u_UseForLoadBalancingCB);
            this.Controls.Add(this.u_BypassDurationLabel);
            this.Name = "STASettingsLeaf";

            this.ResumeLayout(false);
        }
        #endregion

        #region DataChanged event handler

        private EventHandler DataChangedEvent;
        /// <summary>
        /// An event that clients can use to be notified when a visible control has changed due to user-interaction.
        /// </summary>
        [
        Category("Action"),
        Localizable(true),
        Description("Fires an event when a UI control value has changed by the user")
        ]
        public event EventHandler DataChanged
        {
            add { DataChangedEvent += value; }
            remove { DataChangedEvent -= value; }
        }

        /// <summary>
        /// The shared notification path for the picker, the check box, list moves and removes, and
        /// the Add and Edit handlers.
        /// </summary>
        private void PageDataChanged(object sender, System.EventArgs e)
        {
            if (DataChangedEvent != null)
                DataChangedEvent(sender, e);
        }

        /// <summary>
        /// Adapter that lets managed-list events reuse the plain EventArgs notification.
        /// </summary>
        private void PageDataChanged(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            PageDataChanged(sender, new EventArgs());
        }
        #endregion
    }
}

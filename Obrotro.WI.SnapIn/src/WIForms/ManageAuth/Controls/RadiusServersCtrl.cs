/*
 * Edits the RADIUS part of an explicit authentication setting: an ordered list of server
 * addresses, a load-balancing flag, how long a failed server is bypassed, and a request timeout.
 * PopulateFromData copies the model's RADIUS settings into the list, check box and duration
 * pickers, and UpdateConfiguration writes them back, rebuilding the server list from the list
 * items in display order. Add, Edit and Remove on the server list open the add or edit dialog or
 * drop the selected items, then go through PageDataChanged. Picker and check box changes also go
 * through PageDataChanged, which raises the public DataChanged event for the host page.
 */
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using System.Windows.Forms.Design;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    /// <summary>
    /// Panel for configuring the RADIUS servers used for authentication
    /// </summary>
    public class RadiusServersCtrl : UserControl
    {
        private System.Windows.Forms.Panel u_RadiusPanel;
        private System.Windows.Forms.Label u_timeoutLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_bypassDurationValue;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_timeoutValue;
        private System.Windows.Forms.Label u_bypassDurationLabel;
        private System.Windows.Forms.CheckBox u_loadBalLabel;
        private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.RadiusServers u_radiusServers;

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public RadiusServersCtrl()
        {
            // The designer code sets both pickers' Minimum to 0, so these assignments must come
            // after InitializeComponent to raise the lower bound to 1 and keep a zero timeout or
            // bypass duration out of the pickers.
            InitializeComponent();
            u_timeoutValue.SmallestUnit = DurationPicker.Unit.Seconds;
            u_timeoutValue.Minimum = 1;
            u_timeoutValue.Maximum = Int32.MaxValue;
            u_timeoutValue.SmallestUnit = DurationPicker.Unit.Seconds;

            u_bypassDurationValue.Minimum = 1;
            u_bypassDurationValue.Maximum = Int32.MaxValue;
        }
        #endregion

        #region page Methods

        /// <summary>
        /// Caller must pass an ExplicitAuth whose RADIUS settings are present; the control keeps no
        /// reference to it after filling the UI.
        /// </summary>
        internal void PopulateFromData(ExplicitAuth explicitAuth)
        {
            RADIUSAuth interfaceConfig = explicitAuth.RADIUS;

            // Clearing first lets this be called more than once without duplicating servers in the
            // list.
            u_radiusServers.ManagedList.Items.Clear();

            // Each ServiceAddress becomes one list item, in the same order as the model, so the
            // up/down ordering the user sees matches the stored order.
            foreach (ServiceAddress serverName in interfaceConfig.Servers)
            {
                u_radiusServers.ManagedList.Items.Add(new RadiusServerListViewItem(serverName));
            }

            // These control change events are wired to PageDataChanged, so filling the controls
            // can itself raise DataChanged.
            u_loadBalLabel.Checked = interfaceConfig.LoadBalancingEnabled;
            u_bypassDurationValue.Duration = interfaceConfig.FailedServerDuration;
            u_timeoutValue.Duration = interfaceConfig.RequestTimeout;
            UpdateControlStates();
        }

        /// <summary>
        /// The server list in the model is replaced wholesale rather than edited, so items removed
        /// in the UI disappear and the list order becomes the new model order.
        /// </summary>
        internal void UpdateConfiguration(AuthenticationConfiguration siteConfig, ExplicitAuth explicitAuth)
        {
            RADIUSAuth interfaceConfig = explicitAuth.RADIUS;
            ArrayList serverNames = new ArrayList();
            
            foreach(RadiusServerListViewItem item in u_radiusServers.ManagedList.Items)
            {
                // Each address is built by the RADIUS settings object from the item's host and
                // port.
                serverNames.Add(interfaceConfig.CreateServiceAddress(item.Host, item.Port));
            }

            interfaceConfig.Servers = serverNames;
            interfaceConfig.LoadBalancingEnabled = u_loadBalLabel.Checked;
            interfaceConfig.FailedServerDuration = u_bypassDurationValue.Duration;
            interfaceConfig.RequestTimeout = u_timeoutValue.Duration;   
        } 

        #endregion
       
        #region component designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadiusServersCtrl));
            this.u_RadiusPanel = new System.Windows.Forms.Panel();
            this.u_timeoutLabel = new System.Windows.Forms.Label();
            this.u_bypassDurationValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_timeoutValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_bypassDurationLabel = new System.Windows.Forms.Label();
            this.u_loadBalLabel = new System.Windows.Forms.CheckBox();
            this.u_radiusServers = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.RadiusServers();
            this.u_RadiusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_RadiusPanel
            // 
            this.u_RadiusPanel.Controls.Add(this.u_timeoutLabel);
            this.u_RadiusPanel.Controls.Add(this.u_bypassDurationValue);
            this.u_RadiusPanel.Controls.Add(this.u_timeoutValue);
            this.u_RadiusPanel.Controls.Add(this.u_bypassDurationLabel);
            this.u_RadiusPanel.Controls.Add(this.u_loadBalLabel);
            this.u_RadiusPanel.Controls.Add(this.u_radiusServers);
            resources.ApplyResources(this.u_RadiusPanel, "u_RadiusPanel");
            this.u_RadiusPanel.Name = "u_RadiusPanel";
            // 
            // u_timeoutLabel
            // 
            resources.ApplyResources(this.u_timeoutLabel, "u_timeoutLabel");
            this.u_timeoutLabel.Name = "u_timeoutLabel";
            // 
            // u_bypassDurationValue
            // 
            this.u_bypassDurationValue.CtxAccessibilityName = "";
            this.u_bypassDurationValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.Duration = 0;
            this.u_bypassDurationValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_bypassDurationValue, "u_bypassDurationValue");
            this.u_bypassDurationValue.Maximum = 2147483647;
            this.u_bypassDurationValue.Minimum = 0;
            this.u_bypassDurationValue.Name = "u_bypassDurationValue";
            this.u_bypassDurationValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_timeoutValue
            // 
            this.u_timeoutValue.CtxAccessibilityName = "";
            this.u_timeoutValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_timeoutValue.Duration = 0;
            this.u_timeoutValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_timeoutValue, "u_timeoutValue");
            this.u_timeoutValue.Maximum = 2147483647;
            this.u_timeoutValue.Minimum = 0;
            this.u_timeoutValue.Name = "u_timeoutValue";
            this.u_timeoutValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_timeoutValue.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_bypassDurationLabel
            // 
            resources.ApplyResources(this.u_bypassDurationLabel, "u_bypassDurationLabel");
            this.u_bypassDurationLabel.Name = "u_bypassDurationLabel";
            // 
            // u_loadBalLabel
            // 
            this.u_loadBalLabel.Checked = true;
            this.u_loadBalLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_loadBalLabel.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            resources.ApplyResources(this.u_loadBalLabel, "u_loadBalLabel");
            this.u_loadBalLabel.Name = "u_loadBalLabel";
            // 
            // u_radiusServers
            // 
            resources.ApplyResources(this.u_radiusServers, "u_radiusServers");
            this.u_radiusServers.Name = "u_radiusServers";
            this.u_radiusServers.ShowAddEditRemove = true;
            this.u_radiusServers.ShowUpDown = true;
            this.u_radiusServers.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Edit);
            this.u_radiusServers.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Remove);
            this.u_radiusServers.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_radiusServers_Add);
            // 
            // RadiusServersCtrl
            // 
            this.Controls.Add(this.u_RadiusPanel);
            this.Name = "RadiusServersCtrl";
            resources.ApplyResources(this, "$this");
            this.u_RadiusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region private methods

        #region accessibility
        /// <summary>
        /// Copies each label's text, trimmed by the helper, into the matching picker's
        /// accessibility name so screen readers announce the picker by its label.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_timeoutValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_timeoutLabel.Text);
            u_bypassDurationValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_bypassDurationLabel.Text);

        }
        #endregion
        private void UpdateControlStates()
        {

        }

        #region events
        /// <summary>
        /// Handles the list's Add button; the list is capped at 512 servers, and at the cap only a
        /// warning is shown.
        /// </summary>
        private void u_radiusServers_Add(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            if (e.ManagedList.Items.Count == 512)
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_ReachesRadiusServersMax_Message);
            }
            else
            {
                // create empty listviewitem
                RadiusServerListViewItem lvi = new RadiusServerListViewItem("", 1812);
                AddRadiusServerForm arsf = new AddRadiusServerForm(e.ManagedList, lvi);

                // Owning the dialog by the parent form keeps it tied to that window while
                // ShowDialog blocks.
                ParentForm.AddOwnedForm(arsf);
                DialogResult dr = arsf.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // The new item is built from the dialog's Host and Port, with Port converted
                    // by Convert.ToInt32; on Cancel nothing is added.
                    u_radiusServers.ManagedList.Items.Add(new RadiusServerListViewItem(arsf.Host, Convert.ToInt32(arsf.Port)));
                    e.Handled = true;
                }
            }

            // Runs on every path, including Cancel and the 512 limit, so DataChanged is raised
            // even when the list did not change.
            PageDataChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Editing needs exactly one selected item; with none or several selected no dialog opens.
        /// No values are copied back here, since the selected item itself is handed to the dialog.
        /// </summary>
        private void u_radiusServers_Edit(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                RadiusServerListViewItem item = (RadiusServerListViewItem)e.ManagedList.SelectedItems[0];
                EditRadiusServerForm ersf = new EditRadiusServerForm(e.ManagedList, item);
                ParentForm.AddOwnedForm(ersf);
                DialogResult dr = ersf.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    e.Handled = true;
                }
            }

            PageDataChanged(sender, new EventArgs());
        }


        /// <summary>
        /// Removes every selected item at once, then reports the change and marks the request
        /// handled.
        /// </summary>
        private void u_radiusServers_Remove(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            u_radiusServers.RemoveSelectedItems();
            PageDataChanged(sender, new EventArgs());
            e.Handled = true;
        }


        /// <summary>
        /// Events to notify when a data has changed in teh UI
        /// </summary>
        [Category("Action"), Localizable(true),
        Description("Fires an event when a UI control value has changed by the user")]
        public event EventHandler DataChanged;

        /// <summary>
        /// DataChanged is checked for null because no subscriber may be attached; the sender is
        /// passed through unchanged from the control that changed.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
            UpdateControlStates();
        }
        #endregion
        #endregion
    }
}

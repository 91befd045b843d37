/*
 * A user control that edits one farm item's bypass duration, load-balance flag and ordered server
 * list, plus a small type that wraps the three XML service transports with display names.
 * Assigning FarmItem copies the item's values into the controls, and the owner then calls
 * ValidateInput and UpdateConfiguration, which write the values back into that same item, so
 * FarmItem has to be set before either call. The list's Add and Edit events open owned address
 * dialogs that receive the current entries, and the list changes only when a dialog returns OK.
 */
namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	using System;
	using System.Collections.Specialized;
	using System.Web;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Obrotro.WI.SnapIn.Util;
	using Obrotro.WI.SnapIn.Resources;
	using Obrotro.WI.SnapIn.Forms.Controls;
	using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;

	using Obrotro.WI.ConfigModel.Routing.Server;

	/// <summary>
	/// Summary description for ServersCtrl.
	/// </summary>
	[UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public class ServersCtrl : System.Windows.Forms.UserControl
    {
        //PNA Specific Variables

        private FarmListViewItem m_FarmItem;
        /// <summary>
        /// The text of this label also becomes the duration picker's accessible name.
        /// </summary>
        private System.Windows.Forms.Label u_bypassDurationLabel;
        /// <summary>
        /// A check box despite its name; its state is the farm's load-balance flag, and it starts
        /// checked until data is loaded.
        /// </summary>
        private System.Windows.Forms.CheckBox u_loadBalLabel;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The order of items here is the order written back to XMLServers, and ShowUpDown lets the
        /// user change that order.
        /// </summary>
        private AERUDManagedListView  u_ServersList;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_bypassDurationValue;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor for Servers control;
        /// </summary>
        public ServersCtrl()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        #region Public Property

        /// <summary>
        /// Setter only: each assignment reloads every control from the new item, dropping edits
        /// that have not been written back.
        /// </summary>
        internal FarmListViewItem FarmItem
        {
            set
            {
                m_FarmItem = value;
                PopulateFromData();
            }
        }

        #endregion

        /// <summary>
        /// Runs after InitializeComponent because the label text it copies is applied from
        /// resources there.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_bypassDurationValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_bypassDurationLabel.Text);
        }

        private void PopulateFromData()
        {
            // The designer sets a minimum of 0, but once a farm is loaded the duration must be at
            // least one minute and at most Int32.MaxValue minutes.
            u_bypassDurationValue.SmallestUnit = DurationPicker.Unit.Minutes;
            u_bypassDurationValue.Minimum = 1;
            u_bypassDurationValue.Maximum = Int32.MaxValue;
            u_bypassDurationValue.Duration = m_FarmItem.BypassDuration;

            u_loadBalLabel.Checked = m_FarmItem.LoadBalance;
            
            // Cleared first so that assigning FarmItem again replaces the servers instead of
            // appending to them.
            u_ServersList.ManagedList.Items.Clear();
            foreach (string server in m_FarmItem.XMLServers)
            {
                u_ServersList.ManagedList.Items.Add(server);
            }
        }
        
        internal bool ValidateInput()
        {
            bool inputOK = true;
           
            // Only an empty list is rejected here; duplicate or badly formed entries are not
            // checked by this method.
            if (this.u_ServersList.ManagedList.Items.Count == 0)
            {
                //At least one server required
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_ServerRequired_Message);
                inputOK = false;
            }

            return inputOK;
        }

        internal void UpdateConfiguration()
        {
            // Writes all three values back unconditionally, so calling this without a passing
            // ValidateInput can store an empty server list.
            m_FarmItem.BypassDuration = this.u_bypassDurationValue.Duration;
            m_FarmItem.LoadBalance = u_loadBalLabel.Checked;

            // A new collection is built in list order and assigned whole, so for example entries
            // a, b reordered to b, a give XMLServers b, a.
            StringCollection sc = new StringCollection();

            foreach (ListViewItem lvi in this.u_ServersList.ManagedList.Items)
            {
                sc.Add(lvi.Text);
            }

            m_FarmItem.XMLServers = sc;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServersCtrl));
            this.u_bypassDurationLabel = new System.Windows.Forms.Label();
            this.u_loadBalLabel = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_bypassDurationValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_ServersList = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            resources.ApplyResources(this.u_loadBalLabel, "u_loadBalLabel");
            this.u_loadBalLabel.Name = "u_loadBalLabel";
            //
            // panel1
            //
            this.panel1.Controls.Add(this.u_bypassDurationValue);
            this.panel1.Controls.Add(this.u_bypassDurationLabel);
            this.panel1.Controls.Add(this.u_loadBalLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            //
            // u_bypassDurationValue
            //
            this.u_bypassDurationValue.CtxAccessibilityName = null;
            this.u_bypassDurationValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_bypassDurationValue.Duration = 0;
            resources.ApplyResources(this.u_bypassDurationValue, "u_bypassDurationValue");
            this.u_bypassDurationValue.Maximum = 2147483647;
            this.u_bypassDurationValue.Minimum = 0;
            this.u_bypassDurationValue.Name = "u_bypassDurationValue";
            this.u_bypassDurationValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            //
            // u_ServersList
            //
            resources.ApplyResources(this.u_ServersList, "u_ServersList");
            this.u_ServersList.Name = "u_ServersList";
            this.u_ServersList.ShowUpDown = true;
            this.u_ServersList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditServer);
            this.u_ServersList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddServer);
            //
            // ServersCtrl
            //
            this.Controls.Add(this.u_ServersList);
            this.Controls.Add(this.panel1);
            this.Name = "ServersCtrl";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Event Handlers

        private void AddServer(object sender, ItemManagementEventArgs e)
        {
            // The dialog gets the current entries and an empty starting address; ParentForm must
            // be set, so the control has to be on a form when this runs.
            AddServerForm form = new AddServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            ParentForm.AddOwnedForm(form);

            if (form.ShowDialog() == DialogResult.OK)
            {
                this.u_ServersList.ManagedList.Items.Add(form.Address);
                // Handled is set only on OK; on cancel the list stays as it was.
                e.Handled = true;
            }
        }

        private void EditServer(object sender, ItemManagementEventArgs e)
        {
            // Editing works only with exactly one selected item; with none or several this handler
            // does nothing.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                //Get the string from list.
                ListViewItem item = e.ManagedList.SelectedItems[0];

                EditServerForm form = new EditServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), item.Text);
                ParentForm.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The entry is changed in place, so its position in the list, and the server
                    // order, is kept.
                    item.Text = form.Address;
                    e.Handled = true;
                }
            }
        }
        #endregion
    }

    #region Helper Classes

    /// <summary>
    /// String typesafe enum
    /// </summary>
    public class XMLTransportType
    {
        /// <summary>
        /// The private constructor makes these three fields the only instances, so they can be
        /// compared by reference.
        /// </summary>
        public static readonly XMLTransportType Http = new XMLTransportType(XMLServiceTransport.HTTP);
        public static readonly XMLTransportType Https = new XMLTransportType(XMLServiceTransport.HTTPS);
        public static readonly XMLTransportType SslRelay = new XMLTransportType(XMLServiceTransport.SSL_RELAY);
        
        private XMLServiceTransport m_TransportType;

        private XMLTransportType(XMLServiceTransport type)
        {
            m_TransportType = type;
        }

        public XMLServiceTransport TransportType
        {
            get { return m_TransportType; }
        }

        /// <summary>
        /// xmlType starts as Http, so a transport value outside the three cases maps to Http.
        /// </summary>
        public static XMLTransportType FromXMLServiceTransport(XMLServiceTransport type)
        {
            XMLTransportType xmlType = XMLTransportType.Http;

            switch (type)
            {
                case XMLServiceTransport.HTTP:
                    xmlType = XMLTransportType.Http;
                    break;
                case XMLServiceTransport.HTTPS:
                    xmlType = XMLTransportType.Https;
                    break;
                case XMLServiceTransport.SSL_RELAY:
                    xmlType = XMLTransportType.SslRelay;
                    break;
            }

            return xmlType;
        }

        /// <summary>
        /// Every instance wraps one of the three transports, so each falls into a case and gets its
        /// localized name.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;

            switch (m_TransportType)
            {
                case XMLServiceTransport.HTTP:
                    result = Strings.WIForms_ManageFarms_XMLServiceTransport_HTTP;
                    break;
                case XMLServiceTransport.HTTPS:
                    result = Strings.WIForms_ManageFarms_XMLServiceTransport_HTTPS;
                    break;
                case XMLServiceTransport.SSL_RELAY:
                    result = Strings.WIForms_ManageFarms_XMLServiceTransport_SSLRELAY;
                    break;
            }

            return result;
        }
    }
    #endregion
}

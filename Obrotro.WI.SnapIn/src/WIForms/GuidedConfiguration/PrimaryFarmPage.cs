/*
 * Collects a farm name, an ordered list of server addresses and XML transport settings for the
 * first farm of a new site, then writes them into the site's configuration. Typing a name, and
 * every add, edit or remove in the server list, re-runs UpdateControlStates, so Next and Finish
 * stay enabled only while the trimmed name is non-empty and at least one server is listed. On
 * Forward or Finish, PageValidate checks the farm name first and then the transport chooser's own
 * input. AddPageSummary and UpdateConfiguration both read the live control values, and
 * UpdateConfiguration gives the configuration a single farm with one connection per listed server.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using NavigationType=Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.WIForms.ManageFarms;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Page for enterring the parameters of the primary farm during the 
    /// creation of a new site.
    /// </summary>
    public class PrimaryFarmPage : Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PageBase, IPageSummary
    {
        // Member Variables
        private SiteType m_SiteType;

		#region Controls
		protected System.Windows.Forms.Label u_FarmNameLabel;
        protected System.Windows.Forms.TextBox u_FarmName;
        private Panel u_SettingsPanel;
        private Panel u_ServersPanel;
        /// <summary>
        /// Each item's Text is a server address, and list order is the order used in the summary
        /// and in the created connections.
        /// </summary>
        private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView u_ServersList;

        /// <summary>
        /// Supplies port, transport and SSL relay port, with designer defaults of port 80, relay
        /// port 443 and HTTP.
        /// </summary>
        private XMLTransportChooser u_xmlTransportChooser;

		#endregion 
		#region Empty Constructor
		/// <summary>
		/// Parameterless constructor for the designer; being private, callers outside the class
		/// must use the constructor that takes a site type.
		/// </summary>
		private PrimaryFarmPage()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // Must follow InitializeComponent, because the label's text that becomes the
            // accessible name is applied from resources there.
            MaintainAccessibility();
        }

        public PrimaryFarmPage(SiteType siteType) 
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            MaintainAccessibility();

            m_SiteType = siteType;
        }

		#endregion
		#region PageValidate

		/// <include file='snapin.doc.xml' path='doc/class[@name="PrimaryFarmPage"]/method[@name="PageValidate"]/*' />
        public override bool PageValidate(NavigationType navigation)
        {
            bool retVal = true;

            // Only Forward and Finish validate; Back and any other navigation return true, so the
            // user can leave with invalid input.
            switch (navigation)
            {
                case NavigationType.Forward:
                case NavigationType.Finish:
                    {
                        retVal = ValidateInput();
                    }
                    break;
            }
            
            return retVal;
        }

		#endregion 
		#region CurrentPageActivate

        /// <include file='snapin.doc.xml' path='doc/class[@name="PrimaryFarmPage"]/method[@name="PageActivate"]/*' />

        public override void PageActivate(NavigationType navigation)
        {
            switch (navigation)
            {
                case NavigationType.Forward:
                    {
                        // Refreshes Next and Finish on entry so they reflect this page's current
                        // name and server list rather than the host's earlier state.
                        UpdateControlStates();

                        if (HostDialog != null)
                        {
                            // A direct cast, so a host dialog that is not a WizardBase throws
                            // InvalidCastException here.
                            WizardBase wizBase = (WizardBase)HostDialog;
                            // Set on every forward entry; entering by Back leaves the flag
                            // unchanged.
                            wizBase.RequiresConfirmation = true;
                        }
                    }
                    break;
            }
        }

        #endregion
        #region Cleanup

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

		#endregion
		#region Designer Generated Code
		//NOTE TO DEVELOPERS - If you add / remove items make sure to change the MaintainAccessibility() method

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrimaryFarmPage));
            this.u_FarmNameLabel = new System.Windows.Forms.Label();
            this.u_FarmName = new System.Windows.Forms.TextBox();
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_ServersPanel = new System.Windows.Forms.Panel();
            this.u_xmlTransportChooser = new Obrotro.WI.SnapIn.WIForms.Controls.XMLTransportChooser();
            this.u_ServersList = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_SettingsPanel.SuspendLayout();
            this.u_ServersPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_FarmNameLabel
            // 
            resources.ApplyResources(this.u_FarmNameLabel, "u_FarmNameLabel");
            this.u_FarmNameLabel.Name = "u_FarmNameLabel";
            // 
            // u_FarmName
            // 
            resources.ApplyResources(this.u_FarmName, "u_FarmName");
            this.u_FarmName.Name = "u_FarmName";
            this.u_FarmName.TextChanged += new System.EventHandler(this.u_FarmName_TextChanged);
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_ServersPanel);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_ServersPanel
            // 
            this.u_ServersPanel.Controls.Add(this.u_xmlTransportChooser);
            this.u_ServersPanel.Controls.Add(this.u_ServersList);
            resources.ApplyResources(this.u_ServersPanel, "u_ServersPanel");
            this.u_ServersPanel.Name = "u_ServersPanel";
            // 
            // u_xmlTransportChooser
            // 
            this.u_xmlTransportChooser.AlternatePortName = null;
            resources.ApplyResources(this.u_xmlTransportChooser, "u_xmlTransportChooser");
            this.u_xmlTransportChooser.Name = "u_xmlTransportChooser";
            this.u_xmlTransportChooser.Port = 80;
            this.u_xmlTransportChooser.SSLRelayPort = 443;
            this.u_xmlTransportChooser.TransportType = Obrotro.WI.ConfigModel.Routing.Server.XMLServiceTransport.HTTP;
            // 
            // u_ServersList
            // 
            resources.ApplyResources(this.u_ServersList, "u_ServersList");
            this.u_ServersList.Name = "u_ServersList";
            this.u_ServersList.ShowAddEditRemove = true;
            this.u_ServersList.ShowUpDown = true;
            this.u_ServersList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ServersList_Edit);
            this.u_ServersList.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ServersList_Remove);
            this.u_ServersList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_ServersList_Add);
            // 
            // PrimaryFarmPage
            // 
            this.Controls.Add(this.u_FarmNameLabel);
            this.Controls.Add(this.u_FarmName);
            this.Controls.Add(this.u_SettingsPanel);
            this.Name = "PrimaryFarmPage";
            this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            resources.ApplyResources(this, "$this");
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_ServersPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

		#region MaintainAccessibility

        private void MaintainAccessibility()
        {
            u_FarmName.AccessibleName = UIStringsHelper.TrimAccessibleName(u_FarmNameLabel.Text);
        }

		#endregion
		#region ValidateInput

        private bool ValidateInput()
        {
            bool retVal = true;

            // A bad name shows a warning and returns false without asking the transport chooser,
            // so at most one problem is reported per attempt.
            if (!Validator.IsValidFarmName(u_FarmName.Text))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_InvalidFarmName_Message);
                retVal = false;
            }

            if (retVal == true)
            {
                retVal = u_xmlTransportChooser.ValidateInput();
            }

            return retVal;
        }

		#endregion
		#region UpdateControlStates

        private void UpdateControlStates()
        {
            // Whitespace-only input such as "   " counts as empty and keeps both buttons disabled.
            bool enableFarm = !UIStringsHelper.IsTrimmedEmpty(u_FarmName.Text);
            bool enableList = (u_ServersList.ManagedList.Items.Count > 0);

            if (HostDialog != null)
            {
                bool enableNextFinish = enableFarm && enableList;
                // Both buttons get the same value; for example, name "Farm1" with zero servers
                // gives false for Next and Finish alike.
                HostDialog.EnableButton(Forms.Controls.PropertyEditor.EditorButton.Next, enableNextFinish);
                HostDialog.EnableButton(Forms.Controls.PropertyEditor.EditorButton.Finish, enableNextFinish);
            }
        }

		#endregion
		#region u_FarmName_TextChanged

        private void u_FarmName_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        #endregion
        #region  u_ServersList Handling

        private void u_ServersList_Add(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {

            // The form receives the addresses already listed and an empty initial address.
            var  form = new AddServerForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            // Owned by the parent form, so it stays above that form while shown.
            ParentForm.AddOwnedForm(form);

            if (form.ShowDialog() == DialogResult.OK)
            {
                // The address is appended at the end; Handled is set only on OK, so a cancelled
                // dialog leaves it as it was.
                u_ServersList.ManagedList.Items.Add(form.Address);
                e.Handled = true;
            }

            // Runs whether or not the dialog was accepted.
            UpdateControlStates();
        }

        private void u_ServersList_Edit(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Editing needs exactly one selected item; with zero or several selected nothing is
            // edited, but the buttons are still refreshed.
            if (e.ManagedList.SelectedItems.Count == 1)
            {
                var  servers = e.ManagedList.SelectedItems[0] as System.Windows.Forms.ListViewItem;

                var form = new EditServerForm(
                                                 UIStringsHelper.ToStringCollection(e.ManagedList),
                                                 servers.Text);
                ParentForm.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Replaces the item's text in place, keeping its position in the list.
                    servers.Text = form.Address;
                    e.Handled = true;
                }
            }

            UpdateControlStates();
        }

        private void u_ServersList_Remove(object sender, Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // No confirmation is asked, and Handled is set even when nothing was selected.
            u_ServersList.RemoveSelectedItems();
            e.Handled = true;
            UpdateControlStates();
        }

		#endregion
		
		#region Members

        public void AddPageSummary(SummaryBox box)
        {
            box.AddEntry(Strings.WIForms_CreateSiteSummary_FarmName, u_FarmName.Text);

            var  servers = new System.Text.StringBuilder();
            const string serverSeparator = "; ";

            // Puts the separator only between entries; servers a, b and c give "a; b; c", and an
            // empty list gives an empty entry.
            bool isFirst = true;
            foreach (System.Windows.Forms.ListViewItem listItem in u_ServersList.ManagedList.Items)
            {
                if (!isFirst)
                {
                    servers.Append(serverSeparator);
                }
                servers.Append(listItem.Text);
                isFirst = false;
            }
            box.AddEntry(Strings.WIForms_CreateSiteSummary_XMLServices, servers.ToString());
            box.AddEntry(Strings.WIForms_CreateSiteSummary_XMLPort, u_xmlTransportChooser.Port.ToString());
            {
                XMLTransportType transport = XMLTransportType.FromXMLServiceTransport(u_xmlTransportChooser.TransportType);
                box.AddEntry(Strings.WIForms_CreateSiteSummary_XMLTransport, transport.ToString());
                // The SSL relay port line is added only when the transport is SSL_RELAY.
                if (u_xmlTransportChooser.TransportType == XMLServiceTransport.SSL_RELAY)
                {
                    box.AddEntry(Strings.WIForms_CreateSiteSummary_XMLSSLRelayPort, u_xmlTransportChooser.SSLRelayPort.ToString());
                }
            }
        }

        /// <include file='snapin.doc.xml' path='doc/class[@name="PrimaryFarmPage"]/method[@name="UpdateConfiguration"]/*' />
        
        public void UpdateConfiguration(Configuration config)
        {
            // Assigned to config.MPSFarmConfigs at the end, holding only the one farm created
            // here.
            System.Collections.IList farmConfigs = new System.Collections.ArrayList(1);
            MPSFarmConfig cfg = config.CreateMPSFarmConfig();
            farmConfigs.Add(cfg);

            // Get the name
            cfg.Name = u_FarmName.Text;

            // Get the connection settings
            int port = u_xmlTransportChooser.Port;
            XMLServiceTransport transport = u_xmlTransportChooser.TransportType;

            System.Collections.IList connections = new System.Collections.ArrayList();

            // One connection per listed server, in list order, all sharing one port and transport;
            // two servers on port 8080 give two connections on 8080.
            foreach (System.Windows.Forms.ListViewItem li in u_ServersList.ManagedList.Items)
            {
                MPSConnectionConfig connection = cfg.CreateMPSConnectionConfig(li.Text);
                connection.Port = port;
                connection.Transport = transport;
                // The relay port is stored only when the chooser reports SSL relay in use;
                // otherwise SSLRelayPort keeps whatever CreateMPSConnectionConfig set.
                if (u_xmlTransportChooser.IsUsingSSLRelay)
                {
                    connection.SSLRelayPort = u_xmlTransportChooser.SSLRelayPort;
                }
                connections.Add(connection);
            }
            cfg.Connections = connections;

            // Assigned last, once the farm's name and connections are filled in.
            config.MPSFarmConfigs = farmConfigs;
        }

		#endregion
    } // Class : PrimaryFarmPage
} // Namespace : GuidedConfiguration

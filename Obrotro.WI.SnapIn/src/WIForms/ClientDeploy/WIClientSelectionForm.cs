/*
 * Shows the deployment client methods allowed under the configured authentication point as a
 * checkbox list, and writes each method's enabled flag back into the remote client deployment
 * configuration. On load, the local, Java and RDP ClientMethod objects in AllClientsCollection are
 * filled from the configuration, and those that pass IsSupportedClient become list items. Each
 * check change updates its ClientMethod and rewrites the configuration at once, so the properties
 * dialog, which gets the same configuration object, sees the current choices. Both closing with OK
 * and opening properties require at least one supported method to be enabled.
 */
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Property;

namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy
{
	public class WIClientSelectionForm : BasicForm
	{
		/// <summary>
		/// Holds the local, Java and RDP ClientMethod objects. IsSupportedClient compares against
		/// them by reference, and list items are expected to carry these same objects in Tag.
		/// </summary>
		private ClientsCollection AllClientsCollection = new ClientsCollection();

		private System.Windows.Forms.Button u_propertiesButton;
		private Obrotro.WI.ConfigModel.Configuration m_Config;
		private string m_siteName;
		private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText assistiveText;
		private System.Windows.Forms.Label u_methodsListLabel;
		private System.Windows.Forms.GroupBox u_ClientsGroupBox;
		private System.Windows.Forms.ListView u_availableClientsList;
		private System.ComponentModel.IContainer components;

		public WIClientSelectionForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="siteName"></param>
		/// <param name="config"></param>
        public WIClientSelectionForm(string siteName, Obrotro.WI.ConfigModel.Configuration config)
            : this()
		{
            // The configuration has to be set before the form loads, because OnLoad reads it
            // through PopulateFromData and IsSupportedClient.
            this.m_Config = config;
            this.Text = UIStringsHelper.CreateWindowTitle(this.Text, siteName);
			m_siteName = siteName;
		}

		#region Properties

		private RemoteClientDeploymentConfiguration RemoteClientConfig
		{
			get 
			{
				return m_Config.ApplicationDeployment.RemoteClientDeploymentConfiguration;				
			}
		}


		private void PopulateFromData()
		{
			// Clears first so that a repeat call does not duplicate rows.
			u_availableClientsList.Items.Clear();
			RemoteClientDeploymentConfiguration rmConfig = AppDeployConfig.RemoteClientDeploymentConfiguration;

			// Each method copies its state from its own section of the configuration before the
			// support filter runs.
			AllClientsCollection.LocalClient.PopulateFromData(rmConfig.LocalICAClientConfig);
			AllClientsCollection.JavaClient.PopulateFromData(rmConfig.JavaClientConfig);
			AllClientsCollection.RdpClient.PopulateFromData(rmConfig.RDPWebClientConfig);

			ArrayList supportedMethods = new ArrayList();
			// Unsupported methods get no row, so the user can neither see nor change them here.
			foreach ( ClientMethod method in AllClientsCollection )
			{
				if ( IsSupportedClient(method) )
				{
					supportedMethods.Add(new ClientMethodListViewItem(method) );
				}
			}

			ClientMethodListViewItem[] lvs = new ClientMethodListViewItem[supportedMethods.Count];
			lvs = (ClientMethodListViewItem[])supportedMethods.ToArray(typeof(ClientMethodListViewItem));
			
			u_availableClientsList.Items.AddRange( lvs );
			// Selecting the first row needs at least one row to exist. IsSupportedClient never
			// rejects the local client.
			u_availableClientsList.Items[0].Selected = true;

			//Set current focus to the list
			this.ActiveControl = this.u_availableClientsList;
		}

		private ApplicationDeploymentConfiguration AppDeployConfig
		{
			get { return m_Config.ApplicationDeployment; }
		}



		private void UpdateControlStates()
		{
		}

		/// <summary>
		/// Requires at least one supported client enabled; hidden unsupported clients are not
		/// counted, since UpdateConfiguration clears them.
		/// </summary>
		private bool ValidateInput()
		{
            bool isValid = true;

			//Check at least one client is selected
			if ( EnabledClientsCount() == 0 ) {
                MessageBoxHelper.WarningBox(Resources.Strings.MessageBox_ClientDeploy_NoClientSelected_Message);
                isValid = false;
			}

			return isValid;            
		}


		/// <summary>
		/// Counts methods that are both enabled and supported. For example, with a web server auth
		/// point and only RDP enabled, RDP fails IsSupportedClient and the count is 0, so
		/// ValidateInput warns.
		/// </summary>
		private int EnabledClientsCount()
		{
			int num = 0;
			foreach (ClientMethod method in AllClientsCollection)
			{
				if (method.Enabled && IsSupportedClient(method)) num ++;
			}
			return num;
		}


		/// <summary>
		/// Unsupported methods are forced off first, so the three values copied at the end never
		/// enable a method this form hides.
		/// </summary>
		private void UpdateConfiguration()
		{
			// Reset all unsupported (should not maintain the same state as that of supported ones)
			foreach (ClientMethod method in AllClientsCollection)
			{
				if (!IsSupportedClient(method)) method.Enabled = false;
			}
			foreach (ListViewItem lvi in u_availableClientsList.Items)
			{
				ClientMethod method = (ClientMethod)lvi.Tag;
				RemoteClientConfig.LocalICAClientConfig.Enabled = lvi.Checked;
			}
			
			// The configuration takes its final values from the ClientMethod objects, which the
			// ItemCheck handler keeps in step with the checkboxes.
			RemoteClientConfig.LocalICAClientConfig.Enabled = AllClientsCollection.LocalClient.Enabled;
			RemoteClientConfig.JavaClientConfig.Enabled = AllClientsCollection.JavaClient.Enabled;
			RemoteClientConfig.RDPWebClientConfig.Enabled = AllClientsCollection.RdpClient.Enabled;
		}


		private bool Commit()
		{
			return true;
		}
		#endregion

		/// <summary>
		/// 
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIClientSelectionForm));
			this.u_propertiesButton = new System.Windows.Forms.Button();
			this.assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
			this.u_methodsListLabel = new System.Windows.Forms.Label();
			this.u_ClientsGroupBox = new System.Windows.Forms.GroupBox();
			this.u_availableClientsList = new System.Windows.Forms.ListView();
			this.u_ClientsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_propertiesButton
			// 
			resources.ApplyResources(this.u_propertiesButton, "u_propertiesButton");
			this.u_propertiesButton.Name = "u_propertiesButton";
			this.u_propertiesButton.UseVisualStyleBackColor = true;
			this.u_propertiesButton.Click += new System.EventHandler(this.u_properties_Click);
			// 
			// assistiveText
			// 
			resources.ApplyResources(this.assistiveText, "assistiveText");
			this.assistiveText.Name = "assistiveText";
			// 
			// u_methodsListLabel
			// 
			resources.ApplyResources(this.u_methodsListLabel, "u_methodsListLabel");
			this.u_methodsListLabel.Name = "u_methodsListLabel";
			// 
			// u_ClientsGroupBox
			// 
			this.u_ClientsGroupBox.Controls.Add(this.u_propertiesButton);
			this.u_ClientsGroupBox.Controls.Add(this.assistiveText);
			resources.ApplyResources(this.u_ClientsGroupBox, "u_ClientsGroupBox");
			this.u_ClientsGroupBox.Name = "u_ClientsGroupBox";
			this.u_ClientsGroupBox.TabStop = false;
			// 
			// u_availableClientsList
			// 
			resources.ApplyResources(this.u_availableClientsList, "u_availableClientsList");
			this.u_availableClientsList.CheckBoxes = true;
			this.u_availableClientsList.HideSelection = false;
			this.u_availableClientsList.MultiSelect = false;
			this.u_availableClientsList.Name = "u_availableClientsList";
			this.u_availableClientsList.UseCompatibleStateImageBehavior = false;
			this.u_availableClientsList.View = System.Windows.Forms.View.List;
			this.u_availableClientsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.u_availableClientsList_ItemCheck);
			// 
			// WIClientSelectionForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_availableClientsList);
			this.Controls.Add(this.u_ClientsGroupBox);
			this.Controls.Add(this.u_methodsListLabel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
			this.Name = "WIClientSelectionForm";
			this.Controls.SetChildIndex(this.u_methodsListLabel, 0);
			this.Controls.SetChildIndex(this.u_ClientsGroupBox, 0);
			this.Controls.SetChildIndex(this.u_availableClientsList, 0);
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.u_ClientsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion		

		#region Event Handlers

        ///<summary>
        ///Handles OnLoad event of the dialog
        ///</summary>
        ///<param name="e">Event data</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			PopulateFromData();
		}

        ///<summary>
        ///Handles Click event of the properties button
        ///</summary>
        ///<param name="sender">Event source</param>
        ///<param name="e">Event data</param>
		private void u_properties_Click(object sender, System.EventArgs e)
		{

			// Validation runs before the properties dialog opens, so that dialog is shown only
			// while at least one supported method is enabled.
			if (ValidateInput())
			{
                WIClientDeployProperty frm = new WIClientDeployProperty(m_siteName, this.m_Config);
                this.AddOwnedForm(frm);
                frm.ShowDialog();
			}

		}

		/// <summary>
		/// Because this form is not a regular modal dialog, thus we need to validate the input explicitly
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
            base.OnClosing(e);

			// Only an OK close is validated. On failure e.Cancel keeps the form open.
			if (DialogResult == DialogResult.OK)
			{
				bool valid = ValidateInput();
				e.Cancel = ! valid;
				if( valid )
				{
                    UpdateConfiguration();
				}
				
			}
				
		}

        ///<summary>
        ///Handles ItemCheck event of the client list.
        ///</summary>
        ///<param name="sender">Event source</param>
        ///<param name="e">Event data</param>
        private void u_availableClientsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // A negative index is ignored.
            if (e.Index >= 0)
            {
                ClientMethodListViewItem lvi = (ClientMethodListViewItem)this.u_availableClientsList.Items[e.Index];
                ClientMethod method = (ClientMethod)lvi.Tag;
                // NewValue is the state the box is about to take, since ItemCheck fires before
                // Checked changes.
                bool checkedFlag = e.NewValue == CheckState.Checked;

                // Setting lvi.Checked below raises ItemCheck again. By then method.Enabled already
                // matches, so this guard keeps the second call from recursing.
                if (method.Enabled != checkedFlag)
                {
                    method.Enabled = checkedFlag;

                    lvi.Checked = checkedFlag;

                    // Writes the change into the configuration straight away rather than waiting
                    // for OK.
                    UpdateConfiguration();
                }

                lvi.Selected = true;
            }
        }

		#endregion

		/// <summary>
		/// Check whether it's a supported client according current configuration.
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
        public bool IsSupportedClient(ClientMethod client)
        {
            // Example: an ADFS auth point leaves only the local client supported, a federated or
            // web server one rejects only RDP, and any other allows all three. ADFS is tested
            // first, so it wins when more than one flag is true.
            bool isADFS         = AuthPoint.IsADFS(this.m_Config.AuthenticationConfiguration.AuthPoint);
            bool isFederated    = AuthPoint.IsFederated(this.m_Config.AuthenticationConfiguration.AuthPoint);
            bool isWeb          = AuthPoint.IsWebServer(this.m_Config.AuthenticationConfiguration.AuthPoint);
            
            bool supportedFlag = true;

            if (isADFS)
            {
                if (client == AllClientsCollection.JavaClient || client == AllClientsCollection.RdpClient)
                    supportedFlag = false;
            }
            else if (isFederated || isWeb)
            {
                if (client == AllClientsCollection.RdpClient)
                    supportedFlag = false;
            }

            return supportedFlag;
        }
    }
}

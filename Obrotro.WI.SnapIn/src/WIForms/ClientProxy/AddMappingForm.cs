/*
 * Edits one client subnet to proxy mapping held in a ClientProxyListViewItem. The item's address
 * and mask fill two IP text boxes, and ProxySpecCtrl fills the proxy section. Closing with OK
 * validates the address, then the mask, then the proxy settings, stopping at the first failure
 * with a warning and keeping the dialog open. Only when all three pass are the parsed values and
 * proxy settings written back into the same item, which the caller then uses; a cancelled dialog
 * leaves the item unchanged.
 */
using System;
using System.Windows.Forms;
using System.Net;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
	/// <summary>
	/// Summary description for AddMappingForm.
	/// </summary>
	public class AddMappingForm : BasicForm
	{
		/// <summary>
		/// Set by ValidateInput and read by UpdateConfiguration, so they hold meaningful values
		/// only right after a successful validation.
		/// </summary>
		private IPAddress m_ValidatedAddress = null;
		private IPAddress m_ValidatedMask = null;
		private ClientProxyListViewItem m_LVI = null;
		private ListView m_View = null;	
		private Obrotro.WI.ConfigModel.Configuration m_config = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox u_clientSubnet;
        private Obrotro.WI.SnapIn.Forms.Controls.TextBoxIpAddress u_MaskValue;
        private Obrotro.WI.SnapIn.Forms.Controls.TextBoxIpAddress u_AddressValue;
        private System.Windows.Forms.Label u_maskLabel;
        private System.Windows.Forms.GroupBox u_proxyGroup;
        private ProxySpecCtrl u_ProxySpecCtrl;
        private System.Windows.Forms.Label u_addressLabel;

        /// <summary>
		/// 
		/// </summary>
		public AddMappingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the lists set in InitializeComponent with empty arrays, so neither box
			// keeps those entries.
			u_AddressValue.SpecialAddresses = new string[] { };
			u_MaskValue.SpecialAddresses = new string[] { };
			this.MaintainAccessibility();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="view"></param>
		/// <param name="lvi"></param>
        /// <param name="config"></param>
        public AddMappingForm(ListView view, ClientProxyListViewItem lvi, Obrotro.WI.ConfigModel.Configuration config)
            : this()
        {
			// The fields are set before PopulateFromData because it reads m_LVI and m_config.
			m_LVI = lvi;
			m_View = view;
			m_config = config;
			PopulateFromData();
		}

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMappingForm));
            this.u_clientSubnet = new System.Windows.Forms.GroupBox();
            this.u_MaskValue = new Obrotro.WI.SnapIn.Forms.Controls.TextBoxIpAddress();
            this.u_AddressValue = new Obrotro.WI.SnapIn.Forms.Controls.TextBoxIpAddress();
            this.u_maskLabel = new System.Windows.Forms.Label();
            this.u_addressLabel = new System.Windows.Forms.Label();
            this.u_proxyGroup = new System.Windows.Forms.GroupBox();
            this.u_ProxySpecCtrl = new Obrotro.WI.SnapIn.WIForms.ClientProxy.ProxySpecCtrl();
            this.u_clientSubnet.SuspendLayout();
            this.u_proxyGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_clientSubnet
            // 
            this.u_clientSubnet.Controls.Add(this.u_MaskValue);
            this.u_clientSubnet.Controls.Add(this.u_AddressValue);
            this.u_clientSubnet.Controls.Add(this.u_maskLabel);
            this.u_clientSubnet.Controls.Add(this.u_addressLabel);
            resources.ApplyResources(this.u_clientSubnet, "u_clientSubnet");
            this.u_clientSubnet.Name = "u_clientSubnet";
            this.u_clientSubnet.TabStop = false;
            // 
            // u_MaskValue
            // 
            resources.ApplyResources(this.u_MaskValue, "u_MaskValue");
            this.u_MaskValue.Name = "u_MaskValue";
            this.u_MaskValue.SpecialAddresses = new string[] {
        "0.0.0.0",
        "10.0.0.0",
        "14.0.0.0",
        "24.0.0.0",
        "39.0.0.0",
        "127.0.0.0",
        "128.0.0.0",
        "169.254.0.0",
        "172.16.0.0",
        "191.255.0.0",
        "192.0.0.0",
        "192.0.2.0",
        "192.88.99.0",
        "192.168.0.0",
        "198.18.0.0",
        "223.255.255.0",
        "224.0.0.0",
        "240.0.0.0"};
            this.u_MaskValue.TabStop = true;
            // 
            // u_AddressValue
            // 
            resources.ApplyResources(this.u_AddressValue, "u_AddressValue");
            this.u_AddressValue.Name = "u_AddressValue";
            this.u_AddressValue.SpecialAddresses = new string[] {
        "0.0.0.0",
        "10.0.0.0",
        "14.0.0.0",
        "24.0.0.0",
        "39.0.0.0",
        "127.0.0.0",
        "128.0.0.0",
        "169.254.0.0",
        "172.16.0.0",
        "191.255.0.0",
        "192.0.0.0",
        "192.0.2.0",
        "192.88.99.0",
        "192.168.0.0",
        "198.18.0.0",
        "223.255.255.0",
        "224.0.0.0",
        "240.0.0.0"};
            this.u_AddressValue.TabStop = true;
            // 
            // u_maskLabel
            // 
            resources.ApplyResources(this.u_maskLabel, "u_maskLabel");
            this.u_maskLabel.Name = "u_maskLabel";
            // 
            // u_addressLabel
            // 
            resources.ApplyResources(this.u_addressLabel, "u_addressLabel");
            this.u_addressLabel.Name = "u_addressLabel";
            // 
            // u_proxyGroup
            // 
            this.u_proxyGroup.Controls.Add(this.u_ProxySpecCtrl);
            resources.ApplyResources(this.u_proxyGroup, "u_proxyGroup");
            this.u_proxyGroup.Name = "u_proxyGroup";
            this.u_proxyGroup.TabStop = false;
            // 
            // u_ProxySpecCtrl
            // 
            resources.ApplyResources(this.u_ProxySpecCtrl, "u_ProxySpecCtrl");
            this.u_ProxySpecCtrl.Name = "u_ProxySpecCtrl";
            // 
            // AddMappingForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_clientSubnet);
            this.Controls.Add(this.u_proxyGroup);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.clientSideProxy);
            this.Name = "AddMappingForm";
            this.Controls.SetChildIndex(this.u_proxyGroup, 0);
            this.Controls.SetChildIndex(this.u_clientSubnet, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.u_clientSubnet.ResumeLayout(false);
            this.u_proxyGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void MaintainAccessibility()
		{
			u_AddressValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_addressLabel.Text);
			u_MaskValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_maskLabel.Text);
		}

		#region Update / Validation 
		
		/// <summary>
		/// Update the Control with the contents of the LVI
		/// </summary>
		protected void PopulateFromData()
		{

			// Concatenating with an empty string turns a null address or mask into empty text
			// instead of failing, as happens for a new item.
			u_AddressValue.SafeText = string.Empty + m_LVI.Address;
			u_MaskValue.SafeText = string.Empty + m_LVI.Mask;

			u_ProxySpecCtrl.PopulateFromData(m_LVI, m_config);

		}
	

		/// <summary>
		/// Ensure that the input is valid
		/// </summary>
		/// <returns></returns>
		private bool ValidateInput()
		{
			bool valid = true;

			try
			{
				if (u_AddressValue.IsValid)
				{
					// IsValid is checked first; a box judged invalid throws, so it reaches the
					// same warning path as a parse failure.
					m_ValidatedAddress = IPAddress.Parse(u_AddressValue.Text);
				}
				else
				{
					throw new Exception();
				}
			}
			catch // any exception for failed parsing etc
			{

                MessageBoxHelper.WarningBox(Obrotro.WI.SnapIn.Resources.Strings.MessageBox_InvalidAddress_Message);
                
				valid = false;
			}


			// The mask is checked only after a valid address, so at most one warning is shown.
			if ( valid )
			{
				try
				{
					if (u_MaskValue.IsValid)
					{
						m_ValidatedMask = IPAddress.Parse(u_MaskValue.Text);
					}
					else
					{
						throw new Exception();
					}
				}
				catch // any exception for failed parsing etc
				{
					MessageBoxHelper.WarningBox(Obrotro.WI.SnapIn.Resources.Strings.MessageBox_ClientProxy_InvalidMask_Message);
					valid = false;
				}
			}

			if ( valid )
			{
				// Proxy settings are validated last, only once the address and mask have both
				// parsed.
				valid = u_ProxySpecCtrl.ValidateInput();
			}

			return valid;
        }


		private void UpdateConfiguration()
		{
			// Uses the values stored by the ValidateInput call that OnClosing makes just before.
			m_LVI.Address = m_ValidatedAddress;
			m_LVI.Mask = m_ValidatedMask;
			u_ProxySpecCtrl.UpdateConfiguration(m_LVI);
        }

		#endregion

		#region event handlers

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// this is the OK button
			if (DialogResult == DialogResult.OK)
			{
				bool valid = ValidateInput();
				if (! valid)
				{
					// Cancel keeps the dialog open so the user can correct the field.
					e.Cancel = true;
				}
				else
				{
					UpdateConfiguration();
				}
			}

			// Runs after e.Cancel is decided, so Closing event subscribers see the final value.
			base.OnClosing (e);
		}  // OnClosing

		#endregion

	}
}

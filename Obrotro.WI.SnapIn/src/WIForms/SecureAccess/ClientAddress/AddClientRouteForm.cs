/*
 * Dialog that edits one client routing rule held in a ClientRuleListViewItem: a client address, a
 * mask and an access method. The caller passes the item, shows the dialog and then reads the
 * result from the item itself, because closing with OK validates the fields and writes them
 * straight into it. A failed check shows a warning and cancels the close, which keeps the dialog
 * open. For the default rule, only the access method is written.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
    public class AddClientRouteForm : BasicForm
    {
        private ListView m_View;

        private ComboBox u_AccesMethod;
		private Label u_AccessMethodLabel;
		private Label u_MaskLabel;
		private Label u_ClientIPAddressLabel;

        private ClientRuleListViewItem m_Item;

        private IPAddress m_ValidatedAddress;
        private IPAddress m_ValidatedMask;

		private TextBoxIpAddress u_ClientIPAddress;
        private TextBoxIpAddress u_Mask;

        public AddClientRouteForm()
        {
            InitializeComponent();
            MaintainAccessibility();
            // Replaces the address lists set in InitializeComponent with empty arrays for both
            // fields.
            u_ClientIPAddress.SpecialAddresses = new string[0];
            u_Mask.SpecialAddresses = new string[0];
        }

        public AddClientRouteForm(ListView view, ClientRuleListViewItem lvi)
            : this()
        {
            this.m_View = view;
            this.m_Item = lvi;

            // The six methods are added in this fixed order and Direct is preselected, so a new
            // rule starts as Direct; the combo box shows each method through its ToString.
            u_AccesMethod.Items.Add(AccessMethod.Direct);
            u_AccesMethod.Items.Add(AccessMethod.Alternate);
            u_AccesMethod.Items.Add(AccessMethod.Translated);
            u_AccesMethod.Items.Add(AccessMethod.SGDirect);
            u_AccesMethod.Items.Add(AccessMethod.SGAlternate);
            u_AccesMethod.Items.Add(AccessMethod.SGTranslated);
            u_AccesMethod.SelectedIndex = 0;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close is checked, so a cancelled dialog leaves the item untouched.
            if (this.DialogResult == DialogResult.OK)
            {
                bool result = ValidateInput();

                if (!result)
                {
                    // Cancelling the close keeps the dialog open so the user can correct the field
                    // named in the warning.
                    e.Cancel = true;
                }
                else
                {
                    UpdateConfiguration();
                }
            }

            base.OnClosing(e);
        }

        private void MaintainAccessibility()
        {
            u_ClientIPAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ClientIPAddressLabel.Text);
            u_Mask.AccessibleName = UIStringsHelper.TrimAccessibleName(u_MaskLabel.Text);
            u_AccesMethod.AccessibleName = UIStringsHelper.TrimAccessibleName(u_AccessMethodLabel.Text);
        }

        /// <summary>
        /// Not called in this class; EditClientRouteForm calls it after the combo box has been
        /// filled, so SelectedItem can match the item's method instance.
        /// </summary>
        protected void PopulateFromData()
        {
            if (m_Item.Address != null)
            {
                u_ClientIPAddress.SafeText = m_Item.Address.ToString();
            }
            if (m_Item.Mask != null)
            {
                u_Mask.Text = m_Item.Mask.ToString();
            }

            u_AccesMethod.SelectedItem = m_Item.Method;
        }

        private bool ValidateInput()
        {
            bool valid = true;

            // The default rule has no address or mask to edit, so it skips both checks.
            if (!m_Item.IsDefault)
            {

				try
				{
					if(u_ClientIPAddress.IsValid)
					{
						String address = u_ClientIPAddress.Text.Trim();
						m_ValidatedAddress = IPAddress.Parse(address);
					}
					else
					{
						// An invalid field is turned into an exception so that it takes the same
						// warning path as a parse failure.
						throw new Exception();
					}
					
				}
				catch
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_InvalidAddress_Message);
					valid = false;
				}

                // The mask is checked only when the address has passed, so at most one warning is
                // shown per attempt.
                if (valid)
                {
                    try
                    {
						if(u_Mask.IsValid)
						{
							String mask = u_Mask.Text.Trim();
							m_ValidatedMask = IPAddress.Parse(mask);
						}
						else
						{
							throw new Exception();
						}
                    }
                    catch
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_InvalidMask_Message);
                        valid = false;
                    }
                }
            }

            return valid;

        }

        private void UpdateConfiguration()
        {

            //If the local rule has changed, update the current drop down list view item

            if (!m_Item.IsDefault)
            {
                // Each setter rebuilds the item's row text, so the list shows the new values at
                // once.
                m_Item.Address = m_ValidatedAddress;
                m_Item.Mask = m_ValidatedMask;
            }

            m_Item.Method = (AccessMethod)u_AccesMethod.SelectedItem;

        }

        #region Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddClientRouteForm));
            this.u_AccesMethod = new System.Windows.Forms.ComboBox();
            this.u_AccessMethodLabel = new System.Windows.Forms.Label();
            this.u_MaskLabel = new System.Windows.Forms.Label();
            this.u_ClientIPAddressLabel = new System.Windows.Forms.Label();
            this.u_ClientIPAddress = new Obrotro.WI.SnapIn.Forms.Controls.TextBoxIpAddress();
            this.u_Mask = new Obrotro.WI.SnapIn.Forms.Controls.TextBoxIpAddress();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AccesMethod
            // 
            this.u_AccesMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_AccesMethod, "u_AccesMethod");
            this.u_AccesMethod.Name = "u_AccesMethod";
            // 
            // u_AccessMethodLabel
            // 
            resources.ApplyResources(this.u_AccessMethodLabel, "u_AccessMethodLabel");
            this.u_AccessMethodLabel.Name = "u_AccessMethodLabel";
            // 
            // u_MaskLabel
            // 
            resources.ApplyResources(this.u_MaskLabel, "u_MaskLabel");
            this.u_MaskLabel.Name = "u_MaskLabel";
            // 
            // u_ClientIPAddressLabel
            // 
            resources.ApplyResources(this.u_ClientIPAddressLabel, "u_ClientIPAddressLabel");
            this.u_ClientIPAddressLabel.Name = "u_ClientIPAddressLabel";
            // 
            // u_ClientIPAddress
            // 
            resources.ApplyResources(this.u_ClientIPAddress, "u_ClientIPAddress");
            this.u_ClientIPAddress.Name = "u_ClientIPAddress";
            this.u_ClientIPAddress.SpecialAddresses = new string[] {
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
            this.u_ClientIPAddress.TabStop = true;
            // 
            // u_Mask
            // 
            resources.ApplyResources(this.u_Mask, "u_Mask");
            this.u_Mask.Name = "u_Mask";
            this.u_Mask.SpecialAddresses = new string[] {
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
            this.u_Mask.TabStop = true;
            // 
            // AddClientRouteForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_Mask);
            this.Controls.Add(this.u_ClientIPAddress);
            this.Controls.Add(this.u_AccesMethod);
            this.Controls.Add(this.u_AccessMethodLabel);
            this.Controls.Add(this.u_MaskLabel);
            this.Controls.Add(this.u_ClientIPAddressLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.dmzSettings);
            this.Name = "AddClientRouteForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ClientIPAddressLabel, 0);
            this.Controls.SetChildIndex(this.u_MaskLabel, 0);
            this.Controls.SetChildIndex(this.u_AccessMethodLabel, 0);
            this.Controls.SetChildIndex(this.u_AccesMethod, 0);
            this.Controls.SetChildIndex(this.u_ClientIPAddress, 0);
            this.Controls.SetChildIndex(this.u_Mask, 0);
            this.ResumeLayout(false);
        }
        #endregion

    }
}

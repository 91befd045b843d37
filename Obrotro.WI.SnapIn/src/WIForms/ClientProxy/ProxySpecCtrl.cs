using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
    /// <summary>
    /// User Control for choosing a proxy method and, for explicit
    /// proxies, the proxy address and port.
    /// </summary>
    public class ProxySpecCtrl : UserControl
    {
        private System.Windows.Forms.TextBox u_proxyPortValue;
        private System.Windows.Forms.TextBox u_proxyAddrValue;
        private System.Windows.Forms.ComboBox u_proxyValue;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_proxyValueDescription;
        private System.Windows.Forms.Label u_proxyPortLabel;
        private System.Windows.Forms.Label u_proxyAddrLabel;
        private System.Windows.Forms.Label u_proxyLabel;
        
        /// <summary>
        /// Set only by ValidateInput; UpdateConfiguration relies on it, so validation must run
        /// first.
        /// </summary>
        private int m_ValidatedProxyPort;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProxySpecCtrl()
        {
            InitializeComponent(); 
            MaintainAccessibility();
        }

        /// <summary>
        /// Helper function to set the accessibility for references elements 
        /// when localized label names are longer then 32-characters
        /// </summary>
        private void MaintainAccessibility()
        {
            // Accessible names come from the label text, trimmed for long localized labels.
            u_proxyValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_proxyLabel.Text);
            u_proxyAddrValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_proxyAddrLabel.Text);
            u_proxyPortValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_proxyPortLabel.Text);
        }

        /// <summary>
        /// Sets up the proxy method dropdown and the proxy reference values.
        /// </summary>
        /// <param name="proxyRule">a proxy rule to read from</param>
        /// <param name="config">the configuration store that is being used.</param>
        internal void PopulateFromData(ClientProxyListViewItem proxyRule,
                                       Configuration config)
        {
            // Clearing makes repeated calls safe without duplicating entries.
            u_proxyValue.Items.Clear();
            u_proxyValue.Items.Add( new ProxyMethod(ProxyType.AUTO) );
            u_proxyValue.Items.Add( new ProxyMethod(ProxyType.WPADAUTO) );
            u_proxyValue.Items.Add( new ProxyMethod(ProxyType.CLIENT) );
            u_proxyValue.Items.Add( new ProxyMethod(ProxyType.SOCKS) );
            u_proxyValue.Items.Add( new ProxyMethod(ProxyType.HTTPS) );
            u_proxyValue.Items.Add( new ProxyMethod(ProxyType.NONE) );
            // Falls back to the first entry when the rule's type is not in the list.
            u_proxyValue.SelectedIndex = 0;

            foreach (ProxyMethod pm in u_proxyValue.Items)
            {
                if (pm.Type == proxyRule.Method.Type)
                {
                    // Selection is matched by type because the item holds a different ProxyMethod
                    // instance than these new ones.
                    u_proxyValue.SelectedItem = pm;
                    break;
                }
            }

            // For non-explicit rules the address and port boxes keep whatever text they had.
            if (proxyRule.Method.IsExplicit)
            {
                u_proxyAddrValue.Text = proxyRule.ProxyAddress ?? "";
                u_proxyPortValue.Text = "" + proxyRule.ProxyPort;
            }

            // Needed because setting the selection in code may not raise the change event when the
            // index is already 0.
            UpdateControlsState();
        }
        
        /// <summary>
        /// Updates the control states.
        /// Controls the visibility of the proxy address and
        /// proxy port selection boxes.
        /// </summary>
        private void UpdateControlsState()
        {
            // if the proxy is an http or socks proxy, the
            // port and proxy address is needed.
            ProxyMethod method =  u_proxyValue.SelectedItem as ProxyMethod;
            if (method != null)
            {
                bool explicitMethod = method.IsExplicit;

                u_proxyAddrLabel.Enabled = explicitMethod;
                u_proxyAddrValue.Enabled = explicitMethod;
                u_proxyPortLabel.Enabled = explicitMethod;
                u_proxyPortValue.Enabled = explicitMethod;

                u_proxyValueDescription.Text = method.MethodDescription();
            }
        }

        /// <summary>
        /// Validates that the proxy addresses and ports are valid.
        /// </summary>
        /// <returns>true if the values are valid, otherwise false</returns>
        internal bool ValidateInput()
        {
            bool isValid = true;
            ProxyMethod method = u_proxyValue.SelectedItem as ProxyMethod;

            if (method != null)
            {

                // Non-explicit methods skip all checks and always validate as true.
                if ((method.Type == ProxyType.SOCKS) ||
                    (method.Type == ProxyType.HTTPS))
                {
                    // the address should be a valid servername.
                    isValid = Validator.IsValidServerName(u_proxyAddrValue.Text);
                    if (!isValid)
                    {
                        MessageBoxHelper.WarningBox(Resources.Strings.
                            MessageBox_ClientProxy_InvalidProxyAddress_Message);
                    }

                    // The port is checked only after the address passes, so at most one warning is
                    // shown per attempt.
                    if (isValid)
                    {
                        //make sure that the value is a valid port number.
                        isValid = Validator.IsValidPortNumber(u_proxyPortValue.Text, out m_ValidatedProxyPort);
                        if (!isValid)
                        {
                            MessageBoxHelper.WarningBox(Resources.Strings.
                                MessageBox_ClientProxy_InvalidProxyPort_Message);                        
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Updates the list view item's properties appropriate to the current
        /// settings of the form.
        /// </summary>
        /// <param name="lvi">The list view item to update</param>
        internal void UpdateConfiguration(ClientProxyListViewItem lvi)
        {
            ProxyMethod selectedMethod = u_proxyValue.SelectedItem as ProxyMethod;

            if (selectedMethod != null)
            {
                lvi.Method = selectedMethod;

                // For non-explicit methods the item's old address and port remain but are not
                // shown.
                if (selectedMethod.IsExplicit)
                {
                    // The address is trimmed here; whether validation accepted surrounding spaces
                    // depends on IsValidServerName.
                    lvi.ProxyAddress = u_proxyAddrValue.Text.Trim();
                    lvi.ProxyPort = m_ValidatedProxyPort;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxySpecCtrl));
            this.u_proxyPortLabel = new System.Windows.Forms.Label();
            this.u_proxyAddrLabel = new System.Windows.Forms.Label();
            this.u_proxyLabel = new System.Windows.Forms.Label();
            this.u_proxyPortValue = new System.Windows.Forms.TextBox();
            this.u_proxyAddrValue = new System.Windows.Forms.TextBox();
            this.u_proxyValue = new System.Windows.Forms.ComboBox();
            this.u_proxyValueDescription = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_proxyPortLabel
            // 
            resources.ApplyResources(this.u_proxyPortLabel, "u_proxyPortLabel");
            this.u_proxyPortLabel.Name = "u_proxyPortLabel";
            // 
            // u_proxyAddrLabel
            // 
            resources.ApplyResources(this.u_proxyAddrLabel, "u_proxyAddrLabel");
            this.u_proxyAddrLabel.Name = "u_proxyAddrLabel";
            // 
            // u_proxyLabel
            // 
            resources.ApplyResources(this.u_proxyLabel, "u_proxyLabel");
            this.u_proxyLabel.Name = "u_proxyLabel";
            // 
            // u_proxyPortValue
            // 
            resources.ApplyResources(this.u_proxyPortValue, "u_proxyPortValue");
            this.u_proxyPortValue.Name = "u_proxyPortValue";
            // 
            // u_proxyAddrValue
            // 
            resources.ApplyResources(this.u_proxyAddrValue, "u_proxyAddrValue");
            this.u_proxyAddrValue.Name = "u_proxyAddrValue";
            // 
            // u_proxyValue
            // 
            resources.ApplyResources(this.u_proxyValue, "u_proxyValue");
            this.u_proxyValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_proxyValue.Name = "u_proxyValue";
            this.u_proxyValue.SelectedIndexChanged += new System.EventHandler(this.u_proxyValue_SelectedIndexChanged);
            // 
            // u_proxyValueDescription
            // 
            this.u_proxyValueDescription.AccessibleName = null;
            this.u_proxyValueDescription.BackColor = System.Drawing.SystemColors.Control;
            this.u_proxyValueDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_proxyValueDescription, "u_proxyValueDescription");
            this.u_proxyValueDescription.Multiline = true;
            this.u_proxyValueDescription.Name = "u_proxyValueDescription";
            this.u_proxyValueDescription.TruncatedToolTipText = null;
            this.u_proxyValueDescription.UntruncatedToolTipText = null;
            // 
            // ProxySpecCtrl
            // 
            this.Controls.Add(this.u_proxyValueDescription);
            this.Controls.Add(this.u_proxyPortLabel);
            this.Controls.Add(this.u_proxyAddrLabel);
            this.Controls.Add(this.u_proxyLabel);
            this.Controls.Add(this.u_proxyPortValue);
            this.Controls.Add(this.u_proxyAddrValue);
            this.Controls.Add(this.u_proxyValue);
            this.Name = "ProxySpecCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Updates the control states when the proxy method has been
        /// updated by the user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_proxyValue_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateControlsState();
        }
    }
}

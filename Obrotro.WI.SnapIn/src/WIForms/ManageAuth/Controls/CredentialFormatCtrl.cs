using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// This provides a set of control that enables specification of the credential format.
    /// </summary>
    public class CredentialFormatCtrl : UserControl
    {
        private IContainer components = null;
        private RadioButton u_bothValue;
        private RadioButton u_UPNvalue;
        private RadioButton u_domainUsernameValue;
        private GroupBox u_credentialFormatGroup;

        public CredentialFormatCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets exactly one radio button from the stored policy; any value other than
        /// DOMAIN_USERNAME or UPN, including ALL, selects the
        /// "both" option.
        /// </summary>
        internal void PopulateFromData(ITransaction configTransaction)
        {
            AuthenticationConfiguration authentication;

            // A WIConfiguration supplies its own AuthenticationConfiguration, and any other
            // configuration is treated as a PNAConfiguration.
            if (configTransaction.Configuration is WIConfiguration)
            {
                authentication = ((Configuration)configTransaction.Configuration as WIConfiguration).AuthenticationConfiguration;         
            }
            else
            {
                authentication = ((Configuration)configTransaction.Configuration as PNAConfiguration).AuthenticationConfiguration;
            }

            ExplicitUDPAuth udp = authentication.ExplicitUDP;
            // Setting Checked on one radio button unchecks its siblings in the same group box, so
            // setting only the matching button is enough.
            if (udp.CredentialFormatPolicy == CredentialFormat.DOMAIN_USERNAME) u_domainUsernameValue.Checked = true;
            else if (udp.CredentialFormatPolicy == CredentialFormat.UPN) u_UPNvalue.Checked = true;
            else u_bothValue.Checked = true;
        }

        /// <summary>
        /// Writes the selected credential format to the configuration of the given transaction.
        /// </summary>
        /// <param name="transaction"></param>
        internal void UpdateConfiguration(ITransaction transaction)
        {
            AuthenticationConfiguration authentication;

            if (transaction.Configuration is WIConfiguration)
            {
                authentication = ((Configuration)transaction.Configuration as WIConfiguration).AuthenticationConfiguration;
            }
            else
            {
                authentication = ((Configuration)transaction.Configuration as PNAConfiguration).AuthenticationConfiguration;
            }
           
            // For a PNA transaction with prompt logon enabled, ExplicitUDP.Enabled becomes the
            // inverse of SupportNDS, so SupportNDS true gives Enabled false. With prompt logon
            // disabled, Enabled is left as it was.
            if (transaction is IPNATransaction)
            {
                BasicLogon pnaConf = ((IPNATransaction)transaction).ClientConfiguration.LogonConfig.Prompt;

                ExplicitUDPAuth explicitUDPAuth = authentication.ExplicitUDP;

                if (pnaConf.Enabled)
                {
                    explicitUDPAuth.Enabled = !pnaConf.SupportNDS;
                }
            }
            else
            {
                // Any other transaction always turns ExplicitUDP on.
                authentication.ExplicitUDP.Enabled = true;
            }


            ExplicitUDPAuth udp = authentication.ExplicitUDP;
            // ALL is the default, standing for the "both" button; it is
            // overwritten only when one of the two specific buttons is checked.
            udp.CredentialFormatPolicy = CredentialFormat.ALL;
            if (u_domainUsernameValue.Checked) udp.CredentialFormatPolicy = CredentialFormat.DOMAIN_USERNAME;
            else if (u_UPNvalue.Checked) udp.CredentialFormatPolicy = CredentialFormat.UPN;
        }

        /// <summary>
        /// The credential format currently selected in the control.
        /// </summary>
        internal CredentialFormat SelectedCredentialFormat
        {
            get
            {
                // Mirrors UpdateConfiguration: "both" maps to ALL, and
                // UPN is the fallback when neither of the other buttons is checked.
                CredentialFormat credentialFormatPolicy = CredentialFormat.DOMAIN_USERNAME;
                if (u_bothValue.Checked)
                {
                    credentialFormatPolicy = CredentialFormat.ALL;
                }

                else if (u_domainUsernameValue.Checked)
                {
                    credentialFormatPolicy = CredentialFormat.DOMAIN_USERNAME;
                }

                else
                {
                    credentialFormatPolicy = CredentialFormat.UPN;
                }

                return credentialFormatPolicy;
            }
        }

        /// <summary>
        /// An event noting the data has changed.
        /// </summary>
        [Description("Fires an event when a UI control value has changed by the user"),
        Category("Action"),
        Localizable(true)]
        public event EventHandler DataChanged;

        private void PageDataChanged(object sender, EventArgs e)
        {
            // The radio button that changed is passed on as the sender. Switching buttons raises
            // CheckedChanged on both the button losing the check and the one gaining it, so a
            // single user choice fires DataChanged twice.
            if (DataChanged != null)
            {
                 DataChanged(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The group box and its buttons are disposed by the base UserControl through its
            // Controls collection.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Captions, positions and sizes come from the resource file, keyed by each control's name
        /// and by "$this" for the control itself. The "both" button starts checked, so a control
        /// that is never populated reports ALL.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CredentialFormatCtrl));
            this.u_bothValue = new RadioButton();
            this.u_UPNvalue = new RadioButton();
            this.u_domainUsernameValue = new RadioButton();
            this.u_credentialFormatGroup = new GroupBox();
            this.u_credentialFormatGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bothValue
            // 
            this.u_bothValue.Checked = true;
            resources.ApplyResources(this.u_bothValue, "u_bothValue");
            this.u_bothValue.Name = "u_bothValue";
            this.u_bothValue.TabStop = true;
            this.u_bothValue.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_UPNvalue
            // 
            resources.ApplyResources(this.u_UPNvalue, "u_UPNvalue");
            this.u_UPNvalue.Name = "u_UPNvalue";
            this.u_UPNvalue.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_domainUsernameValue
            // 
            resources.ApplyResources(this.u_domainUsernameValue, "u_domainUsernameValue");
            this.u_domainUsernameValue.Name = "u_domainUsernameValue";
            this.u_domainUsernameValue.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_credentialFormatGroup
            // 
            this.u_credentialFormatGroup.Controls.Add(this.u_bothValue);
            this.u_credentialFormatGroup.Controls.Add(this.u_domainUsernameValue);
            this.u_credentialFormatGroup.Controls.Add(this.u_UPNvalue);
            resources.ApplyResources(this.u_credentialFormatGroup, "u_credentialFormatGroup");
            this.u_credentialFormatGroup.Name = "u_credentialFormatGroup";
            this.u_credentialFormatGroup.TabStop = false;
            // 
            // CredentialFormatCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.u_credentialFormatGroup);
            this.Name = "CredentialFormatCtrl";
            this.u_credentialFormatGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

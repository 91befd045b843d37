using System;
using System.ComponentModel;

namespace Obrotro.WI.SnapIn.WIForms.Controls
{
    using System;

    using System.Windows.Forms;
    using Obrotro.WI.SnapIn.WIForms.ManageFarms;
    using Obrotro.WI.ConfigModel.Routing.Server;
    using Obrotro.WI.SnapIn.Util;
    using Obrotro.WI.SnapIn.Resources;
    /// <summary>
    /// Displays controls to define the transport type: HTTP, HTTPS, SSL Relay and their corresponding ports
    /// </summary>
    public partial class XMLTransportChooser : UserControl
    {
        private bool m_httpOnly;
        private bool m_useAlternatePortName;
        private string m_alternatePortName;

        /// <summary>
        /// Constructor. Initializes the controls and adds the transport types to the combo box
        /// </summary>
        public XMLTransportChooser()
        {
            InitializeComponent();
            // Accessible names are copied from the label texts once, at construction. Later label
            // changes made through UpdatePortText do not update them.
            MaintainAccessibility();
            //instantiate all the members of the transport type combo
            u_transportCombo.Items.Clear();
            // These are the shared static instances. The reference comparisons in ValidateInput
            // and the selection handler depend on the combo holding exactly these objects. The
            // order here is the drop-down order.
            u_transportCombo.Items.Add(XMLTransportType.Http);
            u_transportCombo.Items.Add(XMLTransportType.Https);
            u_transportCombo.Items.Add(XMLTransportType.SslRelay);
        }

        /// <summary>
        /// Defines whether the port label should be changed to some other alternate string.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Defines whether alternate port name should be used")]
        [Localizable(false)]
        public bool UseAlternatePortName
        {
            get
            {
                return m_useAlternatePortName;
            }
            set
            {
                m_useAlternatePortName = value;
                UpdatePortText();
            }
        }

        /// <summary>
        /// Defines the alterante port label name. This depends on UseAlternatePortName.
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Defines the alternate port name")]
        public string AlternatePortName
        {
            get { return m_alternatePortName; }
            set
            {
                m_alternatePortName = value;
                UpdatePortText();
            }
        }

        /// <summary>
        /// Updates the port text value.
        /// </summary>
        void UpdatePortText()
        {
            if (UseAlternatePortName)
            {
                // A null AlternatePortName here gives the label an empty text.
                u_serverPortLabel.Text = AlternatePortName;
            }
            else
            {
                // Reapplies the designer resource to restore the localized default label text when
                // the alternate name is switched off.
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLTransportChooser));
                resources.ApplyResources(this.u_serverPortLabel, "u_serverPortLabel");
            }
        }

        /// <summary>
        /// Defines whether HTTP only mode should be used.
        /// HTTP only mode implies that no options are chosen for transport type or secure ports. You will not be able to choose SSL relay
        /// in this mode.
        /// </summary>
        public bool HttpOnly
        {
            set
            {
                // This is write-only. Other members read the field directly to know the mode.
                m_httpOnly = value;
                Boolean checkval = !m_httpOnly;
                //hide out all other controls if http only is enabled
                this.u_sslportLabel.Visible = checkval;
                this.u_sslportValue.Visible = checkval;
                this.u_transportLabel.Visible = checkval;
                this.u_transportCombo.Visible = checkval;
            }
        }

        /// <summary>
        /// Gets and sets the transport type.
        /// </summary>
        /// <returns>The selected transport type</returns>
        public XMLServiceTransport TransportType
        {
            get
            {
                //default is HTTP so that the calling page has a value
                XMLServiceTransport transport = XMLServiceTransport.HTTP;
                // In HTTP only mode the hidden combo is ignored, even if an item is selected.
                if (!m_httpOnly)
                {
                    // SelectedItem is null until something is chosen. The cast keeps the null, and
                    // the Http default is then returned.
                    XMLTransportType type = (XMLTransportType)this.u_transportCombo.SelectedItem;
                    if (type != null)
                    {
                        transport = type.TransportType;
                    }
                }
                return transport;
            }
            set
            {
                // If no item matches the value, the current selection is left unchanged.
                foreach (XMLTransportType type in u_transportCombo.Items)
                {
                    if (type.TransportType == value)
                    {
                        u_transportCombo.SelectedItem = type;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the server port.
        /// </summary>
        /// <returns>Port number</returns>
        public int Port
        {
            get
            {
                int port = -1;
                // An out argument is always assigned by the callee, so the -1 above never reaches
                // the caller. For text that fails validation, the result is whatever Validator
                // writes. Call ValidateInput before trusting this value.
                Validator.IsValidPortNumber(this.u_serverPortValue.Text, out port);
                return port;
            }
            set
            {
                u_serverPortValue.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets and sets the SSL port.
        /// </summary>
        /// <returns>Port number</returns>
        public int SSLRelayPort
        {
            get
            {
                int port = -1;
                // Same as Port: the value for invalid text comes from Validator, not from the -1
                // initializer.
                Validator.IsValidPortNumber(this.u_sslportValue.Text, out port);
                return port;
            }
            set
            {
                u_sslportValue.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets whether we are using SSL relay as the transport type
        /// </summary>
        /// <returns>True if we are using SSL relay</returns>
        public bool IsUsingSSLRelay
        {
            get
            {
                return (this.TransportType == XMLServiceTransport.SSL_RELAY);
            }
        }

        /// <summary>
        /// Validates the user entered input.
        /// </summary>
        /// <returns>Whether input is valid or not</returns>
        public bool ValidateInput()
        {
            bool input_ok = true;
            int port;
            if (!Validator.IsValidPortNumber(this.u_serverPortValue.Text, out port))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_InvalidPortNumber_Message);
                input_ok = false;
            }

            // Each check runs only when the previous ones passed, so at most one warning box is
            // shown per call. The relay port is checked only when relay is selected and its fields
            // are visible.
            if (input_ok && !m_httpOnly &&
                this.u_transportCombo.SelectedItem == (object)XMLTransportType.SslRelay &&
                !Validator.IsValidPortNumber(this.u_sslportValue.Text, out port))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_InvalidSSLRelayPort_Message);
                input_ok = false;
            }

            // IsUsingSSLRelay reads TransportType, which reports Http in HTTP only mode, so the
            // port clash check never runs there. It is reached only after both ports parsed, so
            // the comparison uses real values. For example, 443 and 443 are rejected, while 80 and
            // 443 pass.
            if (input_ok && IsUsingSSLRelay && (this.SSLRelayPort == this.Port))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_SSLPortSameAsXMLPort_Message);
                input_ok = false;
            }
            return input_ok;
        }

        /// <summary>
        /// Maintains the accessibility 
        /// </summary>
        private void MaintainAccessibility()
        {
            u_serverPortValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_serverPortLabel.Text);
            u_transportCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_transportLabel.Text);
            u_sslportValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_sslportLabel.Text);
        }

        private void u_transportCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares by reference against the shared SslRelay instance. This works only because
            // the constructor adds that same instance to the combo, so the SSL port fields are
            // enabled only while relay is selected.
            bool enabled = (u_transportCombo.SelectedItem == (object)XMLTransportType.SslRelay);
            u_sslportValue.Enabled = enabled;
            u_sslportLabel.Enabled = enabled;
        }
    }
}

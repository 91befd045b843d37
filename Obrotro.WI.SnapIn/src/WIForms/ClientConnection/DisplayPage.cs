/*
 * A property page that edits two display flags in a WIConfiguration held by a transaction: whether
 * users may customize the client window size, and whether font smoothing is allowed. The full
 * constructor stores the transaction and copies both flags into the check boxes. Each activation
 * re-evaluates which controls are enabled. Validation on Undefined, Ok or Apply writes the check
 * boxes back. The Config, ClientConfig and FontSmoothingConfiguration properties read through the
 * transaction's Configuration on every access, so reads and writes always hit the transaction's
 * current configuration object.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    using System;
    using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
    using Obrotro.WI.SnapIn.Forms.Property;
    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.ConfigModel.Client;

    public partial class DisplayPage : BasicPropertyPage
    {
        /// <summary>
        /// Parameterless constructor for designer support; it leaves m_ConfigTransaction unset and
        /// does not populate the check boxes.
        /// </summary>
        public DisplayPage() : base(PAGE_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
		}

        public DisplayPage(CategoryPage parent,  ITransaction<WIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The transaction must be stored before PopulateFromData, because ClientConfig and
            // FontSmoothingConfiguration read through it.
            m_ConfigTransaction = configTransaction;

            PopulateFromData();
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // Runs on every activation rather than once, so the enabled state follows
            // AllowCustomizeSettings as it stands when the page is shown.
            UpdateControlStates();
            base.PageActivate(navigation);
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            bool valid = true;
            // Any other navigation value returns true and writes nothing to the configuration.
            switch (navigation)
            {
                case EditorNavigation.Undefined:
                case EditorNavigation.Ok:
                case EditorNavigation.Apply:
                    valid = ValidateInput();
                    if (valid)
                    {
                        UpdateConfiguration();
                    }
                    break;
                default:
                    break;
            }
            return valid;
        }

        private void PopulateFromData()
        {
            u_AllowCustomWindowSize.Checked = ClientConfig.AllowCustomizeWinSize;
            u_AllowFontSmoothing.Checked = FontSmoothingConfiguration.AllowFontSmoothing;
        }

        private void UpdateControlStates()
        {
            // Only the window-size box and the message follow this flag; the font-smoothing box
            // keeps whatever enabled state it had.
            bool enabled = Config.AllowCustomizeSettings;
            u_AllowCustomWindowSize.Enabled = enabled;
            u_IcaSettingOnlyMessage.Enabled = enabled;
        }

        protected override void UpdateConfiguration()
        {
            ClientConfig.AllowCustomizeWinSize = u_AllowCustomWindowSize.Checked;
            FontSmoothingConfiguration.AllowFontSmoothing = u_AllowFontSmoothing.Checked;
        }

        private WIConfiguration Config
        {
            get { return m_ConfigTransaction.Configuration; }
        }

        private ClientConnectionConfiguration ClientConfig
        {
            get
            {
                return Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
            }
        }

        private ClearTypeRemotingConfiguration FontSmoothingConfiguration
        {
            get
            {
                return Config.ClearTypeRemotingConfiguration;
            }
        }

        /// <summary>
        /// Shared CheckedChanged handler for both check boxes; it only marks the page dirty and
        /// does not write the configuration.
        /// </summary>
        private void anyControl_CheckedChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
    }
}

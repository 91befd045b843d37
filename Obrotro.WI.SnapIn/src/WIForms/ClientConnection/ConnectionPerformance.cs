/*
 * Property page for four client customisation flags (bandwidth, audio, printer mapping and window
 * colour) held in the client connection settings of a WIConfiguration transaction. The constructor
 * loads the flags into check boxes. Each activation enables or disables the boxes and the ICA-only
 * notice from the configuration's AllowCustomizeSettings flag. Any box change marks the page
 * dirty, and PageValidate writes all four flags back. All reads go through the transaction when
 * they are accessed, so the page holds no copy of the model.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    /// <summary>
    /// PropertyPage for ClientConnection Behaviour Configuration
    /// </summary>
    public class ConnectionPerformance : BasicPropertyPage
    {
        #region Private Members

        /// <summary>
        /// PAGE_ID
        /// </summary>
        private const String PAGE_ID = "WISnapIn:CLIENTCONNECTION:CONNECTIONPERFORMANCE";
        
        /// <summary>
        /// ConfigModel transaction
        /// </summary>
        private ITransaction<WIConfiguration> m_configTransaction;

        private IContainer components;
        private FlowLayoutPanel u_FlowPane;
        private CheckBox u_AllowCustomAudio;
        private CheckBox u_AllowCustomPrinting;
        private CheckBox u_AllowCustColor;
        private CheckBox u_EnBandwidth;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
        #endregion //Private Members
       
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConnectionPerformance()
            : base(PAGE_ID)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configTransaction"></param>
        public ConnectionPerformance(Forms.Property.CategoryPage parent, ITransaction<WIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();
            // This is set before PopulateFromData, which reads the model through it. The
            // parameterless constructor leaves it unset, so UpdateControlStates and the model
            // accessors cannot be used on an instance built that way.
            m_configTransaction = configTransaction;
            PopulateFromData();
        }
        #endregion

        #region overridden PageBase events
        /// <summary>
        /// OnPageActivate event
        /// </summary>
        /// <param name="navigation"></param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Runs before the base activation on every visit, so the enabled state follows the
            // current value of AllowCustomizeSettings rather than the value seen at construction.
            UpdateControlStates();
            base.PageActivate(navigation);
        }

       
        /// <summary>
        /// OnPageValidate Event
        /// </summary>
        /// <param name="navigation"></param>
        /// <returns></returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Same pattern as the other client connection pages: Undefined also writes, and other
            // navigation values return true without writing. ValidateInput comes from the base and
            // returns true, so the write always happens for Ok, Apply and Undefined.
            bool returnValue = true;
            switch (navigation)
            {
                case EditorNavigation.Ok:
                case EditorNavigation.Apply:
                case EditorNavigation.Undefined:
                    returnValue = ValidateInput();
                    if (returnValue)
                    {
                        UpdateConfiguration();
                    }
                    break;
            }
            return returnValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Populate the data passed from Config model.
        /// </summary>
        private void PopulateFromData()
        {
            //bandwidth
            u_EnBandwidth.Checked = ClientConfig.AllowCustomizeBandwidth;

            //Audio
            u_AllowCustomAudio.Checked = ClientConfig.AllowCustomizeAudio;

            //Printer Mapping
            u_AllowCustomPrinting.Checked = ClientConfig.AllowCustomizePrinterMapping;

            //Windows Color
            u_AllowCustColor.Checked = ClientConfig.AllowCustomizeWinColor;
        }

        /// <summary>
        /// Update the controls.
        /// </summary>
        private void UpdateControlStates()
        {
            // One flag drives all five controls. Example: if AllowCustomizeSettings is false and
            // the audio flag is stored true, the audio box shows checked but greyed out, and the
            // notice is greyed out too.
            bool b = this.Config.AllowCustomizeSettings;
            u_EnBandwidth.Enabled = b;
            u_AllowCustomAudio.Enabled = b;
            u_AllowCustomPrinting.Enabled = b;
            u_AllowCustColor.Enabled = b;
            u_IcaSettingOnlyMessage.Enabled = b;
        }

        /// <summary>
        /// Update configuration onto the model
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // All four flags are written on every validate, changed or not and enabled or not.
            // With AllowCustomizeSettings false, the loaded values go back unchanged, since the
            // user cannot toggle disabled boxes.
            ClientConfig.AllowCustomizeBandwidth = u_EnBandwidth.Checked;
            ClientConfig.AllowCustomizeAudio = u_AllowCustomAudio.Checked;
            ClientConfig.AllowCustomizePrinterMapping = u_AllowCustomPrinting.Checked;
            ClientConfig.AllowCustomizeWinColor = u_AllowCustColor.Checked;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Config property 
        /// </summary>
        private WIConfiguration Config
        {
            get
            {
                // Returned live from the transaction. The generic transaction type already gives a
                // WIConfiguration, so no type test is needed.
                return m_configTransaction.Configuration;
            }
        }

        /// <summary>
        /// ClientConfig property
        /// </summary>
        private Obrotro.WI.ConfigModel.Client.ClientConnectionConfiguration ClientConfig
        {
            get
            {
                // Walks ApplicationDeployment and RemoteClientDeploymentConfiguration on each
                // access, and a null link on that path throws.
                return Config.ApplicationDeployment.
                    RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
            }
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// anyControl_CheckedChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void anyControl_CheckedChanged(object sender, EventArgs e)
        {
            // InitializeComponent wires all four check boxes to this handler, including changes
            // made while PopulateFromData loads them.
            IsDirty = true;
        }

        #endregion Events

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionPerformance));
            this.u_FlowPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_EnBandwidth = new System.Windows.Forms.CheckBox();
            this.u_AllowCustColor = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomAudio = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomPrinting = new System.Windows.Forms.CheckBox();
            this.u_IcaSettingOnlyMessage = new Obrotro.WI.SnapIn.WIForms.ClientConnection.IcaSettingOnlyMessage();
            this.u_FlowPane.SuspendLayout();
            this.SuspendLayout();			

            this.u_FlowPane.Controls.Add(this.u_EnBandwidth);
            this.u_FlowPane.Controls.Add(this.u_AllowCustColor);
            this.u_FlowPane.Controls.Add(this.u_AllowCustomAudio);
            this.u_FlowPane.Controls.Add(this.u_AllowCustomPrinting);
            resources.ApplyResources(this.u_FlowPane, "u_FlowPane");
            this.u_FlowPane.Name = "u_FlowPane";
            resources.ApplyResources(this.u_EnBandwidth, "u_EnBandwidth");
            this.u_EnBandwidth.Name = "u_EnBandwidth";
            this.u_EnBandwidth.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            resources.ApplyResources(this.u_AllowCustColor, "u_AllowCustColor");
            this.u_AllowCustColor.Name = "u_AllowCustColor";
            this.u_AllowCustColor.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            resources.ApplyResources(this.u_AllowCustomAudio, "u_AllowCustomAudio");
            this.u_AllowCustomAudio.Name = "u_AllowCustomAudio";
            this.u_AllowCustomAudio.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            resources.ApplyResources(this.u_AllowCustomPrinting, "u_AllowCustomPrinting");
            this.u_AllowCustomPrinting.Name = "u_AllowCustomPrinting";
            this.u_AllowCustomPrinting.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = false;
            this.Controls.Add(this.u_FlowPane);
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Name = "ConnectionPerformance";
            resources.ApplyResources(this, "$this");
			this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            this.u_FlowPane.ResumeLayout(false);
            this.u_FlowPane.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The check boxes, panel and notice live in Controls, so the base Dispose releases
            // them.
            base.Dispose(disposing);
        }
    }
}

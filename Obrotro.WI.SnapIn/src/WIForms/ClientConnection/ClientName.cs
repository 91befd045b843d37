/*
 * Property page that edits one flag, OverrideIcaClientname, in the client connection settings
 * reached through a configuration transaction. The parameterised constructor stores the
 * transaction, shows the ICA-only notice when the configuration carries workspace control
 * settings, and loads the check box. Toggling the box marks the page dirty, and PageValidate
 * copies the box back into the model. Every model read goes through the stored transaction when it
 * is accessed, so the page caches nothing.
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
    /// PropertyPage for clientName.
    /// </summary>
    public class ClientName : BasicPropertyPage
    {
        #region Private Members

        /// <summary>
        /// PAGE_ID
        /// </summary>
        private const String PAGE_ID = "WISnapIn:CLIENTCONNECTION:CLIENTNAME";

        /// <summary>
        /// ConfigModel transaction
        /// </summary>
        private ITransaction m_configTransaction;

        private IContainer components;
        private CheckBox u_overrideIcaClientname;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
        private TableLayoutPanel u_tableLayoutPanel;
        #endregion //Private Members

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public ClientName()
            : base(PAGE_ID)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configTransaction"></param>
        public ClientName(Forms.Property.CategoryPage parent, ITransaction configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();
            // This must be assigned before the next two lines, because WorkspaceCtrlConfig and
            // PopulateFromData both read the transaction. The parameterless constructor never sets
            // it, so an instance built that way must not reach ClientConfig or
            // WorkspaceCtrlConfig.
            m_configTransaction = configTransaction;
            // Example: a WIConfiguration with a non-null WorkspaceControlConfiguration makes the
            // notice visible. Any other configuration type, or a null workspace setting, hides it.
            u_IcaSettingOnlyMessage.Visible = (WorkspaceCtrlConfig != null);
            PopulateFromData();
        }
        #endregion

        #region overridden PageBase events

        /// <summary>
        /// OnPageValidate Event
        /// </summary>
        /// <param name="navigation"></param>
        /// <returns></returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Unlike the base page, Undefined navigation also writes the setting here, and any
            // other navigation value returns true without writing. ValidateInput is not
            // overridden, so the base version returns true, and Ok, Apply and Undefined always
            // reach UpdateConfiguration.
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
            // When the stored value is true, this assignment raises CheckedChanged, so the page is
            // marked dirty while it is still being constructed.
            u_overrideIcaClientname.Checked = ClientConfig.OverrideIcaClientname;
        }

        /// <summary>
        /// Update configuration onto the model
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // Writes into the model held by the transaction. The page itself persists nothing.
            this.ClientConfig.OverrideIcaClientname = u_overrideIcaClientname.Checked;
        }

        #endregion

        #region Properties

        /// <summary>
        /// ClientConfig property
        /// </summary>
        private Obrotro.WI.ConfigModel.Client.ClientConnectionConfiguration ClientConfig
        {
            get
            {
                // Each access walks Configuration, ApplicationDeployment and
                // RemoteClientDeploymentConfiguration afresh, and a null link anywhere on that
                // path throws.
                Configuration wiConfig = m_configTransaction.Configuration;
                Obrotro.WI.ConfigModel.Client.RemoteClientDeploymentConfiguration rcDeployConfig = wiConfig.ApplicationDeployment.RemoteClientDeploymentConfiguration;
                return rcDeployConfig.ClientConnectionConfiguration;
            }
        }

        /// <summary>
        /// Returns the WorkspaceControl Configuration, if any
        /// </summary>
        private Obrotro.WI.ConfigModel.UI.WorkspaceControlConfiguration WorkspaceCtrlConfig
        {
            get
            {
                Obrotro.WI.ConfigModel.UI.WorkspaceControlConfiguration wsConfig = null;
                // The transaction is typed only as ITransaction, so the configuration is tested
                // for WIConfiguration before its workspace control settings are read. Any other
                // type yields null.
                if (m_configTransaction.Configuration is WIConfiguration)
                {
                    wsConfig = (m_configTransaction.Configuration as WIConfiguration).WorkspaceControlConfiguration;
                }
                return wsConfig;
            }
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// u_overrideIcaClientname_CheckedChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_overrideIcaClientname_CheckedChanged(object sender, EventArgs e)
        {
            // Only the dirty flag changes here; the model is untouched until PageValidate runs.
            this.IsDirty = true;
        }

        #endregion Events

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientName));
            this.u_overrideIcaClientname = new System.Windows.Forms.CheckBox();
            this.u_IcaSettingOnlyMessage = new Obrotro.WI.SnapIn.WIForms.ClientConnection.IcaSettingOnlyMessage();
            this.u_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.u_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();			
            resources.ApplyResources(this.u_overrideIcaClientname, "u_overrideIcaClientname");
            this.u_overrideIcaClientname.Name = "u_overrideIcaClientname";
            this.u_overrideIcaClientname.UseVisualStyleBackColor = true;
            this.u_overrideIcaClientname.CheckedChanged += new System.EventHandler(this.u_overrideIcaClientname_CheckedChanged);
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = true;
            resources.ApplyResources(this.u_tableLayoutPanel, "u_tableLayoutPanel");
            this.u_tableLayoutPanel.Controls.Add(this.u_overrideIcaClientname, 0, 0);
            this.u_tableLayoutPanel.Name = "u_tableLayoutPanel";
            this.Controls.Add(this.u_tableLayoutPanel);
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Name = "ClientName";
            resources.ApplyResources(this, "$this");
			this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            this.u_tableLayoutPanel.ResumeLayout(false);
            this.u_tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion
    }
}

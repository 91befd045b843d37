/*
 * Edits three parts of an ApplicationDeploymentConfiguration: the EnableWizardAutoMode flag, the
 * UpgradeClientsAtLogin flag and the install caption settings held by an embedded
 * InstallCaptionCtrl. The config constructor loads the stored values into the controls and then
 * listens for changes. Every edit runs PageDataChanged, which keeps the upgrade checkbox enabled
 * only while the auto mode box is ticked. ValidateInput copies the controls back into the same
 * configuration object. Only the config constructor sets m_Config, so a page built without it has
 * no model to load or save.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.Forms.ClientDeploy.Property
{
	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
	public class ClientDetectionPage : WIForms.BasicPropertyPage
	{
		private const string PAGE_ID = "WISnapIn:CLIENTDEPLOY:INSTALLCAPTIONPAGE";

		#region Member variables...
		private System.ComponentModel.Container components = null;
		private WIForms.ClientDeploy.Controls.InstallCaptionCtrl u_installCaptionCtrl;
		private CheckBox u_detectionCheckBox;
		private AssistiveText u_clientDetectionCaptionDesc;
		private CheckBox u_upgradeClientsAtLoginCheckBox;
		private ApplicationDeploymentConfiguration m_Config = null;
		#endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDetectionPage"/> class.
        /// </summary>
        public ClientDetectionPage() : base(PAGE_ID)
		{
			InitializeComponent();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDetectionPage"/> class.
        /// </summary>
        /// <param name="config">Not Specified.</param>
        public ClientDetectionPage(ApplicationDeploymentConfiguration config)
            : this()
        {
            // The configuration must be stored before PopulateFromData and the
            // InstallCaptionConfiguration property read it.
            m_Config = config;
            PopulateFromData();
            // Subscribing after population means any OnChange the caption control raises while it
            // is being filled does not reach this page.
            u_installCaptionCtrl.OnChange += new EventHandler(PageDataChanged);
            MaintainAccessibility();
        }

		protected override void UpdateConfiguration()
		{
			// The checkbox values and the caption settings are written straight into the shared
			// configuration object, not into a copy.
			m_Config.EnableWizardAutoMode = u_detectionCheckBox.Checked;
			m_Config.UpgradeClientsAtLogin = u_upgradeClientsAtLoginCheckBox.Checked;
			u_installCaptionCtrl.UpdateConfiguration(InstallCaptionConfiguration);
		}

		protected void UpdateControlStates()
		{
			// For example, unticking the auto mode box disables the upgrade box but leaves its
			// Checked value, so that value is still saved.
			u_upgradeClientsAtLoginCheckBox.Enabled = u_detectionCheckBox.Checked;
		}

		private void MaintainAccessibility()
		{
		}

		private void PopulateFromData()
		{
			// The checkbox handlers are attached in InitializeComponent, so setting Checked here
			// can already run PageDataChanged.
			u_detectionCheckBox.Checked = m_Config.EnableWizardAutoMode;

			u_installCaptionCtrl.PopulateFromData(InstallCaptionConfiguration);

			// The upgrade option is only editable when auto mode is stored as on.
			u_upgradeClientsAtLoginCheckBox.Enabled = m_Config.EnableWizardAutoMode;
			u_upgradeClientsAtLoginCheckBox.Checked = m_Config.UpgradeClientsAtLogin;

			// This recomputes the enabled state from the checkbox, which now mirrors the stored
			// auto mode flag.
			UpdateControlStates();
		}

        /// <summary>
        /// Gets the install caption configuration.
        /// </summary>
        /// <value>The install caption configuration.</value>
		private InstallCaptionConfiguration InstallCaptionConfiguration
		{
			get { return m_Config.InstallCaptionConfig; }
		}

        /// <summary>
        /// Pages the data changed.
        /// </summary>
        /// <param name="sender">Not Specified.</param>
        /// <param name="e">Not Specified.</param>
		protected override void PageDataChanged(object sender, EventArgs e)
		{
			// The enabled state is refreshed before the base class is told about the change.
			UpdateControlStates();
			base.PageDataChanged(sender, e);
		}

        /// <summary>
        /// Validates the input.
        /// </summary>
        /// <returns>Not Specified.</returns>
        protected override bool ValidateInput()
        {
			// Validation never rejects input; it is used as the point where the controls are saved
			// into the configuration.
			UpdateConfiguration();
			return (true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Not Specified.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        #region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientDetectionPage));
			this.u_clientDetectionCaptionDesc = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
			this.u_detectionCheckBox = new System.Windows.Forms.CheckBox();
			this.u_upgradeClientsAtLoginCheckBox = new System.Windows.Forms.CheckBox();
			this.u_installCaptionCtrl = new Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls.InstallCaptionCtrl();
			this.SuspendLayout();
            //
            // u_clientDetectionCaptionDesc
            //
			resources.ApplyResources(this.u_clientDetectionCaptionDesc, "u_clientDetectionCaptionDesc");
			this.u_clientDetectionCaptionDesc.Name = "u_clientDetectionCaptionDesc";
			this.u_clientDetectionCaptionDesc.TabStop = false;
            //
            // u_detectionCheckBox
            //
			resources.ApplyResources(this.u_detectionCheckBox, "u_detectionCheckBox");
			this.u_detectionCheckBox.Name = "u_detectionCheckBox";
			this.u_detectionCheckBox.UseVisualStyleBackColor = true;
			this.u_detectionCheckBox.CheckStateChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_upgradeClientsAtLoginCheckBox
            //
			resources.ApplyResources(this.u_upgradeClientsAtLoginCheckBox, "u_upgradeClientsAtLoginCheckBox");
			this.u_upgradeClientsAtLoginCheckBox.Name = "u_upgradeClientsAtLoginCheckBox";
			this.u_upgradeClientsAtLoginCheckBox.UseVisualStyleBackColor = true;
			this.u_upgradeClientsAtLoginCheckBox.CheckStateChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_installCaptionCtrl
            //
			resources.ApplyResources(this.u_installCaptionCtrl, "u_installCaptionCtrl");
			this.u_installCaptionCtrl.Name = "u_installCaptionCtrl";
            //
            // $this
            //
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_upgradeClientsAtLoginCheckBox);
			this.Controls.Add(this.u_installCaptionCtrl);
			this.Controls.Add(this.u_detectionCheckBox);
			this.Controls.Add(this.u_clientDetectionCaptionDesc);
			this.Name = "ClientDetectionPage";
			this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
	}
}

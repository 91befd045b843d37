/*
 * Edits the client connection settings for keyboard passthrough, PDA synchronisation and special
 * folder redirection on a property page. The constructor fills the controls from the transaction's
 * client connection configuration, and any control change marks the page dirty. PageActivate
 * enables or disables the customization checkboxes from the current AllowCustomizeSettings value.
 * PageValidate writes every control back into the same configuration when the page is confirmed or
 * applied. Config and ClientConfig are read through the transaction on each access, so reads and
 * writes reach the transaction's current configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.Resources;
namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    public class LocalResourcesPage : BasicPropertyPage
    {
        /// <summary>
        /// Identifies the page to the base class; both constructors pass it.
        /// </summary>
        private const string PAGE_ID = "WISnapIn:CLIENTCONNECTION:LOCALRESOURCESPAGE";

        /// <summary>
        /// Source of the configuration the page reads and writes; it stays unset when the designer
        /// constructor is used.
        /// </summary>
        private ITransaction m_ConfigTransaction;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private GroupBox grpKeyboard;
        private GroupBox grpPDASettings;
        private GroupBox grpSFRSettings;
        private Label u_WindowsKeysLabel;
        private ComboBox u_ApplyKeysWhen;
        private CheckBox u_AllowCustomWindowsKeys;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
        private CheckBox u_EnablePDASync;
        private CheckBox u_AllowCustomPDA;
        private AssistiveText u_SFRnote;
        private CheckBox u_ProvideToAll;
        private CheckBox u_AllowCustom;
        private AssistiveText u_PDAnote;
        private WIHelpExtender u_wiHelpExtender;

        /// <summary>
        /// For designer support
        /// </summary>
        public LocalResourcesPage()
            : base(PAGE_ID)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            MaintainAccessibility();
        }

        ////The following mechanism helps us set accessible properties for controls that do
        ////not have a predefined accessible property.
        private void MaintainAccessibility()
        {
            u_ApplyKeysWhen.AccessibleName = UIStringsHelper.TrimAccessibleName(u_WindowsKeysLabel.Text);
        }

        /// <summary>
        /// Create a new 'Local Resources' page.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configTransaction">Object containing all the configurable parts of the Web Interface</param>
        public LocalResourcesPage(CategoryPage parent, ITransaction configTransaction)
            : base(parent, PAGE_ID)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_AllowCustomWindowsKeys });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_ProvideToAll, u_AllowCustom });
            // Sends help link clicks in the folder redirection note to the help extender.
            u_SFRnote.HelpLinkClicked += u_wiHelpExtender.AssistiveTextHelpLinkClicked;

            m_ConfigTransaction = configTransaction;
            // Must follow the assignment above, since PopulateFromData reads the configuration
            // through the transaction.
            PopulateFromData();
        }

        /// <summary>
        /// Each customization checkbox is enabled only while the configuration allows customizing
        /// settings. Checked values are left untouched, so a disabled box still keeps its state and
        /// UpdateConfiguration still writes that state back.
        /// </summary>
        private void UpdateControlStates()
        {
            //We need to check the type here because the Application object also can contains the 'AllowCustomizeSettings'
            if (Config is WIConfiguration)
            {
                u_AllowCustomWindowsKeys.Enabled = ((WIConfiguration)Config).AllowCustomizeSettings;
            }

            //for the feature.conf custom setting
            u_AllowCustomPDA.Enabled = ((WIConfiguration) Config).AllowCustomizeSettings;

            bool isEnabled = ((WIConfiguration)Config).AllowCustomizeSettings;

            u_AllowCustom.Enabled = isEnabled;
            u_ProvideToAll.Enabled = isEnabled;
        }

        /// <summary>
        /// Populate the controls on this page from the provided configuration
        /// </summary>
        private void PopulateFromData()
        {
            // Clearing first keeps a repeated call from listing the options twice.
            u_ApplyKeysWhen.Items.Clear();
            u_ApplyKeysWhen.Items.Add(KeyPassthroughLocation.Local);
            u_ApplyKeysWhen.Items.Add(KeyPassthroughLocation.Remote);
            u_ApplyKeysWhen.Items.Add(KeyPassthroughLocation.Fullscreen);

            KeyboardPassthroughOption passthrough = ClientConfig.KeyPassthrough;

            // The returned instance is one of the three just added, so the selection matches an
            // existing item; for example, REMOTE selects the second entry.
            u_ApplyKeysWhen.SelectedItem = KeyPassthroughLocation.FromKeyPassthroughOption(passthrough);
            u_AllowCustomWindowsKeys.Checked = ClientConfig.AllowCustomizeKeyPassthrough;
            u_EnablePDASync.Checked = ClientConfig.VirtualCOMEnabled;
            u_AllowCustomPDA.Checked = ClientConfig.AllowCustomizeVirtualCOM;
            u_AllowCustom.Checked = ClientConfig.AllowCustomizeSpecialFolderRedirection;
            u_ProvideToAll.Checked = ClientConfig.SpecialFolderRedirection;
        }

        private Configuration Config
        {
            // Read fresh from the transaction on each access rather than cached.
            get { return m_ConfigTransaction.Configuration; }
        }
        private ClientConnectionConfiguration ClientConfig
        {
            // Walks from the configuration to its remote client deployment's connection settings
            // on every access.
            get { return Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration; }
        }

        #region Page activation and validation

        public override void PageActivate(EditorNavigation navigation)
        {
            // Refreshed on each activation, before the base activation runs, so the enabled states
            // follow the current AllowCustomizeSettings value.
            UpdateControlStates();
            base.PageActivate(navigation);
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            bool ok = true;

            // Only Undefined, Ok and Apply validate and write back; any other navigation returns
            // true and leaves the configuration unchanged.
            switch (navigation)
            {
                case EditorNavigation.Undefined:
                case EditorNavigation.Ok:
                case EditorNavigation.Apply:
                    ok = ValidateInput();

                    if (ok)
                        UpdateConfiguration();
                    break;
            }

            return ok;
        }

        protected override void UpdateConfiguration()
        {
            // Relies on the combo box holding one of the KeyPassthroughLocation items added in
            // PopulateFromData.
            KeyPassthroughLocation location = (KeyPassthroughLocation)u_ApplyKeysWhen.SelectedItem;
            ClientConfig.KeyPassthrough = location.KeyPassthroughOption;
            ClientConfig.AllowCustomizeKeyPassthrough = u_AllowCustomWindowsKeys.Checked;
            ClientConfig.VirtualCOMEnabled = u_EnablePDASync.Checked;
            ClientConfig.AllowCustomizeVirtualCOM = u_AllowCustomPDA.Checked;
            ClientConfig.AllowCustomizeSpecialFolderRedirection = u_AllowCustom.Checked;
            ClientConfig.SpecialFolderRedirection = u_ProvideToAll.Checked;
        }
        #endregion

        /// <summary>
        /// Catch value changes in any of the controls and set the
        /// dirty flag.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void anyControl_Changed(object sender, EventArgs e)
        {
            // Wired to the change events of the combo box and the five checkboxes, so any edit
            // marks the page as needing to be written.
            IsDirty = true;
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container also owns the help extender, which InitializeComponent creates
                // with it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }




        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalResourcesPage));
            this.grpKeyboard = new System.Windows.Forms.GroupBox();
            this.u_WindowsKeysLabel = new System.Windows.Forms.Label();
            this.u_ApplyKeysWhen = new System.Windows.Forms.ComboBox();
            this.u_AllowCustomWindowsKeys = new System.Windows.Forms.CheckBox();
            this.grpPDASettings = new System.Windows.Forms.GroupBox();
            this.u_PDAnote = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_EnablePDASync = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomPDA = new System.Windows.Forms.CheckBox();
            this.grpSFRSettings = new System.Windows.Forms.GroupBox();
            this.u_SFRnote = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_ProvideToAll = new System.Windows.Forms.CheckBox();
            this.u_AllowCustom = new System.Windows.Forms.CheckBox();
            this.u_IcaSettingOnlyMessage = new Obrotro.WI.SnapIn.WIForms.ClientConnection.IcaSettingOnlyMessage();
            this.u_wiHelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.grpKeyboard.SuspendLayout();
            this.grpPDASettings.SuspendLayout();
            this.grpSFRSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpKeyboard
            // 
            this.grpKeyboard.Controls.Add(this.u_WindowsKeysLabel);
            this.grpKeyboard.Controls.Add(this.u_ApplyKeysWhen);
            this.grpKeyboard.Controls.Add(this.u_AllowCustomWindowsKeys);
            resources.ApplyResources(this.grpKeyboard, "grpKeyboard");
            this.grpKeyboard.Name = "grpKeyboard";
            this.grpKeyboard.TabStop = false;
            // 
            // u_WindowsKeysLabel
            // 
            resources.ApplyResources(this.u_WindowsKeysLabel, "u_WindowsKeysLabel");
            this.u_WindowsKeysLabel.Name = "u_WindowsKeysLabel";
            // 
            // u_ApplyKeysWhen
            // 
            resources.ApplyResources(this.u_ApplyKeysWhen, "u_ApplyKeysWhen");
            this.u_ApplyKeysWhen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_ApplyKeysWhen.Name = "u_ApplyKeysWhen";
            this.u_ApplyKeysWhen.SelectedIndexChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_AllowCustomWindowsKeys
            // 
            resources.ApplyResources(this.u_AllowCustomWindowsKeys, "u_AllowCustomWindowsKeys");
            this.u_AllowCustomWindowsKeys.Name = "u_AllowCustomWindowsKeys";
            this.u_AllowCustomWindowsKeys.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // grpPDASettings
            // 
            this.grpPDASettings.Controls.Add(this.u_PDAnote);
            this.grpPDASettings.Controls.Add(this.u_EnablePDASync);
            this.grpPDASettings.Controls.Add(this.u_AllowCustomPDA);
            resources.ApplyResources(this.grpPDASettings, "grpPDASettings");
            this.grpPDASettings.Name = "grpPDASettings";
            this.grpPDASettings.TabStop = false;
            // 
            // u_PDAnote
            // 
            resources.ApplyResources(this.u_PDAnote, "u_PDAnote");
            this.u_PDAnote.Name = "u_PDAnote";
            // 
            // u_EnablePDASync
            // 
            resources.ApplyResources(this.u_EnablePDASync, "u_EnablePDASync");
            this.u_EnablePDASync.Name = "u_EnablePDASync";
            this.u_EnablePDASync.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_AllowCustomPDA
            // 
            resources.ApplyResources(this.u_AllowCustomPDA, "u_AllowCustomPDA");
            this.u_AllowCustomPDA.Name = "u_AllowCustomPDA";
            this.u_AllowCustomPDA.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // grpSFRSettings
            // 
            this.grpSFRSettings.Controls.Add(this.u_SFRnote);
            this.grpSFRSettings.Controls.Add(this.u_ProvideToAll);
            this.grpSFRSettings.Controls.Add(this.u_AllowCustom);
            resources.ApplyResources(this.grpSFRSettings, "grpSFRSettings");
            this.grpSFRSettings.Name = "grpSFRSettings";
            this.grpSFRSettings.TabStop = false;
            // 
            // u_SFRnote
            // 
            resources.ApplyResources(this.u_SFRnote, "u_SFRnote");
            this.u_SFRnote.Name = "u_SFRnote";
            // 
            // u_ProvideToAll
            // 
            resources.ApplyResources(this.u_ProvideToAll, "u_ProvideToAll");
            this.u_ProvideToAll.Name = "u_ProvideToAll";
            this.u_ProvideToAll.UseVisualStyleBackColor = true;
            this.u_ProvideToAll.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_AllowCustom
            // 
            resources.ApplyResources(this.u_AllowCustom, "u_AllowCustom");
            this.u_AllowCustom.Name = "u_AllowCustom";
            this.u_AllowCustom.UseVisualStyleBackColor = true;
            this.u_AllowCustom.CheckedChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // u_IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
            this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
            this.u_IcaSettingOnlyMessage.UseSingular = false;
            // 
            // LocalResourcesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_IcaSettingOnlyMessage);
            this.Controls.Add(this.grpPDASettings);
            this.Controls.Add(this.grpSFRSettings);
            this.Controls.Add(this.grpKeyboard);
            this.Name = "LocalResourcesPage";
            this.grpKeyboard.ResumeLayout(false);
            this.grpKeyboard.PerformLayout();
            this.grpPDASettings.ResumeLayout(false);
            this.grpPDASettings.PerformLayout();
            this.grpSFRSettings.ResumeLayout(false);
            this.grpSFRSettings.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

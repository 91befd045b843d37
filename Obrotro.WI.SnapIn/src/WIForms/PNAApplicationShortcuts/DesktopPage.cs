/*
 * A property page that edits the desktop part of a client configuration: which desktop integration
 * option applies, and whether and under what folder name shortcuts are shown. The constructor
 * groups the buttons, copies the configuration into the controls and then sets their enabled
 * states; every later input change goes through PageDataChanged, which informs the base page and
 * recomputes those states. ValidateInput checks the folder name, and UpdateConfiguration writes
 * the controls back into the same configuration objects. Radio buttons map to options in
 * PopulateFromData and back in UpdateConfiguration, and the two mappings must stay inverse.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	using Obrotro.WI.ConfigModel;	
	using Obrotro.WI.ConfigModel.PNAClient;
	using Obrotro.WI.ConfigModel.PNAClient.UI;

	using Obrotro.WI.SnapIn.Util;
	using Obrotro.WI.SnapIn.Resources;

	using Obrotro.WI.SnapIn.Forms.Controls;
	using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
	using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
	using Obrotro.WI.SnapIn.Forms.Property;

	using Microsoft.ManagementConsole;

	/// <summary>
	/// Summary description for DesktopPage.
	/// </summary>
	public class DesktopPage : BasicPropertyPage
	{
		#region Member variables

        /// <summary>
        /// The constructor passes the same identifier as a literal, so the two must be kept equal.
        /// </summary>
        private const string PAGE_ID = "WISnapIn:PNASHORTCUTS:DESKTOPPAGE";
        /// <summary>
        /// Read by PopulateFromData and written by UpdateConfiguration; the designer constructor
        /// leaves it null.
        /// </summary>
        private PNAClientConfiguration m_Config;

		#region Designer Variables

        private System.Windows.Forms.RadioButton u_UseBoth;
        private System.Windows.Forms.Panel u_SettingsPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_displayDesc;
        private System.Windows.Forms.RadioButton u_AllowUserToPlace;
        private System.Windows.Forms.RadioButton u_PlaceNever;
        private System.Windows.Forms.RadioButton u_PlaceAlways;
        private System.Windows.Forms.CheckBox u_PlacementOverride;
        private System.Windows.Forms.CheckBox u_UseCustomFolder;
        private System.Windows.Forms.CheckBox u_AllowUserToChooseFolder;
        private System.Windows.Forms.RadioButton u_UseApp;
        private System.Windows.Forms.RadioButton u_UseAdmin;
        private System.Windows.Forms.TextBox u_FolderName;
        private System.Windows.Forms.GroupBox u_FolderGroup;
        private System.Windows.Forms.GroupBox u_displayGroup;
        private System.Windows.Forms.GroupBox u_ControlGroup;
        private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText u_FolderDesc;

		#endregion

		#endregion

		#region Constructors

        /// <summary>
        /// default ctor for System.Designer
        /// </summary>
        public DesktopPage()
        {
            // No configuration is loaded here, so only the designer defaults and accessible names
            // apply.
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Initializes a new instance of the DesktopPage class.
        /// </summary>
        public DesktopPage(CategoryPage parent, PNAClientConfiguration config)
            : base(parent, "WISnapIn:PNASHORTCUTS:DESKTOPPAGE")
        {
            //snapin init
            InitializeComponent();
            MaintainAccessibility();

            //radio buttons
            ButtonHandler.CreateButtonGroup(this.u_PlaceAlways,this.u_PlaceNever,this.u_AllowUserToPlace);
            ButtonHandler.CreateButtonGroup(this.u_PlacementOverride);
            ButtonHandler.CreateButtonGroup(this.u_UseAdmin, this.u_UseApp, this.u_UseBoth);
            ButtonHandler.CreateButtonGroup(this.u_UseCustomFolder, this.u_AllowUserToChooseFolder);

            //data
            this.m_Config = config;
            // Must come before UpdateControlStates, which reads the checked states this call sets.
            PopulateFromData();
            UpdateControlStates();
        }

		#endregion

		#region Overrides

		protected override bool ValidateInput()
		{
            bool inputOK = true;

            // The folder name is checked only for the admin or both options; with the app option
            // the folder group is disabled and its text is not checked.
            if (u_UseAdmin.Checked || u_UseBoth.Checked)
            {
                // validate folder options

                if (u_UseCustomFolder.Checked)
                {
                    // there are no restrictions on folder name except that they:
                    // can't be empty
                    if (UIStringsHelper.IsTrimmedEmpty(u_FolderName.Text))
                    {
                        // An empty or whitespace-only name stops here with one message, so the
                        // path check below runs only for non-empty names.
                        MessageBoxHelper.WarningBox(Strings.MessageBox_PNAAppShortcut_DesktopFolderNameRequired_Message);
                        inputOK = false;
                    }
                    else
                    {
                        // check that it doesn't contain invalid characters
                        if (!Validator.IsValidPath(u_FolderName.Text))
                        {
                            MessageBoxHelper.WarningBox(Strings.MessageBox_PNAAppShortcut_InvalidPath_Message);
                            inputOK = false;
                        }
                    }
                }
            }

			return inputOK;
		}

		protected override void UpdateConfiguration()
		{
            DesktopIntegration desktopIntegration = m_Config.DIConfig;
            Desktop desktop = m_Config.ShortcutDisplayConfig.DesktopConfig;

            // integration radio buttons			
            if (u_UseApp.Checked)
            {
                // The app option maps to REPLACE and the both option to ADD;
                // PopulateFromData uses the same mapping in reverse, so change the two together.
                desktopIntegration.Desktop = DesktopIntegrationOptions.REPLACE;
            }
            else if (u_UseBoth.Checked)
            {
                desktopIntegration.Desktop = DesktopIntegrationOptions.ADD;
            }
            else
            {
                // Any state other than the app or both options, including the admin option, maps
                // to IGNORE.
                desktopIntegration.Desktop = DesktopIntegrationOptions.IGNORE;
            }

            //PNA Shortcut Display Folder
            UserSettableBoolean enabled = desktop.Enabled;
            // Example: with "allow user" selected the setting is modifiable, not forced, and its
            // value comes from the override box; otherwise it is forced, with value true for
            // "always" and false for "never".
            bool modifiable = u_AllowUserToPlace.Checked;
            enabled.Modifiable = modifiable;
            enabled.ForceDefault = !modifiable;
            enabled.Value = modifiable ? u_PlacementOverride.Checked : u_PlaceAlways.Checked;

            UserSettableString folderName = desktop.FolderName;
            bool folderModifiable = u_AllowUserToChooseFolder.Checked;
            // The name is trimmed; with the custom folder unchecked an empty name is stored, and
            // PopulateFromData later reads that as "no custom folder".
            folderName.Value = (u_UseCustomFolder.Checked) ? u_FolderName.Text.Trim() : "";
            folderName.Modifiable = folderModifiable;
            folderName.ForceDefault = !folderModifiable;
		}


		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer code
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopPage));
            this.u_UseBoth = new System.Windows.Forms.RadioButton();
            this.u_UseApp = new System.Windows.Forms.RadioButton();
            this.u_UseAdmin = new System.Windows.Forms.RadioButton();
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_FolderGroup = new System.Windows.Forms.GroupBox();
            this.u_FolderDesc = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_AllowUserToChooseFolder = new System.Windows.Forms.CheckBox();
            this.u_FolderName = new System.Windows.Forms.TextBox();
            this.u_UseCustomFolder = new System.Windows.Forms.CheckBox();
            this.u_displayGroup = new System.Windows.Forms.GroupBox();
            this.u_displayDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_PlacementOverride = new System.Windows.Forms.CheckBox();
            this.u_PlaceAlways = new System.Windows.Forms.RadioButton();
            this.u_PlaceNever = new System.Windows.Forms.RadioButton();
            this.u_AllowUserToPlace = new System.Windows.Forms.RadioButton();
            this.u_ControlGroup = new System.Windows.Forms.GroupBox();
            this.u_SettingsPanel.SuspendLayout();
            this.u_FolderGroup.SuspendLayout();
            this.u_displayGroup.SuspendLayout();
            this.u_ControlGroup.SuspendLayout();
            this.SuspendLayout();
            //
            // u_UseBoth
            //
            resources.ApplyResources(this.u_UseBoth, "u_UseBoth");
            this.u_UseBoth.Name = "u_UseBoth";
            this.u_UseBoth.TabStop = true;
            this.u_UseBoth.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_UseApp
            //
            resources.ApplyResources(this.u_UseApp, "u_UseApp");
            this.u_UseApp.Name = "u_UseApp";
            this.u_UseApp.TabStop = true;
            this.u_UseApp.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_UseAdmin
            //
            this.u_UseAdmin.Checked = true;
            resources.ApplyResources(this.u_UseAdmin, "u_UseAdmin");
            this.u_UseAdmin.Name = "u_UseAdmin";
            this.u_UseAdmin.TabStop = true;
            this.u_UseAdmin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_SettingsPanel
            //
            this.u_SettingsPanel.Controls.Add(this.u_FolderGroup);
            this.u_SettingsPanel.Controls.Add(this.u_displayGroup);
            this.u_SettingsPanel.Controls.Add(this.u_ControlGroup);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            //
            // u_FolderGroup
            //
            resources.ApplyResources(this.u_FolderGroup, "u_FolderGroup");
            this.u_FolderGroup.Controls.Add(this.u_FolderDesc);
            this.u_FolderGroup.Controls.Add(this.u_AllowUserToChooseFolder);
            this.u_FolderGroup.Controls.Add(this.u_FolderName);
            this.u_FolderGroup.Controls.Add(this.u_UseCustomFolder);
            this.u_FolderGroup.Name = "u_FolderGroup";
            this.u_FolderGroup.TabStop = false;
            //
            // u_FolderDesc
            //
            resources.ApplyResources(this.u_FolderDesc, "u_FolderDesc");
            this.u_FolderDesc.Name = "u_FolderDesc";
            //
            // u_AllowUserToChooseFolder
            //
            resources.ApplyResources(this.u_AllowUserToChooseFolder, "u_AllowUserToChooseFolder");
            this.u_AllowUserToChooseFolder.Name = "u_AllowUserToChooseFolder";
            this.u_AllowUserToChooseFolder.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_FolderName
            //
            resources.ApplyResources(this.u_FolderName, "u_FolderName");
            this.u_FolderName.Name = "u_FolderName";
            this.u_FolderName.TextChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_UseCustomFolder
            //
            resources.ApplyResources(this.u_UseCustomFolder, "u_UseCustomFolder");
            this.u_UseCustomFolder.Name = "u_UseCustomFolder";
            this.u_UseCustomFolder.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_displayGroup
            //
            resources.ApplyResources(this.u_displayGroup, "u_displayGroup");
            this.u_displayGroup.Controls.Add(this.u_displayDesc);
            this.u_displayGroup.Controls.Add(this.u_PlacementOverride);
            this.u_displayGroup.Controls.Add(this.u_PlaceAlways);
            this.u_displayGroup.Controls.Add(this.u_PlaceNever);
            this.u_displayGroup.Controls.Add(this.u_AllowUserToPlace);
            this.u_displayGroup.Name = "u_displayGroup";
            this.u_displayGroup.TabStop = false;
            //
            // u_displayDesc
            //
            this.u_displayDesc.AccessibleName = null;
            this.u_displayDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_displayDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_displayDesc, "u_displayDesc");
            this.u_displayDesc.Name = "u_displayDesc";
            this.u_displayDesc.TruncatedToolTipText = null;
            this.u_displayDesc.UntruncatedToolTipText = null;
            //
            // u_PlacementOverride
            //
            resources.ApplyResources(this.u_PlacementOverride, "u_PlacementOverride");
            this.u_PlacementOverride.Name = "u_PlacementOverride";
            this.u_PlacementOverride.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_PlaceAlways
            //
            this.u_PlaceAlways.Checked = true;
            resources.ApplyResources(this.u_PlaceAlways, "u_PlaceAlways");
            this.u_PlaceAlways.Name = "u_PlaceAlways";
            this.u_PlaceAlways.TabStop = true;
            this.u_PlaceAlways.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_PlaceNever
            //
            resources.ApplyResources(this.u_PlaceNever, "u_PlaceNever");
            this.u_PlaceNever.Name = "u_PlaceNever";
            this.u_PlaceNever.TabStop = true;
            this.u_PlaceNever.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_AllowUserToPlace
            //
            resources.ApplyResources(this.u_AllowUserToPlace, "u_AllowUserToPlace");
            this.u_AllowUserToPlace.Name = "u_AllowUserToPlace";
            this.u_AllowUserToPlace.TabStop = true;
            this.u_AllowUserToPlace.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            //
            // u_ControlGroup
            //
            resources.ApplyResources(this.u_ControlGroup, "u_ControlGroup");
            this.u_ControlGroup.Controls.Add(this.u_UseAdmin);
            this.u_ControlGroup.Controls.Add(this.u_UseApp);
            this.u_ControlGroup.Controls.Add(this.u_UseBoth);
            this.u_ControlGroup.Name = "u_ControlGroup";
            this.u_ControlGroup.TabStop = false;
            //
            // DesktopPage
            //
            this.Controls.Add(this.u_SettingsPanel);
            this.Name = "DesktopPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 20;
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_FolderGroup.ResumeLayout(false);
            this.u_FolderGroup.PerformLayout();
            this.u_displayGroup.ResumeLayout(false);
            this.u_ControlGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion

        // Method that maintains the correct accessible names based on the current state
        private void MaintainAccessibility()
        {
            // The folder text box has no label of its own, so it takes its accessible name from
            // the custom-folder check box.
            u_FolderName.AccessibleName = UIStringsHelper.TrimAccessibleName(u_UseCustomFolder.Text);

        }

		#region Private Methods Section

        private void PopulateFromData()
        {
            DesktopIntegration desktopIntegration = m_Config.DIConfig;
            Desktop desktop = m_Config.ShortcutDisplayConfig.DesktopConfig;

            // integration radio buttons
            DesktopIntegrationOptions option = desktopIntegration.Desktop;
            // IGNORE selects admin, REPLACE selects app and ADD selects both, the reverse of
            // UpdateConfiguration.
            u_UseAdmin.Checked = (option == DesktopIntegrationOptions.IGNORE);
            u_UseApp.Checked = (option == DesktopIntegrationOptions.REPLACE);
            u_UseBoth.Checked = (option == DesktopIntegrationOptions.ADD);

            // folder display radio buttons
            UserSettableBoolean display = desktop.Enabled;
            bool modifiable = display.Modifiable;
            bool defaultDisplay = display.Value;
            // Example: not modifiable with value true gives "always", not modifiable with false
            // gives "never", and modifiable gives "allow user", with the override box checked only
            // when the value is true.
            u_PlaceAlways.Checked = (defaultDisplay && !modifiable);
            u_PlaceNever.Checked = (!defaultDisplay && !modifiable);
            u_AllowUserToPlace.Checked = modifiable;
            u_PlacementOverride.Checked = (defaultDisplay == false) ? false : modifiable;

            // folder display properties
            UserSettableString folderName = desktop.FolderName;
            u_AllowUserToChooseFolder.Checked = folderName.Modifiable;
            // A null folder name is shown as empty text.
            u_FolderName.Text = (folderName.Value == null) ? "" : folderName.Value;
            // The custom-folder box is not stored separately; it is checked whenever a folder name
            // exists.
            u_UseCustomFolder.Checked = (u_FolderName.Text.Length > 0);
        }

        /// <summary>
        /// Update Control State based on settings
        /// </summary>
        private void UpdateControlStates()
        {
            // The folder and display settings apply only with the admin or both options, so both
            // groups and their descriptions are disabled for the app option.
            bool appDesktopDisplayEnabled = u_UseAdmin.Checked || u_UseBoth.Checked;

            u_FolderGroup.Enabled = appDesktopDisplayEnabled;
            UIControlsHelper.UpdateEnabledState(u_FolderDesc, appDesktopDisplayEnabled);
            UIControlsHelper.UpdateEnabledState(u_displayDesc, appDesktopDisplayEnabled);
            u_displayGroup.Enabled = appDesktopDisplayEnabled;
            // Within the groups, the override box depends on "allow user" and the name box depends
            // on the custom-folder check.
            u_PlacementOverride.Enabled = u_AllowUserToPlace.Checked;
            u_FolderName.Enabled = u_UseCustomFolder.Checked;
        }

		#endregion

		#region Overrides

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // The base handler runs first, then the enabled states are recomputed from the change.
            base.PageDataChanged(sender, e);
            UpdateControlStates();
        }

		#endregion
    }
}

/*
 * Edits how published applications appear in the Start menu: whether the client's menu integration
 * is ignored, replaced or added to, whether shortcuts are placed always, never or by user choice,
 * and an optional submenu folder name. The config-taking constructor builds the controls, passes
 * them to ButtonHandler in three groups, loads the bound configuration with PopulateFromData and
 * sets enabled states. Control changes route through PageDataChanged to UpdateControlsState,
 * ValidateInput checks the folder name, and UpdateConfiguration writes values back into the
 * DIConfig and menu settings of the same configuration object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Config = Obrotro.WI.ConfigModel.PNAClient;

namespace Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts
{
    public class StartMenuPage : BasicPropertyPage
    {
        private const string PAGE_ID =
            "WISnapIn:PNASHORTCUTS:STARTMENUPAGE";

        #region Member variables
        private Obrotro.WI.ConfigModel.PNAClientConfiguration m_Config = null;
        private RadioButton u_UseBoth;
        private TLabel u_displayDesc;
        private RadioButton u_AllowUserToPlace;
        private RadioButton u_PlaceNever;
        private RadioButton u_PlaceAlways;
        private CheckBox u_PlacementOverride;
        private CheckBox u_UserSpecifiedSubmenu;
        private TextBox u_FolderName;
        private CheckBox u_StartMenuFolderCb;
        private Panel u_SettingsPanel;
        private RadioButton u_UseAdmin;
        private RadioButton u_UseApp;
        private GroupBox u_ControlGroup;
        private GroupBox u_DisplayGroup;
        private GroupBox u_LocationGroup;
        #endregion

        /// <summary>
        /// Builds the controls only, without binding a configuration.
        /// </summary>
        public StartMenuPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }
        public StartMenuPage(CategoryPage parent,
            Obrotro.WI.ConfigModel.PNAClientConfiguration config) : base(parent, PAGE_ID)
        {
            InitializeComponent();
            MaintainAccessibility();
            ButtonHandler.CreateButtonGroup(new ButtonBase[] {
                u_PlaceAlways, u_PlaceNever, u_AllowUserToPlace
            });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_PlacementOverride });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] {
                u_StartMenuFolderCb, u_UserSpecifiedSubmenu
            });
            // Must be assigned before PopulateFromData, which reads from it.
            m_Config = config;
            PopulateFromData();
            UpdateControlsState();
        }

        #region Validation
        protected override bool ValidateInput()
        {
            bool valid = true;
            // The folder name is checked only when a submenu is requested and the display settings
            // are active (admin or both); an empty or whitespace name is reported before path
            // validity, so at most one warning is shown.
            if (u_StartMenuFolderCb.Checked)
            {
                if (u_UseAdmin.Checked || u_UseBoth.Checked)
                {
                    if (UIStringsHelper.IsTrimmedEmpty(u_FolderName.Text))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_PNAAppShortcut_StartSubmenuNameRequired_Message);

                        valid = false;
                    }
                    else if (!Validator.IsValidPath(u_FolderName.Text))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_PNAAppShortcut_InvalidPath_Message);

                        valid = false;
                    }
                }
            }
            return valid;
        }
        #endregion

        protected override void UpdateConfiguration()
        {
            Config.UI.DesktopIntegration di = m_Config.DIConfig;
            Config.UI.StartMenu sm = m_Config.ShortcutDisplayConfig.MenuConfig;

            // DIConfig
            if (u_UseApp.Checked)
            {
                // The three radios map to options: app gives REPLACE, both gives ADD, and admin,
                // the remaining case, gives IGNORE; PopulateFromData applies the reverse mapping.
                di.StartMenu = Config.UI.DesktopIntegrationOptions.REPLACE;
            }
            else if (u_UseBoth.Checked)
            {
                di.StartMenu = Config.UI.DesktopIntegrationOptions.ADD;
            }
            else
            {
                di.StartMenu = Config.UI.DesktopIntegrationOptions.IGNORE;
            }

            // ShortcutDisplayConfig
            Config.UserSettableBoolean enabled = sm.Enabled;
            // Only the user-choice radio makes the setting modifiable, and ForceDefault is always
            // its inverse. Value comes from the override checkbox when modifiable, else from the
            // always radio; e.g. Never selected gives Modifiable false, ForceDefault true, Value
            // false.
            bool modifiable = u_AllowUserToPlace.Checked;
            enabled.Modifiable = modifiable;
            enabled.ForceDefault = !modifiable;
            enabled.Value = modifiable ? u_PlacementOverride.Checked : u_PlaceAlways.Checked;

            // FolderName
            Config.UserSettableString folderName = sm.FolderName;
            bool userModifiable = u_UserSpecifiedSubmenu.Checked;
            // An unchecked folder box stores an empty string, which PopulateFromData reads as no
            // submenu; Modifiable follows its own checkbox regardless of the folder box.
            folderName.Value = u_StartMenuFolderCb.Checked ? u_FolderName.Text.Trim() : "";
            folderName.Modifiable = userModifiable;
            folderName.ForceDefault = !userModifiable;
        }

        private void PopulateFromData()
        {
            Config.UI.DesktopIntegration di = m_Config.DIConfig;
            Config.UI.StartMenu sm = m_Config.ShortcutDisplayConfig.MenuConfig;

            // DIConfig
            Config.UI.DesktopIntegrationOptions menu = di.StartMenu;
            u_UseAdmin.Checked = menu == Config.UI.DesktopIntegrationOptions.IGNORE;
            u_UseApp.Checked = menu == Config.UI.DesktopIntegrationOptions.REPLACE;
            u_UseBoth.Checked = menu == Config.UI.DesktopIntegrationOptions.ADD;

            // ShortcutDisplayConfig
            Config.UserSettableBoolean enabled = sm.Enabled;
            bool modifiable = enabled.Modifiable;
            bool bEnable = enabled.Value;
            // Rebuilds the three-way choice from two flags: Modifiable true selects user choice
            // with the override box showing Value; otherwise Value true selects always and false
            // selects never.
            u_PlaceAlways.Checked = bEnable && !modifiable;
            u_PlaceNever.Checked = !bEnable && !modifiable;
            u_AllowUserToPlace.Checked = modifiable;
            u_PlacementOverride.Checked = bEnable && modifiable;

            // FolderName
            Config.UserSettableString folderName = sm.FolderName;
            // An empty name leaves the folder checkbox and text at their designer defaults,
            // unchecked and blank.
            if (folderName.Value.Length > 0)
            {
                u_StartMenuFolderCb.Checked = true;
                u_FolderName.Text = folderName.Value;
            }
            u_UserSpecifiedSubmenu.Checked = folderName.Modifiable;
        }

        // Helper for maintaining accessible name
        private void MaintainAccessibility()
        {
            u_FolderName.AccessibleName = UIStringsHelper.TrimAccessibleName(u_StartMenuFolderCb.Text);
        }

        private void UpdateControlsState()
        {
            // Display and location settings are disabled when the app radio (REPLACE) is selected.
            bool bEnable = u_UseAdmin.Checked || u_UseBoth.Checked;

            u_DisplayGroup.Enabled = bEnable;
            UIControlsHelper.UpdateEnabledState(u_displayDesc, bEnable);
            u_LocationGroup.Enabled = bEnable;

            // These two depend only on their own controlling buttons, not on bEnable.
            u_PlacementOverride.Enabled = u_AllowUserToPlace.Checked;
            u_FolderName.Enabled = u_StartMenuFolderCb.Checked;
        }

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
            UpdateControlsState();
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StartMenuPage));
            this.u_SettingsPanel = new Panel();
            this.u_ControlGroup = new GroupBox();
            this.u_UseBoth = new RadioButton();
            this.u_UseAdmin = new RadioButton();
            this.u_UseApp = new RadioButton();
            this.u_LocationGroup = new GroupBox();
            this.u_StartMenuFolderCb = new CheckBox();
            this.u_FolderName = new TextBox();
            this.u_UserSpecifiedSubmenu = new CheckBox();
            this.u_DisplayGroup = new GroupBox();
            this.u_displayDesc = new TLabel();
            this.u_PlacementOverride = new CheckBox();
            this.u_PlaceAlways = new RadioButton();
            this.u_PlaceNever = new RadioButton();
            this.u_AllowUserToPlace = new RadioButton();
            this.u_SettingsPanel.SuspendLayout();
            this.u_ControlGroup.SuspendLayout();
            this.u_LocationGroup.SuspendLayout();
            this.u_DisplayGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_ControlGroup);
            this.u_SettingsPanel.Controls.Add(this.u_LocationGroup);
            this.u_SettingsPanel.Controls.Add(this.u_DisplayGroup);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_ControlGroup
            // 
            resources.ApplyResources(this.u_ControlGroup, "u_ControlGroup");
            this.u_ControlGroup.Controls.Add(this.u_UseBoth);
            this.u_ControlGroup.Controls.Add(this.u_UseAdmin);
            this.u_ControlGroup.Controls.Add(this.u_UseApp);
            this.u_ControlGroup.Name = "u_ControlGroup";
            this.u_ControlGroup.TabStop = false;
            // 
            // u_UseBoth
            // 
            resources.ApplyResources(this.u_UseBoth, "u_UseBoth");
            this.u_UseBoth.Name = "u_UseBoth";
            this.u_UseBoth.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_UseAdmin
            // 
            this.u_UseAdmin.Checked = true;
            resources.ApplyResources(this.u_UseAdmin, "u_UseAdmin");
            this.u_UseAdmin.Name = "u_UseAdmin";
            this.u_UseAdmin.TabStop = true;
            this.u_UseAdmin.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_UseApp
            // 
            resources.ApplyResources(this.u_UseApp, "u_UseApp");
            this.u_UseApp.Name = "u_UseApp";
            this.u_UseApp.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_LocationGroup
            // 
            resources.ApplyResources(this.u_LocationGroup, "u_LocationGroup");
            this.u_LocationGroup.Controls.Add(this.u_StartMenuFolderCb);
            this.u_LocationGroup.Controls.Add(this.u_FolderName);
            this.u_LocationGroup.Controls.Add(this.u_UserSpecifiedSubmenu);
            this.u_LocationGroup.Name = "u_LocationGroup";
            this.u_LocationGroup.TabStop = false;
            // 
            // u_StartMenuFolderCb
            // 
            resources.ApplyResources(this.u_StartMenuFolderCb, "u_StartMenuFolderCb");
            this.u_StartMenuFolderCb.Name = "u_StartMenuFolderCb";
            this.u_StartMenuFolderCb.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_FolderName
            // 
            resources.ApplyResources(this.u_FolderName, "u_FolderName");
            this.u_FolderName.Name = "u_FolderName";
            this.u_FolderName.TextChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_UserSpecifiedSubmenu
            // 
            resources.ApplyResources(this.u_UserSpecifiedSubmenu, "u_UserSpecifiedSubmenu");
            this.u_UserSpecifiedSubmenu.Name = "u_UserSpecifiedSubmenu";
            this.u_UserSpecifiedSubmenu.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_DisplayGroup
            // 
            resources.ApplyResources(this.u_DisplayGroup, "u_DisplayGroup");
            this.u_DisplayGroup.Controls.Add(this.u_displayDesc);
            this.u_DisplayGroup.Controls.Add(this.u_PlacementOverride);
            this.u_DisplayGroup.Controls.Add(this.u_PlaceAlways);
            this.u_DisplayGroup.Controls.Add(this.u_PlaceNever);
            this.u_DisplayGroup.Controls.Add(this.u_AllowUserToPlace);
            this.u_DisplayGroup.Name = "u_DisplayGroup";
            this.u_DisplayGroup.TabStop = false;
            // 
            // u_displayDesc
            // 
            this.u_displayDesc.AccessibleName = null;
            this.u_displayDesc.BackColor = SystemColors.Control;
            this.u_displayDesc.LinkArea = new LinkArea(0, 0);
            resources.ApplyResources(this.u_displayDesc, "u_displayDesc");
            this.u_displayDesc.Name = "u_displayDesc";
            this.u_displayDesc.TruncatedToolTipText = null;
            this.u_displayDesc.UntruncatedToolTipText = null;
            // 
            // u_PlacementOverride
            // 
            resources.ApplyResources(this.u_PlacementOverride, "u_PlacementOverride");
            this.u_PlacementOverride.Name = "u_PlacementOverride";
            this.u_PlacementOverride.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_PlaceAlways
            // 
            this.u_PlaceAlways.Checked = true;
            resources.ApplyResources(this.u_PlaceAlways, "u_PlaceAlways");
            this.u_PlaceAlways.Name = "u_PlaceAlways";
            this.u_PlaceAlways.TabStop = true;
            this.u_PlaceAlways.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_PlaceNever
            // 
            resources.ApplyResources(this.u_PlaceNever, "u_PlaceNever");
            this.u_PlaceNever.Name = "u_PlaceNever";
            this.u_PlaceNever.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_AllowUserToPlace
            // 
            resources.ApplyResources(this.u_AllowUserToPlace, "u_AllowUserToPlace");
            this.u_AllowUserToPlace.Name = "u_AllowUserToPlace";
            this.u_AllowUserToPlace.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // StartMenuPage
            // 
            this.Controls.Add(this.u_SettingsPanel);
            this.Name = "StartMenuPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 10;
            this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_ControlGroup.ResumeLayout(false);
            this.u_LocationGroup.ResumeLayout(false);
            this.u_LocationGroup.PerformLayout();
            this.u_DisplayGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

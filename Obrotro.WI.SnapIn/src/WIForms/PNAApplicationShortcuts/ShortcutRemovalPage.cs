/*
 * Edits the shortcut-removal settings of the client configuration: whether shortcuts are removed,
 * when (on exit or on logoff), what is removed, and a subfolder depth. The config-taking
 * constructor builds the controls, copies the bound object into them with PopulateFromData, then
 * sets enabled states. Every control change goes through PageDataChanged, which re-runs
 * UpdateControlsState, and UpdateConfiguration writes the controls back into the same object that
 * was passed in.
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

using Bool = Obrotro.WI.ConfigModel.PNAClient.UI.ShortcutRemoval;

namespace Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts
{
    public class ShortcutRemovalPage : BasicPropertyPage
    {
        private const string PAGE_ID =
            "WISnapIn:PNASHORTCUTS:SHORTCUTREMOVALPAGE";

        #region Member variables
        private Bool m_Config = null;
        private CheckBox u_RemovePNAShortcuts;
        private GroupBox u_settingsGroup;
        private RadioButton u_PNAOnly;
        private TLabel u_WhatLabel;
        private RadioButton u_PNAAndUser;
        private Label u_SubfolderDepth;
        private RadioButton u_OnExit;
        private NumericUpDown u_FolderDepth;
        private TLabel u_FolderDepthAssistiveLabel;
        private RadioButton u_OnLogoff;
        private TLabel u_WhenLabel;
        private Panel panel1;
        private Panel panel2;
        private IconMessage u_RemovalShortcutInfo;
        #endregion

        /// <summary>
        /// Builds the controls only; no configuration is bound and no data is loaded.
        /// </summary>
        public ShortcutRemovalPage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }
        /// <summary>
        /// Order matters: controls must exist before MaintainAccessibility reads a label's text,
        /// and m_Config must be set before PopulateFromData reads it; enabled states are computed
        /// last so they match the loaded values.
        /// </summary>
        public ShortcutRemovalPage(Bool config) : base(PAGE_ID)
        {
            InitializeComponent();
            MaintainAccessibility();
            m_Config = config;
            PopulateFromData();
            UpdateControlsState();
        }

        #region Validation
        protected override bool ValidateInput()
        {
            return true;
        }
        #endregion

        protected override void UpdateConfiguration()
        {
            // Both timing flags are gated by the master checkbox, so clearing it writes OnExit and
            // OnLogoff as false, which PopulateFromData reads back as removal turned off.
            m_Config.OnExit = u_RemovePNAShortcuts.Checked && u_OnExit.Checked;
            m_Config.OnLogoff = u_RemovePNAShortcuts.Checked && u_OnLogoff.Checked;
            m_Config.DeleteUserShortcuts = u_PNAAndUser.Checked;
            m_Config.FolderDepth = (int)u_FolderDepth.Value;
        }

        private void PopulateFromData()
        {
            // The radios hold only one timing, so OnExit wins: with OnExit false the logoff radio
            // is selected even when OnLogoff is also false, and in that case the master checkbox
            // is cleared.
            u_RemovePNAShortcuts.Checked = m_Config.OnExit || m_Config.OnLogoff;

            u_OnExit.Checked = m_Config.OnExit;
            u_OnLogoff.Checked = !u_OnExit.Checked;

            u_PNAAndUser.Checked = m_Config.DeleteUserShortcuts;
            u_PNAOnly.Checked = !u_PNAAndUser.Checked;

            // Must lie within the control's Minimum and Maximum (255 from the designer), or
            // NumericUpDown throws.
            u_FolderDepth.Value = m_Config.FolderDepth;
        }

        // Helper for maintaining accessible name
        private void MaintainAccessibility()
        {
            u_FolderDepth.AccessibleName = UIStringsHelper.TrimAccessibleName(u_SubfolderDepth.Text);
        }

        private void UpdateControlsState()
        {
            bool state = u_RemovePNAShortcuts.Checked;
            UIControlsHelper.UpdateEnabledState(u_WhenLabel, state);
            UIControlsHelper.UpdateEnabledState(u_WhatLabel, state);
            u_settingsGroup.Enabled = state;

            // Depth applies only to the PNA-and-user choice; e.g. removal on with PNA only
            // selected leaves the group enabled but the depth field and its labels disabled.
            bool foldDepState = u_PNAAndUser.Checked && state;
            u_FolderDepth.Enabled = foldDepState;
            u_SubfolderDepth.Enabled = foldDepState;
            UIControlsHelper.UpdateEnabledState(u_FolderDepthAssistiveLabel, foldDepState);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShortcutRemovalPage));
            this.u_RemovePNAShortcuts = new CheckBox();
            this.u_settingsGroup = new GroupBox();
            this.panel2 = new Panel();
            this.u_PNAOnly = new RadioButton();
            this.u_PNAAndUser = new RadioButton();
            this.panel1 = new Panel();
            this.u_OnExit = new RadioButton();
            this.u_OnLogoff = new RadioButton();
            this.u_WhatLabel = new TLabel();
            this.u_SubfolderDepth = new Label();
            this.u_FolderDepth = new NumericUpDown();
            this.u_FolderDepthAssistiveLabel = new TLabel();
            this.u_WhenLabel = new TLabel();
            this.u_RemovalShortcutInfo = new IconMessage();
            this.u_settingsGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_FolderDepth)).BeginInit();
            this.SuspendLayout();
            // 
            // u_RemovePNAShortcuts
            // 
            resources.ApplyResources(this.u_RemovePNAShortcuts, "u_RemovePNAShortcuts");
            this.u_RemovePNAShortcuts.Checked = true;
            this.u_RemovePNAShortcuts.CheckState = CheckState.Checked;
            this.u_RemovePNAShortcuts.Name = "u_RemovePNAShortcuts";
            this.u_RemovePNAShortcuts.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_settingsGroup
            // 
            resources.ApplyResources(this.u_settingsGroup, "u_settingsGroup");
            this.u_settingsGroup.Controls.Add(this.panel2);
            this.u_settingsGroup.Controls.Add(this.panel1);
            this.u_settingsGroup.Controls.Add(this.u_WhatLabel);
            this.u_settingsGroup.Controls.Add(this.u_SubfolderDepth);
            this.u_settingsGroup.Controls.Add(this.u_FolderDepth);
            this.u_settingsGroup.Controls.Add(this.u_FolderDepthAssistiveLabel);
            this.u_settingsGroup.Controls.Add(this.u_WhenLabel);
            this.u_settingsGroup.Name = "u_settingsGroup";
            this.u_settingsGroup.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.u_PNAOnly);
            this.panel2.Controls.Add(this.u_PNAAndUser);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // u_PNAOnly
            // 
            resources.ApplyResources(this.u_PNAOnly, "u_PNAOnly");
            this.u_PNAOnly.Name = "u_PNAOnly";
            this.u_PNAOnly.TabStop = true;
            this.u_PNAOnly.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_PNAAndUser
            // 
            this.u_PNAAndUser.Checked = true;
            resources.ApplyResources(this.u_PNAAndUser, "u_PNAAndUser");
            this.u_PNAAndUser.Name = "u_PNAAndUser";
            this.u_PNAAndUser.TabStop = true;
            this.u_PNAAndUser.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_OnExit);
            this.panel1.Controls.Add(this.u_OnLogoff);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_OnExit
            // 
            resources.ApplyResources(this.u_OnExit, "u_OnExit");
            this.u_OnExit.Name = "u_OnExit";
            this.u_OnExit.TabStop = true;
            this.u_OnExit.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_OnLogoff
            // 
            this.u_OnLogoff.Checked = true;
            resources.ApplyResources(this.u_OnLogoff, "u_OnLogoff");
            this.u_OnLogoff.Name = "u_OnLogoff";
            this.u_OnLogoff.TabStop = true;
            this.u_OnLogoff.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_WhatLabel
            // 
            this.u_WhatLabel.AccessibleName = null;
            this.u_WhatLabel.BackColor = SystemColors.Control;
            this.u_WhatLabel.LinkArea = new LinkArea(0, 0);
            resources.ApplyResources(this.u_WhatLabel, "u_WhatLabel");
            this.u_WhatLabel.Multiline = true;
            this.u_WhatLabel.Name = "u_WhatLabel";
            this.u_WhatLabel.TruncatedToolTipText = null;
            this.u_WhatLabel.UntruncatedToolTipText = null;
            // 
            // u_SubfolderDepth
            // 
            resources.ApplyResources(this.u_SubfolderDepth, "u_SubfolderDepth");
            this.u_SubfolderDepth.Name = "u_SubfolderDepth";
            // 
            // u_FolderDepth
            // 
            resources.ApplyResources(this.u_FolderDepth, "u_FolderDepth");
            this.u_FolderDepth.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.u_FolderDepth.Name = "u_FolderDepth";
            this.u_FolderDepth.ValueChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_FolderDepthAssistiveLabel
            // 
            this.u_FolderDepthAssistiveLabel.AccessibleName = null;
            this.u_FolderDepthAssistiveLabel.BackColor = SystemColors.Control;
            this.u_FolderDepthAssistiveLabel.LinkArea = new LinkArea(0, 0);
            resources.ApplyResources(this.u_FolderDepthAssistiveLabel, "u_FolderDepthAssistiveLabel");
            this.u_FolderDepthAssistiveLabel.Multiline = true;
            this.u_FolderDepthAssistiveLabel.Name = "u_FolderDepthAssistiveLabel";
            this.u_FolderDepthAssistiveLabel.TruncatedToolTipText = null;
            this.u_FolderDepthAssistiveLabel.UntruncatedToolTipText = null;
            // 
            // u_WhenLabel
            // 
            this.u_WhenLabel.AccessibleName = null;
            this.u_WhenLabel.BackColor = SystemColors.Control;
            this.u_WhenLabel.LinkArea = new LinkArea(0, 0);
            resources.ApplyResources(this.u_WhenLabel, "u_WhenLabel");
            this.u_WhenLabel.Multiline = true;
            this.u_WhenLabel.Name = "u_WhenLabel";
            this.u_WhenLabel.TruncatedToolTipText = null;
            this.u_WhenLabel.UntruncatedToolTipText = null;
            // 
            // u_RemovalShortcutInfo
            // 
            resources.ApplyResources(this.u_RemovalShortcutInfo, "u_RemovalShortcutInfo");
            this.u_RemovalShortcutInfo.InfoIcon = IconMessage.IconType.Information;
            this.u_RemovalShortcutInfo.Name = "u_RemovalShortcutInfo";
            // 
            // ShortcutRemovalPage
            // 
            this.Controls.Add(this.u_RemovalShortcutInfo);
            this.Controls.Add(this.u_settingsGroup);
            this.Controls.Add(this.u_RemovePNAShortcuts);
            this.Name = "ShortcutRemovalPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 30;
            this.u_settingsGroup.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_FolderDepth)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

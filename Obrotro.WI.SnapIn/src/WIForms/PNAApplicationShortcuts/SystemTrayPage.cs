/*
 * Edits whether the client shows its system tray icon and whether users may change that.
 * PopulateFromData copies the Enabled setting into two checkboxes at construction, and
 * UpdateConfiguration writes them back into the same bound object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Property;
using Config = Obrotro.WI.ConfigModel.PNAClient;

namespace Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts
{
    public class SystemTrayPage : BasicPropertyPage
    {
        private const string PAGE_ID =
            "WISnapIn:PNASHORTCUTS:SYSTEMTRAYPAGE";

        #region Member variables
        private Config.UI.SystemTray m_Config = null;
        private CheckBox u_DisplayInSyssTray;
        private CheckBox u_PlacementOverride;
        #endregion

        /// <summary>
        /// Builds the controls only, without binding a configuration.
        /// </summary>
        public SystemTrayPage() { InitializeComponent(); }
        public SystemTrayPage(CategoryPage parent, Config.UI.SystemTray config):
            base(parent, PAGE_ID)
        {
            InitializeComponent();
            m_Config = config;
            PopulateFromData();
        }

        #region Validation
        protected override bool ValidateInput()
        {
            return true;
        }
        #endregion

        protected override void UpdateConfiguration()
        {
            Config.UserSettableBoolean sys = m_Config.Enabled;
            // ForceDefault is stored as the inverse of Modifiable; PopulateFromData reads only
            // Value and Modifiable, so ForceDefault is rebuilt on each save.
            sys.Value = u_DisplayInSyssTray.Checked;
            sys.Modifiable = u_PlacementOverride.Checked;
            sys.ForceDefault = !u_PlacementOverride.Checked;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SystemTrayPage));
            this.u_DisplayInSyssTray = new CheckBox();
            this.u_PlacementOverride = new CheckBox();
            this.SuspendLayout();
            // 
            // u_DisplayInSyssTray
            // 
            this.u_DisplayInSyssTray.Checked = true;
            this.u_DisplayInSyssTray.CheckState = CheckState.Checked;
            resources.ApplyResources(this.u_DisplayInSyssTray, "u_DisplayInSyssTray");
            this.u_DisplayInSyssTray.Name = "u_DisplayInSyssTray";
            this.u_DisplayInSyssTray.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_PlacementOverride
            // 
            resources.ApplyResources(this.u_PlacementOverride, "u_PlacementOverride");
            this.u_PlacementOverride.Name = "u_PlacementOverride";
            this.u_PlacementOverride.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // SystemTrayPage
            // 
            this.Controls.Add(this.u_DisplayInSyssTray);
            this.Controls.Add(this.u_PlacementOverride);
            this.Name = "SystemTrayPage";
            this.PagePriority = 40;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        private void PopulateFromData()
        {
            Config.UserSettableBoolean sys = m_Config.Enabled;
            u_DisplayInSyssTray.Checked = sys.Value;
            u_PlacementOverride.Checked = sys.Modifiable;
        }

        /// <summary>
        /// Empty: a control change only reaches base.PageDataChanged, and both checkboxes stay
        /// enabled whatever their values.
        /// </summary>
        private void UpdateControlsState()
        {
        }

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
            UpdateControlsState();
        }
    }
}

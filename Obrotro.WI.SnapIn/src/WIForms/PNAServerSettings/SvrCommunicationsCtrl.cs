/*
 * A control that maps a client configuration's HTTPS flag, its user-modifiable source flag and its
 * refresh polling to check boxes and a duration picker. PopulateFromData reads the configuration
 * into the controls, and UpdateConfiguration writes them back. The configuration stores the poll
 * period in hours while the picker works in seconds, so both directions convert by 3600. The
 * refresh check box enables or disables the picker through its CheckedChanged handler.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
    using System;
    using System.Windows.Forms;

    using Obrotro.WI.ConfigModel;
    using PNAClient = Obrotro.WI.ConfigModel.PNAClient;
    using Obrotro.WI.SnapIn.Forms.Controls;

    public class SvrCommunicationsCtrl : UserControl
    {
        private System.Windows.Forms.GroupBox u_ServerSettingsGroup;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_refreshValue;
        private System.Windows.Forms.CheckBox u_UseSSL;
        private System.Windows.Forms.CheckBox u_allowuserCheckbox;
        private System.Windows.Forms.CheckBox u_refreshCheckbox;
        private System.ComponentModel.Container components;

        public SvrCommunicationsCtrl()
        {
            InitializeComponent();
        }

        internal void PopulateFromData(PNAClientConfiguration config)
        {
            bool useSsl = config.UseHTTPS;
            u_UseSSL.Checked = useSsl;

            // The source must be a PNAClient.UserSettable, or the cast throws
            // InvalidCastException.
            bool allowUser = ((PNAClient.UserSettable)config.ConfigSource.Source).Modifiable;
            u_allowuserCheckbox.Checked = allowUser;

            bool refreshEnabled = config.ConfigSource.Refresh.Poll.Enabled;
            // Because the designer starts this box checked, a disabled poll changes it to false;
            // that raises CheckedChanged, which disables the picker.
            u_refreshCheckbox.Checked = refreshEnabled;
            int refresh = config.ConfigSource.Refresh.Poll.Period;
            // Overrides the designer minimum of 1, setting the lower bound to one hour.
            u_refreshValue.Minimum = 3600;
            u_refreshValue.Maximum = Int32.MaxValue;
            u_refreshValue.SmallestUnit = DurationPicker.Unit.Hours;
            try
            {
                // Hours become seconds, for example 24 becomes 86400. Any exception from the
                // setter falls back to the one-hour minimum.
                u_refreshValue.Duration = refresh * 3600;
            }
            catch
            {
                u_refreshValue.Duration = u_refreshValue.Minimum;
            }
        }

        internal void UpdateConfiguration(PNAClientConfiguration config)
        {
            bool useSSL = u_UseSSL.Checked;
            config.UseHTTPS = useSSL;

            PNAClient.RedirectableURL source = config.ConfigSource.Source;
            // Modifiable and ForceDefault are saved as opposites: checked lets users change the
            // source, and unchecked forces the default.
            bool allowUser = u_allowuserCheckbox.Checked;
            ((PNAClient.UserSettable)source).Modifiable = allowUser;
            ((PNAClient.UserSettable)source).ForceDefault = ! allowUser;

            PNAClient.RefreshPolicy refreshRoot = config.ConfigSource.Refresh;
            bool refreshEnabled = u_refreshCheckbox.Checked;
            refreshRoot.Poll.Enabled = refreshEnabled;
            // Cleared on every save, whatever the UI shows.
            refreshRoot.Poll.Modifiable = false;
            int refreshSecs = u_refreshValue.Duration;
            // Integer division truncates, so 5400 seconds is saved as 1 hour; with Hours as the
            // smallest unit the picker normally yields whole hours.
            int refreshHours = refreshSecs / 3600;
            refreshRoot.Poll.Period = refreshHours;
        }

        private void UpdateControlStates()
        {
            u_refreshValue.Enabled = u_refreshCheckbox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvrCommunicationsCtrl));
            this.u_ServerSettingsGroup = new System.Windows.Forms.GroupBox();
            this.u_refreshValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_UseSSL = new System.Windows.Forms.CheckBox();
            this.u_allowuserCheckbox = new System.Windows.Forms.CheckBox();
            this.u_refreshCheckbox = new System.Windows.Forms.CheckBox();
            this.u_ServerSettingsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ServerSettingsGroup
            // 
            this.u_ServerSettingsGroup.Controls.Add(this.u_refreshValue);
            this.u_ServerSettingsGroup.Controls.Add(this.u_UseSSL);
            this.u_ServerSettingsGroup.Controls.Add(this.u_allowuserCheckbox);
            this.u_ServerSettingsGroup.Controls.Add(this.u_refreshCheckbox);
            resources.ApplyResources(this.u_ServerSettingsGroup, "u_ServerSettingsGroup");
            this.u_ServerSettingsGroup.Name = "u_ServerSettingsGroup";
            this.u_ServerSettingsGroup.TabStop = false;
            // 
            // u_refreshValue
            // 
            this.u_refreshValue.CtxAccessibilityName = "";
            this.u_refreshValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Hours;
            this.u_refreshValue.Duration = 3600;
            this.u_refreshValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_refreshValue, "u_refreshValue");
            this.u_refreshValue.Maximum = int.MaxValue;
            this.u_refreshValue.Minimum = 1;
            this.u_refreshValue.Name = "u_refreshValue";
            this.u_refreshValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Hours;
            // 
            // u_UseSSL
            // 
            resources.ApplyResources(this.u_UseSSL, "u_UseSSL");
            this.u_UseSSL.Name = "u_UseSSL";
            // 
            // u_allowuserCheckbox
            // 
            resources.ApplyResources(this.u_allowuserCheckbox, "u_allowuserCheckbox");
            this.u_allowuserCheckbox.Name = "u_allowuserCheckbox";
            // 
            // u_refreshCheckbox
            // 
            this.u_refreshCheckbox.Checked = true;
            this.u_refreshCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_refreshCheckbox, "u_refreshCheckbox");
            this.u_refreshCheckbox.Name = "u_refreshCheckbox";
            this.u_refreshCheckbox.CheckedChanged += new System.EventHandler(this.u_refreshCheckbox_CheckedChanged);
            // 
            // $this
            // 
            this.Controls.Add(this.u_ServerSettingsGroup);
            this.Name = "SvrCommunicationsCtrl";
            resources.ApplyResources(this, "$this");
            this.u_ServerSettingsGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void u_refreshCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}

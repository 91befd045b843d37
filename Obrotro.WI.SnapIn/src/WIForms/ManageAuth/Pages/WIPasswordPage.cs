/*
 * Property page that edits the explicit password settings in a configuration transaction: whether
 * users may change their password and when, and whether and how they are warned before it expires.
 * The constructor fills the controls from the configuration through PopulateFromData. Every
 * checkbox, radio button and duration change goes through PageDataChanged, which recomputes which
 * controls are enabled before passing the event on. ValidateInput writes the controls back through
 * UpdateConfiguration. The reminder duration is held by the picker in seconds but stored in the
 * configuration in whole days.
 */
using System;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
    [UITests.Support.UITestsIgnoreMember("u_ReminderLabel2", UITests.Support.IgnoreCategory.TabOrder)]
    public class WIPasswordPage : BasicPropertyPage
    {
        /// <summary>
        /// Page identifier handed to the base class constructor.
        /// </summary>
        private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGE.WIPASSWORDPAGE";
        /// <summary>
        /// The ExplicitUDP settings are fetched through this transaction on every read and write;
        /// the page keeps no copy of them.
        /// </summary>
        private ITransaction<WIConfiguration> m_configTransaction;

        public WIPasswordPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which assigns its own accessible name to the
            // duration picker, so the localized name replaces it.
            MaintainAccessibility();

        }

        /// <summary>
        /// Unlike the parameterless constructor, this one also groups the buttons and reads the
        /// configuration.
        /// </summary>
        public WIPasswordPage(CategoryPage categoryPage,
                             ITransaction<WIConfiguration> configTransaction)
            : base(categoryPage, c_PageID)
        {
            InitializeComponent();
            assistiveText1.HelpLinkClicked += u_HelpExtender.AssistiveTextHelpLinkClicked;
            MaintainAccessibility();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_ChangePassword });

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_Expiry, u_Always });

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_Custom, u_NoReminder, u_PresentationServer });

            // The transaction has to be stored before PopulateFromData, which reads the
            // configuration through it.
            m_configTransaction = configTransaction;
            PopulateFromData();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer controls

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIPasswordPage));
            this.u_ChangePassword = new System.Windows.Forms.CheckBox();
            this.u_Expiry = new System.Windows.Forms.RadioButton();
            this.u_Always = new System.Windows.Forms.RadioButton();
            this.u_HelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.u_ReminderPanel = new System.Windows.Forms.Panel();
            this.u_WarningPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_CustomWarning = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_PSWarning = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_ReminderLabel2 = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_ReminderDuration = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_ReminderLabel1 = new System.Windows.Forms.Label();
            this.u_Custom = new System.Windows.Forms.RadioButton();
            this.u_NoReminder = new System.Windows.Forms.RadioButton();
            this.u_PresentationServer = new System.Windows.Forms.RadioButton();
            this.u_ReminderDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.assistiveText1 = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_ReminderPanel.SuspendLayout();
            this.u_WarningPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ChangePassword
            // 
            resources.ApplyResources(this.u_ChangePassword, "u_ChangePassword");
            this.u_ChangePassword.Name = "u_ChangePassword";
            this.u_ChangePassword.UseVisualStyleBackColor = true;
            this.u_ChangePassword.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Expiry
            // 
            resources.ApplyResources(this.u_Expiry, "u_Expiry");
            this.u_Expiry.Checked = true;
            this.u_Expiry.Name = "u_Expiry";
            this.u_Expiry.TabStop = true;
            this.u_Expiry.UseVisualStyleBackColor = true;
            this.u_Expiry.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Always
            // 
            resources.ApplyResources(this.u_Always, "u_Always");
            this.u_Always.Name = "u_Always";
            this.u_Always.UseVisualStyleBackColor = true;
            this.u_Always.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReminderPanel
            // 
            resources.ApplyResources(this.u_ReminderPanel, "u_ReminderPanel");
            this.u_ReminderPanel.Controls.Add(this.u_WarningPanel);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderLabel2);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderDuration);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderLabel1);
            this.u_ReminderPanel.Controls.Add(this.u_Custom);
            this.u_ReminderPanel.Controls.Add(this.u_NoReminder);
            this.u_ReminderPanel.Controls.Add(this.u_PresentationServer);
            this.u_ReminderPanel.Controls.Add(this.u_ReminderDesc);
            this.u_ReminderPanel.Name = "u_ReminderPanel";
            // 
            // u_WarningPanel
            // 
            resources.ApplyResources(this.u_WarningPanel, "u_WarningPanel");
            this.u_WarningPanel.Controls.Add(this.u_CustomWarning);
            this.u_WarningPanel.Controls.Add(this.u_PSWarning);
            this.u_WarningPanel.Name = "u_WarningPanel";
            // 
            // u_CustomWarning
            // 
            resources.ApplyResources(this.u_CustomWarning, "u_CustomWarning");
            this.u_CustomWarning.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Warning;
            this.u_CustomWarning.MaximumSize = new System.Drawing.Size(389, 0);
            this.u_CustomWarning.MinimumSize = new System.Drawing.Size(0, 70);
            this.u_CustomWarning.Name = "u_CustomWarning";
            // 
            // u_PSWarning
            // 
            resources.ApplyResources(this.u_PSWarning, "u_PSWarning");
            this.u_PSWarning.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Warning;
            this.u_PSWarning.MaximumSize = new System.Drawing.Size(389, 0);
            this.u_PSWarning.Name = "u_PSWarning";
            // 
            // u_ReminderLabel2
            //
            this.u_ReminderLabel2.AccessibleName = null;
            this.u_ReminderLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.u_ReminderLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ReminderLabel2, "u_ReminderLabel2");
            this.u_ReminderLabel2.Name = "u_ReminderLabel2";
            this.u_ReminderLabel2.TabStop = false;
            this.u_ReminderLabel2.TruncatedToolTipText = null;
            this.u_ReminderLabel2.UntruncatedToolTipText = null;
            // 
            // u_ReminderDuration
            // 
            this.u_ReminderDuration.CtxAccessibilityName = "";
            this.u_ReminderDuration.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_ReminderDuration.Duration = 2;
            this.u_ReminderDuration.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_ReminderDuration, "u_ReminderDuration");
            this.u_ReminderDuration.Maximum = int.MaxValue;
            this.u_ReminderDuration.Minimum = 1;
            this.u_ReminderDuration.Name = "u_ReminderDuration";
            this.u_ReminderDuration.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_ReminderDuration.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReminderLabel1
            // 
            resources.ApplyResources(this.u_ReminderLabel1, "u_ReminderLabel1");
            this.u_ReminderLabel1.Name = "u_ReminderLabel1";
            // 
            // u_Custom
            // 
            resources.ApplyResources(this.u_Custom, "u_Custom");
            this.u_Custom.Name = "u_Custom";
            this.u_Custom.UseVisualStyleBackColor = true;
            this.u_Custom.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_NoReminder
            // 
            resources.ApplyResources(this.u_NoReminder, "u_NoReminder");
            this.u_NoReminder.Checked = true;
            this.u_NoReminder.Name = "u_NoReminder";
            this.u_NoReminder.TabStop = true;
            this.u_NoReminder.UseVisualStyleBackColor = true;
            this.u_NoReminder.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_PresentationServer
            // 
            resources.ApplyResources(this.u_PresentationServer, "u_PresentationServer");
            this.u_PresentationServer.MaximumSize = new System.Drawing.Size(389, 0);
            this.u_PresentationServer.Name = "u_PresentationServer";
            this.u_PresentationServer.UseVisualStyleBackColor = true;
            this.u_PresentationServer.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReminderDesc
            // 
            this.u_ReminderDesc.AccessibleName = null;
            this.u_ReminderDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_ReminderDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ReminderDesc, "u_ReminderDesc");
            this.u_ReminderDesc.Multiline = true;
            this.u_ReminderDesc.Name = "u_ReminderDesc";
            this.u_ReminderDesc.TruncatedToolTipText = null;
            this.u_ReminderDesc.UntruncatedToolTipText = null;
            // 
            // assistiveText1
            // 
            resources.ApplyResources(this.assistiveText1, "assistiveText1");
            this.assistiveText1.Name = "assistiveText1";
            // 
            // WIPasswordPage
            // 
            this.Controls.Add(this.assistiveText1);
            this.Controls.Add(this.u_ReminderPanel);
            this.Controls.Add(this.u_Always);
            this.Controls.Add(this.u_Expiry);
            this.Controls.Add(this.u_ChangePassword);
            this.Name = "WIPasswordPage";
            resources.ApplyResources(this, "$this");
            this.u_ReminderPanel.ResumeLayout(false);
            this.u_ReminderPanel.PerformLayout();
            this.u_WarningPanel.ResumeLayout(false);
            this.u_WarningPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox u_ChangePassword;
        private System.Windows.Forms.RadioButton u_Expiry;
        private System.Windows.Forms.RadioButton u_Always;
        private Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_HelpExtender;
        private System.Windows.Forms.Panel u_ReminderPanel;
        private System.Windows.Forms.FlowLayoutPanel u_WarningPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_CustomWarning;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_PSWarning;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_ReminderDuration;
        private System.Windows.Forms.Label u_ReminderLabel1;
        private System.Windows.Forms.RadioButton u_Custom;
        private System.Windows.Forms.RadioButton u_NoReminder;
        private System.Windows.Forms.RadioButton u_PresentationServer;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_ReminderDesc;
        private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText assistiveText1;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_ReminderLabel2;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Unchecked always means Never, whatever radio button is selected. When checked, the
        /// Expiry radio gives EXPIRED_ONLY and anything else gives ALWAYS.
        /// </summary>
        AllowChangePassword ChangePassword
        {
            get
            {
                AllowChangePassword result = AllowChangePassword.NEVER;
                if (u_ChangePassword.Checked)
                {
                    result = u_Expiry.Checked ? AllowChangePassword.EXPIRED_ONLY : AllowChangePassword.ALWAYS;
                }
                return result;
            }
        }

        /// <summary>
        /// Recomputes enable states each time the page is shown, because UsePasswordIntegration
        /// reads the SecurID settings from the configuration, which may have changed since the last
        /// refresh.
        /// </summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// Updates the configuration object from the form; always succeeds.
        /// </summary>
        protected override bool ValidateInput()
        {
            UpdateConfiguration();
            return true;
        }

        protected override void UpdateConfiguration()
        {
            ExplicitUDPAuth explicitConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;

            explicitConfig.PasswordChangePolicy = ChangePassword;

            ShowPasswordExpiryWarning warning;

            // No reminder gives NEVER; otherwise u_PresentationServer gives WINDOWS and any other
            // selection gives CUSTOM.
            if (u_NoReminder.Checked) {
                warning = ShowPasswordExpiryWarning.NEVER;
            } else {
                warning = u_PresentationServer.Checked ? ShowPasswordExpiryWarning.WINDOWS : ShowPasswordExpiryWarning.CUSTOM;
            }

            explicitConfig.PasswordExpiryWarning = warning;

            const int numSecsInDay = 24 * 60 * 60;
            // Integer division truncates to whole days: 259200 seconds gives 3, and 259199 gives
            // 2. The period is written even when the warning is NEVER or WINDOWS.
            explicitConfig.PasswordExpiryWarningPeriod = u_ReminderDuration.Duration / numSecsInDay;
        }

        private void MaintainAccessibility()
        {
            // Sets the localized accessible name of the duration picker.
            u_ReminderDuration.CtxAccessibilityName = Strings.WIForms_ManageAuth_PasswordExpiryDurationAccessibleName;
        }

        private void PopulateFromData()
        {
            ExplicitUDPAuth explicitConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;

            AllowChangePassword initialChange = explicitConfig.PasswordChangePolicy;
            u_ChangePassword.Checked = (initialChange != AllowChangePassword.NEVER);
            // A NEVER policy still checks Expiry so the radio pair has a selection once the
            // checkbox is ticked again; ChangePassword ignores the radios while the box is
            // unchecked.
            u_Expiry.Checked = (initialChange == AllowChangePassword.EXPIRED_ONLY
                || initialChange == AllowChangePassword.NEVER);
            u_Always.Checked = (initialChange == AllowChangePassword.ALWAYS);

            ShowPasswordExpiryWarning warning = explicitConfig.PasswordExpiryWarning;
            u_NoReminder.Checked = (warning == ShowPasswordExpiryWarning.NEVER);
            u_Custom.Checked = (warning == ShowPasswordExpiryWarning.CUSTOM);
            u_PresentationServer.Checked = (warning == ShowPasswordExpiryWarning.WINDOWS);

            // Days is both the starting and the smallest unit, so the picker offers nothing finer
            // than the whole days that UpdateConfiguration stores.
            u_ReminderDuration.CurrentUnit = DurationPicker.Unit.Days;
            u_ReminderDuration.SmallestUnit = DurationPicker.Unit.Days;

            const int numSecsInDay = 24 * 60 * 60;

            // Bounds and value are converted from days to seconds; for example, a period of 14
            // becomes 1209600.
            u_ReminderDuration.Minimum = explicitConfig.MinimumPasswordExpiryWarningPeriod * numSecsInDay;
            u_ReminderDuration.Maximum = explicitConfig.MaximumPasswordExpiryWarningPeriod * numSecsInDay;
            u_ReminderDuration.Duration = explicitConfig.PasswordExpiryWarningPeriod * numSecsInDay;

            UpdateControlStates();

        }

        private bool UsePasswordIntegration
        {
            get
            {
                ExplicitUDPAuth explicitConfig = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;

                // True only when SecurID is enabled and uses password integration;
                // UpdateControlStates then disables Always.
                return explicitConfig.SecurID.Enabled && explicitConfig.SecurID.PasswordIntegration;
            }
        }

        /// <summary>
        /// Updates the enable states of the UI elements (enabling/disabling) depending on the controls state.
        /// </summary>
        private void UpdateControlStates()
        {
            u_Expiry.Enabled = u_ChangePassword.Checked;

            bool enableAlways = (u_ChangePassword.Checked) && (!UsePasswordIntegration);

            // When Expiry is not already checked, forcing it raises CheckedChanged and re-enters
            // this method once through PageDataChanged; the nested run finds Expiry already
            // checked and does not set it again.
            if (enableAlways)
            {
                u_Always.Enabled = true;
            }
            else
            {
                u_Always.Enabled = false;
                // Expiry is forced on whenever Always cannot be used, so a saved ALWAYS policy
                // is quietly turned into EXPIRED_ONLY.
                u_Expiry.Checked = true;
            }

            // The panel is always shown; only its enabled state varies.
            u_ReminderPanel.Visible = true;

            // Reminder options apply only when users may change their password at any time; with
            // Expiry selected or changing turned off, the whole panel is disabled.
            u_ReminderPanel.Enabled = (u_ChangePassword.Checked && u_Always.Checked);
            UIControlsHelper.UpdateEnabledState(u_ReminderDesc, u_ChangePassword.Checked && u_Always.Checked);

            // The warning for u_PresentationServer is shown only while that option is both
            // selected and usable.
            u_PSWarning.Visible = u_ReminderPanel.Enabled && u_PresentationServer.Checked;

            u_ReminderLabel1.Enabled = u_Custom.Checked;
            UIControlsHelper.UpdateEnabledState(u_ReminderLabel2, u_Custom.Checked);

            // The duration can be edited only for Custom, but its value stays in the picker and
            // UpdateConfiguration still saves it.
            u_ReminderDuration.Enabled = u_Custom.Checked;
            u_CustomWarning.Enabled = u_ReminderPanel.Enabled && u_Custom.Checked;

        }


        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // Enable states are refreshed before the base handler sees the change.
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }


    }
}

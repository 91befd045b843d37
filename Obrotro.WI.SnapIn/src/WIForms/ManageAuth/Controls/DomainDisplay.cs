/*
 * User control that edits how the login domain field behaves: shown or hidden, and either empty or
 * prefilled with a list kept by the embedded LoginDomains control. PopulateFromData must run
 * first, because it fills u_options with the two DomainsPurpose values that every later read casts
 * from SelectedItem. Changes to the radio buttons, the drop-down or the domain list all lead to
 * UpdateControlStates, which enables controls, shows a warning and may prompt the user.
 * ValidateInput and UpdateConfiguration then check the result and write it to an ExplicitUDPAuth.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    /// <summary>
    /// UserControl for configuring username-password explicit authentication (i.e. the display of domains)
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_ListView", UITests.Support.IgnoreCategory.AccessibleName)]
    public class DomainDisplay : System.Windows.Forms.UserControl
    {
        private SeparatorBar u_domainSeparator;
        private RadioButton u_hideDomain;
        private RadioButton u_displayDomain;
        private ComboBox u_options;
        private LoginDomains u_loginDomains;
        private TLabel u_warningLabel;
        private Label u_optionsLabel;
        private System.ComponentModel.IContainer components = null;

        public DomainDisplay()
        {
            InitializeComponent();

            MaintainAccessibility();

            // Both radio buttons also share one CheckedChanged handler, so a single switch can run
            // UpdateControlStates twice.
            ButtonHandler.CreateButtonGroup(new RadioButton[] { u_displayDomain, u_hideDomain });

            u_loginDomains.Title = "";
            u_loginDomains.IsDisplayList = true;

            // Adding or removing domains re-checks the warning and the add button.
            u_loginDomains.UpdateDomains += new LoginDomains.DomainsChanged(UpdateControlStates);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        #region Code quality exemption - 43% code complexity is due to auto-generated code
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DomainDisplay));
            this.u_hideDomain = new System.Windows.Forms.RadioButton();
            this.u_displayDomain = new System.Windows.Forms.RadioButton();
            this.u_options = new System.Windows.Forms.ComboBox();
            this.u_warningLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_optionsLabel = new System.Windows.Forms.Label();
            this.u_loginDomains = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.LoginDomains();
            this.u_domainSeparator = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_hideDomain
            // 
            resources.ApplyResources(this.u_hideDomain, "u_hideDomain");
            this.u_hideDomain.Name = "u_hideDomain";
            this.u_hideDomain.UseVisualStyleBackColor = true;
            this.u_hideDomain.CheckedChanged += new System.EventHandler(this.u_displayDomainCheckedChanged);
            // 
            // u_displayDomain
            // 
            resources.ApplyResources(this.u_displayDomain, "u_displayDomain");
            this.u_displayDomain.Checked = true;
            this.u_displayDomain.Name = "u_displayDomain";
            this.u_displayDomain.TabStop = true;
            this.u_displayDomain.UseVisualStyleBackColor = true;
            this.u_displayDomain.CheckedChanged += new System.EventHandler(this.u_displayDomainCheckedChanged);
            // 
            // u_options
            // 
            this.u_options.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_options.FormattingEnabled = true;
            resources.ApplyResources(this.u_options, "u_options");
            this.u_options.Name = "u_options";
            this.u_options.SelectedIndexChanged += new System.EventHandler(this.u_optionsValueChanged);
            this.u_options.SelectedValueChanged += new System.EventHandler(this.u_optionsValueChanged);
            // 
            // u_warningLabel
            // 
            this.u_warningLabel.AccessibleName = null;
            this.u_warningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_warningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_warningLabel, "u_warningLabel");
            this.u_warningLabel.Multiline = true;
            this.u_warningLabel.Name = "u_warningLabel";
            this.u_warningLabel.TabStop = false;
            this.u_warningLabel.TruncatedToolTipText = null;
            this.u_warningLabel.UntruncatedToolTipText = null;
            // 
            // u_optionsLabel
            // 
            resources.ApplyResources(this.u_optionsLabel, "u_optionsLabel");
            this.u_optionsLabel.Name = "u_optionsLabel";
            // 
            // u_loginDomains
            // 
            resources.ApplyResources(this.u_loginDomains, "u_loginDomains");
            this.u_loginDomains.Name = "u_loginDomains";
            // 
            // u_domainSeparator
            // 
            resources.ApplyResources(this.u_domainSeparator, "u_domainSeparator");
            this.u_domainSeparator.Name = "u_domainSeparator";
            this.u_domainSeparator.TabStop = false;
            // 
            // DomainDisplay
            // 
            this.Controls.Add(this.u_optionsLabel);
            this.Controls.Add(this.u_warningLabel);
            this.Controls.Add(this.u_loginDomains);
            this.Controls.Add(this.u_options);
            this.Controls.Add(this.u_displayDomain);
            this.Controls.Add(this.u_hideDomain);
            this.Controls.Add(this.u_domainSeparator);
            this.Name = "DomainDisplay";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region member functions
        internal bool ValidateInput()
        {
            bool domainValid = true;

            // An empty list is allowed only with the Empty option; PrePopulated with zero domains
            // shows a warning and returns false.
            if ((DomainsPurpose)u_options.SelectedItem == DomainsPurpose.PrePopulated
                 && u_loginDomains.Domains.Items.Count == 0)
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_NoDomainSpecified_Message);
                domainValid = false;
            }

            return domainValid;
        }

        internal void UpdateConfiguration(ExplicitUDPAuth config)
        {
            config.DomainFieldHidden = u_hideDomain.Checked;
            if ((DomainsPurpose)u_options.SelectedItem == DomainsPurpose.Empty)
            {
                // Choosing Empty discards any domains still in the list by writing a new empty
                // list.
                config.DisplayDomains = new System.Collections.Generic.List<string>();
            }
            else
            {
                u_loginDomains.UpdateConfiguration(config);
            }
        }

        internal void PopulateFromData(ExplicitUDPAuth config)
        {
            u_hideDomain.Checked = config.DomainFieldHidden;
            u_displayDomain.Checked = !config.DomainFieldHidden;

            // Clearing first keeps repeated calls from adding the two options a second time.
            u_options.Items.Clear();
            u_options.Items.Add(DomainsPurpose.Empty);
            u_options.Items.Add(DomainsPurpose.PrePopulated);

            u_loginDomains.PopulateFromData(config);

            // The option follows the loaded list: 0 domains gives Empty, and 3 gives PrePopulated.
            // Setting SelectedItem raises the change events, which run UpdateControlStates.
            u_options.SelectedItem = u_loginDomains.Domains.Items.Count == 0
                ? DomainsPurpose.Empty
                : DomainsPurpose.PrePopulated;

           u_loginDomains.Enabled = (DomainsPurpose)u_options.SelectedItem == DomainsPurpose.PrePopulated;
        }

        private void MaintainAccessibility()
        {
            u_options.AccessibleName = UIStringsHelper.TrimAccessibleName(u_optionsLabel.Text);
        }

        private void UpdateControlStates()
        {
            // warning message enabled when:
            // 1. Hide Domain field box is checked
            // 2. there is only one domain in the list
            bool enableWarning = false;
            u_loginDomains.Enabled = (DomainsPurpose)u_options.SelectedItem == DomainsPurpose.PrePopulated;
            // u_options is enabled here only when the field is hidden; nothing in this method
            // disables it.
            if (u_hideDomain.Checked)
            {
                u_options.Enabled = true;

                if ((DomainsPurpose)u_options.SelectedItem == DomainsPurpose.PrePopulated)
                {
                    // For example, a hidden field with PrePopulated and 1 domain shows the warning
                    // and disables adding, so the list cannot grow past one while the field is
                    // hidden.
                    enableWarning = (u_loginDomains.Domains.Items.Count == 1);
                }
                // With 2 or more domains, Yes empties the list. No checks Display Domain again,
                // which re-enters this method through CheckedChanged with hide unchecked.
                if (u_loginDomains.Domains.Items.Count > 1)
                {
                    switch (MessageBoxHelper.YesNoBox(Strings.MessageBox_ManageAuth_HideDomainField_Message))
                    {
                        case Forms.CtxButtons.Yes: u_loginDomains.ClearDomains(); break;
                        default: u_displayDomain.Checked = true; break;
                    }
                }
            }

            u_warningLabel.TabStop = enableWarning;
            u_warningLabel.Visible = enableWarning;

            u_loginDomains.EnableAddButton(!enableWarning);
        }

        /// <summary>
        /// Subscribed to both SelectedIndexChanged and SelectedValueChanged, so one selection
        /// change runs UpdateControlStates twice, and that method must give the same result on a
        /// repeat call.
        /// </summary>
        private void u_optionsValueChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void u_displayDomainCheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
        #endregion
    }
}

/*
 * A property page that chooses the two-factor option for explicit authentication, stored in the
 * ExplicitUDP settings of a configuration transaction. The constructor that takes a transaction
 * builds the controls and fills the combo with four fixed options, plus a custom entry when one is
 * configured. It then selects the option derived from the current settings. Changes to the combo
 * or to either child control go to PageDataChanged, which switches which explanatory label and
 * settings control are visible. ValidateInput writes the selection and the SecurID and RADIUS
 * child settings back into the configuration.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
    public class WIASP2FactorPage : BasicPropertyPage
    {
        private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGES.WIASP2FACTORPAGE";

        private ITransaction<WIConfiguration> m_configTransaction;
        private System.Windows.Forms.ComboBox u_2factorCombo;
        private System.Windows.Forms.Label u_2factorLabel;
        private System.Windows.Forms.FlowLayoutPanel u_flowPanel;
        private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.ASPSecurIDCtrl u_SecurID;
        private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.RadiusServersCtrl u_Radius;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_l_disabled;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_l_radius;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_l_securid;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_l_custom;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_l_safeword;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls only. No transaction is held and no data is loaded.
        /// </summary>
        public WIASP2FactorPage() : base()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public WIASP2FactorPage(CategoryPage categoryPage, ITransaction<WIConfiguration> configTransaction) :
            base(categoryPage, c_PageID)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;
            // Runs after InitializeComponent because it reads the label text applied from
            // resources.
            MaintainAccessibility();
            PopulateFromData();
        }

        /// <summary>
        /// Validation also saves: the configuration is written here and the page never rejects
        /// input.
        /// </summary>
        override protected bool ValidateInput()
        {
            UpdateConfiguration();
            return true;
        }

        override protected void UpdateConfiguration()
        {
            AuthenticationConfiguration aConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
            ExplicitAuth aUDPAuth = aConfig.ExplicitUDP;
            TwoFactorAuthOption aOption = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem);

            // Blank combo text is treated like Disable, but only when the selected option is none
            // of SafeWord, SecurID or RADIUS, because those branches are tested first.
            bool isEmptyString = UIStringsHelper.IsTrimmedEmpty(u_2factorCombo.Text);
            if (aOption == TwoFactorAuthOption.SafeWord)
            {
                // These branches only set the chosen option's flag and do not clear the others.
                aUDPAuth.SafeWord.Enabled = true;
            }
            else if (aOption == TwoFactorAuthOption.SecurID)
            {
                aUDPAuth.SecurID.Enabled = true;
            }
            else if (aOption == TwoFactorAuthOption.RADIUS)
            {
                aUDPAuth.RADIUS.Enabled = true;
            }
            else if (aOption == TwoFactorAuthOption.Disable || isEmptyString)
            {
                aUDPAuth.DisableTwoFactor();
            }
            else // aOption == TwoFactorAuthOption.Custom
            {
                // Any other selection is taken as custom, named by the combo text. The text is
                // editable only when population switched the combo to DropDown style.
                aUDPAuth.CustomTwoFactor.Name = u_2factorCombo.Text;
                aUDPAuth.CustomTwoFactor.Enabled = true;
            }

            // The child controls write their own settings after the option, whichever option was
            // chosen.
            u_SecurID.UpdateConfiguration(aConfig, aConfig.ExplicitUDP);
            u_Radius.UpdateConfiguration(aConfig, aConfig.ExplicitUDP);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages.WIASP2FactorPage));
            this.u_2factorCombo = new System.Windows.Forms.ComboBox();
            this.u_2factorLabel = new System.Windows.Forms.Label();
            this.u_flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_l_disabled = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_l_radius = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_l_securid = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_l_custom = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_l_safeword = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_SecurID = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.ASPSecurIDCtrl();
            this.u_Radius = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.RadiusServersCtrl();
            this.u_flowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_2factorCombo
            // 
            resources.ApplyResources(this.u_2factorCombo, "u_2factorCombo");
            this.u_2factorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_2factorCombo.Name = "u_2factorCombo";
            this.u_2factorCombo.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_2factorLabel
            // 
            this.u_2factorLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_2factorLabel, "u_2factorLabel");
            this.u_2factorLabel.Name = "u_2factorLabel";
            this.u_2factorLabel.UseCompatibleTextRendering = true;
            // 
            // u_flowPanel
            // 
            resources.ApplyResources(this.u_flowPanel, "u_flowPanel");
            this.u_flowPanel.Controls.Add(this.u_l_disabled);
            this.u_flowPanel.Controls.Add(this.u_l_radius);
            this.u_flowPanel.Controls.Add(this.u_l_securid);
            this.u_flowPanel.Controls.Add(this.u_l_custom);
            this.u_flowPanel.Controls.Add(this.u_l_safeword);
            this.u_flowPanel.Controls.Add(this.u_SecurID);
            this.u_flowPanel.Controls.Add(this.u_Radius);
            this.u_flowPanel.Name = "u_flowPanel";
            // 
            // u_l_disabled
            // 
            this.u_l_disabled.AccessibleName = null;
            this.u_l_disabled.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_disabled.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_disabled, "u_l_disabled");
            this.u_l_disabled.Name = "u_l_disabled";
            this.u_l_disabled.TruncatedToolTipText = null;
            this.u_l_disabled.UntruncatedToolTipText = null;
            // 
            // u_l_radius
            // 
            this.u_l_radius.AccessibleName = null;
            this.u_l_radius.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_radius.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_radius, "u_l_radius");
            this.u_l_radius.Name = "u_l_radius";
            this.u_l_radius.TruncatedToolTipText = null;
            this.u_l_radius.UntruncatedToolTipText = null;
            // 
            // u_l_securid
            // 
            this.u_l_securid.AccessibleName = null;
            this.u_l_securid.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_securid.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_securid, "u_l_securid");
            this.u_l_securid.Name = "u_l_securid";
            this.u_l_securid.TruncatedToolTipText = null;
            this.u_l_securid.UntruncatedToolTipText = null;
            // 
            // u_l_custom
            // 
            this.u_l_custom.AccessibleName = null;
            this.u_l_custom.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_custom.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_custom, "u_l_custom");
            this.u_l_custom.Name = "u_l_custom";
            this.u_l_custom.TruncatedToolTipText = null;
            this.u_l_custom.UntruncatedToolTipText = null;
            // 
            // u_l_safeword
            // 
            this.u_l_safeword.AccessibleName = null;
            this.u_l_safeword.BackColor = System.Drawing.SystemColors.Control;
            this.u_l_safeword.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_l_safeword, "u_l_safeword");
            this.u_l_safeword.Name = "u_l_safeword";
            this.u_l_safeword.TruncatedToolTipText = null;
            this.u_l_safeword.UntruncatedToolTipText = null;
            // 
            // u_SecurID
            // 
            resources.ApplyResources(this.u_SecurID, "u_SecurID");
            this.u_SecurID.Name = "u_SecurID";
            this.u_SecurID.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_Radius
            // 
            resources.ApplyResources(this.u_Radius, "u_Radius");
            this.u_Radius.Name = "u_Radius";
            this.u_Radius.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // WIASP2FactorPage
            // 
            this.Controls.Add(this.u_flowPanel);
            this.Controls.Add(this.u_2factorCombo);
            this.Controls.Add(this.u_2factorLabel);
            this.Name = "WIASP2FactorPage";
            resources.ApplyResources(this, "$this");
            this.u_flowPanel.ResumeLayout(false);
            this.u_flowPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void PopulateFromData()
        {
            AuthenticationConfiguration aConfig = m_configTransaction.Configuration.AuthenticationConfiguration;

            u_2factorCombo.Items.Clear();
            u_2factorCombo.Items.Add(TwoFactorAuthOption.Disable);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.SecurID);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.SafeWord);
            u_2factorCombo.Items.Add(TwoFactorAuthOption.RADIUS);

            TwoFactorAuthOption aEnabledOption = TwoFactorAuthOption.FromExplicitAuth(aConfig.ExplicitUDP);

            // The custom entry is listed only when a custom name is configured. The combo then
            // becomes editable so that name can be changed.
            if (aConfig.ExplicitUDP.CustomTwoFactor.Name != null) // Only add the actual configured option
            {
                TwoFactorAuthOption.Custom.Text = aConfig.ExplicitUDP.CustomTwoFactor.Name;
                u_2factorCombo.Items.Add(TwoFactorAuthOption.Custom);
                u_2factorCombo.DropDownStyle = ComboBoxStyle.DropDown;
            }

            // Selection comes after every item, including Custom, is added, so the option derived
            // from ExplicitUDP can be matched in the list.
            u_2factorCombo.SelectedItem = aEnabledOption;

            u_Radius.PopulateFromData(aConfig.ExplicitUDP);
            u_SecurID.PopulateFromData(aConfig.ExplicitUDP);
            // The child controls are filled before visibility is set, so they hold current data
            // when shown.
            UpdateControlStates();
        }

        /// <summary>
        /// Each label is shown only when its option is selected. The settings controls appear only
        /// for SecurID and RADIUS.
        /// </summary>
        private void UpdateControlStates()
        {
            AuthenticationConfiguration aConfig = m_configTransaction.Configuration.AuthenticationConfiguration;

            u_l_disabled.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.Disable);
            u_l_custom.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.Custom);
            u_l_radius.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.RADIUS);
            u_l_safeword.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.SafeWord);
            u_l_securid.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.SecurID);
            u_SecurID.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.SecurID);
            u_Radius.Visible = ((TwoFactorAuthOption)u_2factorCombo.SelectedItem == TwoFactorAuthOption.RADIUS);
        }

        private void MaintainAccessibility()
        {
            u_2factorCombo.AccessibleName = u_2factorLabel.Text;
        }


        /// <summary>
        /// Refreshes visibility before passing the change on to the base page.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
            base.PageDataChanged(sender, e);
        }
    }
}

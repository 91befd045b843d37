/*
 * Property page that chooses between allowing logins from any domain and restricting them to a
 * listed set, stored in the ExplicitUDP settings of either a WI or a PNA configuration. The
 * two-argument constructor groups the radio buttons, hides the domain list's reordering buttons,
 * listens for domain list changes and fills the page from the model. Radio button and domain list
 * changes mark the page dirty. ValidateInput rejects a restriction with no domains, and
 * UpdateConfiguration writes the restriction flag and lets the domain list control write its own
 * entries. The link label raises OnLinkClick so the hosting code can react.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;

// Managment console
using Microsoft.ManagementConsole;

// WI API
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Routing.Server;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
    /// <summary>
    /// The domain restriction page for explicit authentication settings
    /// </summary>
    public class DomainRestrictionPage : BasicPropertyPage
    {
        // General data and methods for synchroning and validating user input
        private const String c_PageID = "WISnapIn:MANAGEAUTH.PAGES.DOMAINRESTRICTIONPAGE";

        // Holds all UI data until it is valid and marked dirty ("Apply" has been pressed).
        private ITransaction m_configTransaction = null;

        /// <summary>
        /// Holds both radio buttons, the domain list, the warning and the link, laid out in flow
        /// order.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_pageDescription;
        private System.Windows.Forms.RadioButton u_allowAny;
        private System.Windows.Forms.RadioButton u_restrictDomains;
        private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.LoginDomains u_domainList;
        private Obrotro.WI.SnapIn.Forms.Controls.TLinkLabel u_tLinkLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_restrictionWarning;
        private System.ComponentModel.IContainer components = null;

        #region ui methods

        /// <summary>
        /// Used by the Logon Point Wizard
        /// </summary>
        /// <param name="navigation"></param>
        /// <returns></returns>
        public override Boolean PageValidate(EditorNavigation navigation)
        {
            // Cancel returns false without validating; any other navigation validates and, when
            // valid, writes the page into the transaction.
            Boolean page_valid = false;

            if (navigation != EditorNavigation.Cancel)
            {
                page_valid = ValidateInput();
                if (page_valid)
                {
                    // do not update transactions here because are not sure
                    // if the whole wizard is Finished or Cancelled at this point!
                    UpdateConfiguration();
                }
            }

            return page_valid;
        }

        /// <summary>
        /// Validates input from the user.
        /// </summary>
        /// <returns></returns>
        protected override Boolean ValidateInput()
        {
            Boolean isValid = true;
            
            // Only the restrict option needs domains: with it checked and 0 entries, a warning
            // shows and the page is invalid; "allow any" with an empty list passes.
            if (u_restrictDomains.Checked && u_domainList.Domains.Items.Count == 0)
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_RestrictedDomainRequired_Message);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Updates the model based on changes made to this page
        /// </summary>
        protected override void UpdateConfiguration()
        {
            Obrotro.WI.ConfigModel.Configuration configuration = m_configTransaction.Configuration;

            ExplicitUDPAuth explicitUDP;
            // Any configuration that is not a WIConfiguration is cast to PNAConfiguration, so a
            // third type would throw InvalidCastException.
            if(configuration is WIConfiguration)
            {
                explicitUDP = ((WIConfiguration)configuration).AuthenticationConfiguration.ExplicitUDP;
            }
            else
            {
                explicitUDP = ((PNAConfiguration)configuration).AuthenticationConfiguration.ExplicitUDP;
            }

            // The two radio buttons are exclusive, so "not allow any" is the same as the restrict
            // option being chosen.
            explicitUDP.DomainsRestricted = !u_allowAny.Checked;
            u_domainList.UpdateConfiguration(explicitUDP);
        }

        #endregion

        #region private utility methods

        /// <summary>
        /// Picks the ExplicitUDP settings the same way UpdateConfiguration does: from the WI
        /// configuration, or from the PNA configuration otherwise.
        /// </summary>
        private ExplicitUDPAuth ExplicitUDP
        {
            get
            {
                Obrotro.WI.ConfigModel.Configuration configuration = m_configTransaction.Configuration;

                return configuration is WIConfiguration
                    ? ((WIConfiguration)configuration).AuthenticationConfiguration.ExplicitUDP
                    : ((PNAConfiguration)configuration).AuthenticationConfiguration.ExplicitUDP;
            }
        }

        /// <summary>
        /// Populate UI from model.
        /// </summary>
        private void PopulateFromData()
        {
            // Needs m_configTransaction set, so it only works on pages built with the two-argument
            // constructor.
            ExplicitUDPAuth auth = ExplicitUDP;

            // Both radio buttons sit in u_bodyPanel, so checking this one unchecks u_allowAny. If
            // the value changes, OnRadioButtonsChanged runs and sets IsDirty.
            u_restrictDomains.Checked = auth.DomainsRestricted;
            u_domainList.PopulateFromData(auth);
            // The link and its warning appear only for DAC or WI sites where explicit
            // authentication is enabled. The warning always follows the link's visibility.
            u_tLinkLabel.Visible = (m_configTransaction.Configuration.Type == SiteType.DAC ||
                                   m_configTransaction.Configuration.Type == SiteType.WI)
                                   && auth.Enabled;  
            u_restrictionWarning.Visible = u_tLinkLabel.Visible;
            UpdateControlStates();
        }

        private void UpdateControlStates()
        {
            // The domain list can only be edited while the restrict option is chosen; its contents
            // stay as they are when it is disabled.
            u_domainList.Enabled = u_restrictDomains.Checked;
        }

        #endregion

        #region constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public DomainRestrictionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructs the DomainRestrictionPage
        /// </summary>
        /// <param name="categoryPage">The category page that hosts this property page.</param>
        /// <param name="configTransaction">The configuration transaction from the calling window.</param>
        public DomainRestrictionPage(CategoryPage categoryPage, ITransaction configTransaction)
            : base(categoryPage, c_PageID)
        {
            InitializeComponent();
            // Groups the two radio buttons through the shared helper before the page is filled
            // from the model.
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_allowAny, u_restrictDomains });

            u_domainList.ShowUpDown = false;
            // Stored before PopulateFromData, which reads the configuration through this
            // transaction.
            m_configTransaction = configTransaction;
            // Subscribing before PopulateFromData means domain list changes during the fill also
            // reach OnDomainsChanged.
            u_domainList.UpdateDomains += new LoginDomains.DomainsChanged(OnDomainsChanged);
            PopulateFromData();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainRestrictionPage));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_allowAny = new System.Windows.Forms.RadioButton();
            this.u_restrictDomains = new System.Windows.Forms.RadioButton();
            this.u_domainList = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.LoginDomains();
            this.u_restrictionWarning = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_tLinkLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLinkLabel();
            this.u_pageDescription = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.AccessibleDescription = null;
            this.u_bodyPanel.AccessibleName = null;
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.BackgroundImage = null;
            this.u_bodyPanel.Controls.Add(this.u_allowAny);
            this.u_bodyPanel.Controls.Add(this.u_restrictDomains);
            this.u_bodyPanel.Controls.Add(this.u_domainList);
            this.u_bodyPanel.Controls.Add(this.u_restrictionWarning);
            this.u_bodyPanel.Controls.Add(this.u_tLinkLabel);
            this.u_bodyPanel.Font = null;
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_allowAny
            // 
            this.u_allowAny.AccessibleDescription = null;
            this.u_allowAny.AccessibleName = null;
            resources.ApplyResources(this.u_allowAny, "u_allowAny");
            this.u_allowAny.BackgroundImage = null;
            this.u_allowAny.Checked = true;
            this.u_allowAny.Font = null;
            this.u_allowAny.Name = "u_allowAny";
            this.u_allowAny.TabStop = true;
            this.u_allowAny.UseVisualStyleBackColor = true;
            this.u_allowAny.CheckedChanged += new System.EventHandler(this.OnRadioButtonsChanged);
            // 
            // u_restrictDomains
            // 
            this.u_restrictDomains.AccessibleDescription = null;
            this.u_restrictDomains.AccessibleName = null;
            resources.ApplyResources(this.u_restrictDomains, "u_restrictDomains");
            this.u_restrictDomains.BackgroundImage = null;
            this.u_restrictDomains.Font = null;
            this.u_restrictDomains.Name = "u_restrictDomains";
            this.u_restrictDomains.UseVisualStyleBackColor = true;
            this.u_restrictDomains.CheckedChanged += new System.EventHandler(this.OnRadioButtonsChanged);
            // 
            // u_domainList
            // 
            this.u_domainList.AccessibleDescription = null;
            this.u_domainList.AccessibleName = null;
            resources.ApplyResources(this.u_domainList, "u_domainList");
            this.u_domainList.BackgroundImage = null;
            this.u_domainList.Font = null;
            this.u_domainList.Name = "u_domainList";
            // 
            // u_restrictionWarning
            // 
            this.u_restrictionWarning.AccessibleDescription = null;
            this.u_restrictionWarning.AccessibleName = null;
            this.u_restrictionWarning.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_restrictionWarning, "u_restrictionWarning");
            this.u_restrictionWarning.BackgroundImage = null;
            this.u_restrictionWarning.Font = null;
            this.u_restrictionWarning.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Warning;
            this.u_restrictionWarning.Name = "u_restrictionWarning";
            // 
            // u_tLinkLabel
            // 
            this.u_tLinkLabel.AccessibleDescription = null;
            this.u_tLinkLabel.AccessibleName = null;
            this.u_tLinkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_tLinkLabel, "u_tLinkLabel");
            this.u_tLinkLabel.Font = null;
            this.u_tLinkLabel.KeyHandlingMode = Obrotro.WI.SnapIn.Forms.Controls.KeyHandlingMode.Dialog;
            this.u_tLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_tLinkLabel.Name = "u_tLinkLabel";
            this.u_tLinkLabel.ShowTruncatedTextToolTip = true;
            this.u_tLinkLabel.TabStop = true;
            this.u_tLinkLabel.ToolTip = null;
            this.u_tLinkLabel.TruncatedToolTipText = null;
            this.u_tLinkLabel.UntruncatedToolTipText = null;
            this.u_tLinkLabel.UseCompatibleTextRendering = true;
            this.u_tLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_tLinkLabel_LinkClicked);
            // 
            // u_pageDescription
            // 
            this.u_pageDescription.AccessibleDescription = null;
            this.u_pageDescription.AccessibleName = null;
            resources.ApplyResources(this.u_pageDescription, "u_pageDescription");
            this.u_pageDescription.BackColor = System.Drawing.SystemColors.Control;
            this.u_pageDescription.BackgroundImage = null;
            this.u_pageDescription.Font = null;
            this.u_pageDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_pageDescription.Multiline = true;
            this.u_pageDescription.Name = "u_pageDescription";
            this.u_pageDescription.TruncatedToolTipText = null;
            this.u_pageDescription.UntruncatedToolTipText = null;
            // 
            // DomainRestrictionPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.u_pageDescription);
            this.Controls.Add(this.u_bodyPanel);
            this.Font = null;
            this.Name = "DomainRestrictionPage";
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region events

        /// <summary>
        /// Raised when the link label is clicked; with no subscriber the click does nothing.
        /// </summary>
        internal event LinkClickHandler OnLinkClick;

        /// <summary>
        /// Both buttons fire CheckedChanged on each switch, so reacting to the restrict button
        /// alone refreshes control states once per switch; either event marks the page dirty.
        /// </summary>
        private void OnRadioButtonsChanged(object sender, EventArgs e)
        {
            if (sender == u_restrictDomains)
            {
                UpdateControlStates();
            }
            IsDirty = true;
        }

        /// <summary>
        /// Called by the domain list whenever its entries change, so edits to the list count as
        /// page changes.
        /// </summary>
        private void OnDomainsChanged()
        {
            // refresh view
            UpdateControlStates();

            // page changed
            IsDirty = true;
        }

        private void u_tLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OnLinkClick != null) OnLinkClick();
        }

        /// <summary>
        /// Parameterless callback used by OnLinkClick; the click details are not passed on.
        /// </summary>
        internal delegate void LinkClickHandler();

        #endregion

    }
}

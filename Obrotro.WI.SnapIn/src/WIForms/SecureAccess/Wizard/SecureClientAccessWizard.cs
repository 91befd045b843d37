/*
 * Drives a wizard that edits the DMZ routing settings of a configuration held in a transaction.
 * The constructor builds one instance of every page into AllPagesList but adds only the
 * ConnectionType page; pages call UpdateSecureGatewayPages or UpdateAddressTranslationsPage to
 * show or hide the optional ones. On finish, each BasicWizardPage still in the wizard writes its
 * edits through UpdateConfiguration, and then the commit delegate runs.
 * SecureClientAccessConfigHelpers scans a routing policy's rules and default rule for gateway or
 * translation access methods. The SecureGateway and STA pages wrap settings controls that are
 * bound to a routing policy when the page is constructed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ManagementConsole;
using System.ComponentModel;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.PNAClient.UI;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard
{
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AcceptButton)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class SecureClientAccessWizard : WizardBase
    {
        // Pages identification. Defines the page ordering
        internal enum PageKey
        {
            ConnectionType = 0,
            AddressTranslations = 1,
            SecureGateway = 2,
            STA = 3
        }

        /// <summary>
        /// Transaction whose Configuration is read through ConfigurationTransaction and
        /// DMZRoutingPolicy; only the public constructor sets it, so an instance made by the
        /// private constructor keeps null here.
        /// </summary>
        private ITransaction<Configuration> m_configTransaction = null;

        // Commit the changes (Object should save in memory the changes for transacted operations)
        private PropertyDialog.CommitDelegate m_commitDelegate = null;

        private IContainer components;

        /// <summary>
        /// Designer constructor: it sets neither the transaction nor the commit delegate and skips
        /// CreateWizard, so no pages exist on such an instance.
        /// </summary>
        private SecureClientAccessWizard() : base()
        {
            InitializeComponent();
        }

        public SecureClientAccessWizard(String siteName,
                            ITransaction<Configuration> configTransaction,
                            PropertyDialog.CommitDelegate commitDelegate)
        {
            // Custom member initialization
            m_configTransaction = configTransaction;
            // Both fields are set before CreateWizard, which constructs pages that are handed this
            // wizard, so anything read during that construction already sees the transaction.
            m_commitDelegate = commitDelegate;

            InitializeComponent();

            CreateWizard();

            // Set the title of the wizard
            this.Title = UIStringsHelper.CreateWindowTitle(this.Title, siteName);
        }

        #region Wizardcreation/update

        private void CreateWizard()
        {
            // Add the list of all possible pages
            AllPagesList[PageKey.AddressTranslations] = new AddressTranslations(this);
            // All four pages are created up front, even those never shown, so each page
            // constructor runs here and binds its settings control at construction time.
            AllPagesList[PageKey.SecureGateway] = new SecureGateway(this);
            AllPagesList[PageKey.STA] = new Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard.STA(this);
            AllPagesList[PageKey.ConnectionType] = new ConnectionType(this);
            
            // Add at least the first page
            AddPage(AllPagesList[PageKey.ConnectionType]);
        }

        #endregion Wizardcreation/update

        #region Wizard Overrides

        /// <summary>
        /// The pages update and the commit runs before base.OnFinish; if UpdateConfiguration or the
        /// commit delegate throws, base.OnFinish is not reached.
        /// </summary>
        protected override bool OnFinish(EventArgs e)
        {
            // We should go into the list of pages that were added and make
            // them update the configuration with the changes made

            foreach (PageBase page in AllPagesList.Values)
            {
                BasicWizardPage poPage = page as BasicWizardPage;
                // Only pages that ContainsPage reports as currently in the wizard write their
                // settings, so input left on a page that was removed again is not saved; entries
                // that are not BasicWizardPage are ignored.
                if (poPage != null && ContainsPage(poPage))
                {
                    poPage.UpdateConfiguration();
                }
            }

            // Update the configuration
            m_commitDelegate();

            return base.OnFinish(e);
        }
        #endregion Wizard Overrides

        #region Methods called back from the pages

        /// <summary>
        /// The secure gateway and STA pages are always shown or hidden together, driven by the one
        /// flag.
        /// </summary>
        internal void UpdateSecureGatewayPages(bool enable)
        {
            this.UpdateOptionalPage(PageKey.SecureGateway, enable);
            this.UpdateOptionalPage(PageKey.STA, enable);
        }

        internal void UpdateAddressTranslationsPage(bool enable)
        {
            this.UpdateOptionalPage(PageKey.AddressTranslations, enable);
        }

        #endregion Methods called back from the pages

        #region Configuration helper methods

        internal ITransaction<Configuration> ConfigurationTransaction { get { return m_configTransaction; } }
        /// <summary>
        /// Returns the routing policy of a WIConfiguration or a PNAConfiguration, and null for any
        /// other configuration type.
        /// </summary>
        internal ConnectionRoutingPolicy DMZRoutingPolicy { 
            get {
                ConnectionRoutingPolicy DMZRoutingPolicy = null;
                if (ConfigurationTransaction.Configuration is WIConfiguration)
                {
                    DMZRoutingPolicy = ((WIConfiguration)ConfigurationTransaction.Configuration).DMZRoutingPolicy;
                }
                else if (ConfigurationTransaction.Configuration is PNAConfiguration)
                {
                    DMZRoutingPolicy = ((PNAConfiguration)ConfigurationTransaction.Configuration).DMZRoutingPolicy;
                }
                return DMZRoutingPolicy;
            } 
        }
        /// <summary>
        /// Recomputed on every read, so it reflects the policy's rules as they are at the moment of
        /// the call.
        /// </summary>
        internal bool HasSGRule { get { return SecureClientAccessConfigHelpers.HasSGRule(DMZRoutingPolicy); } }

        internal bool HasTranslationRule { get { return SecureClientAccessConfigHelpers.HasTranslationRule(DMZRoutingPolicy); } }

        #endregion Configuration helper methods

        protected override void Dispose(bool disposing)
        {
            // The wizard's InitializeComponent never creates a container, so components stays null
            // and only base.Dispose does work.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary>
        /// Sets the help topic on u_helpExtender, which this class does not declare, and turns off
        /// the step display.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureClientAccessWizard));
            this.SuspendLayout();
            // 
            // SecureClientAccessWizard
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.secureClientAccess);
            this.Name = "SecureClientAccessWizard";
            this.ShowSteps = false;
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Stateless checks over a routing policy; both public methods read its Rules and Default
    /// directly, so they expect a non-null policy.
    /// </summary>
    static class SecureClientAccessConfigHelpers
    {
        #region Config Analysis Methods

        /// <summary>
        /// Determines whether any rule, or the default rule, uses a secure gateway access method
        /// </summary>
        /// <param name="DMZRoutingPolicy"></param>
        internal static bool HasSGRule(ConnectionRoutingPolicy DMZRoutingPolicy) 
        {
            // The flag is overwritten for each rule and the loop breaks at the first match, so a
            // true value survives; Default is checked only when no listed rule matched. Example: a
            // non-gateway rule followed by an SGAlternate rule gives true at the second rule
            // without reading Default.
            bool hasSGRule = false;
            foreach (ConnectionRoutingRule rule in DMZRoutingPolicy.Rules)
            {
                // The access method is taken from a ClientRuleListViewItem built on the rule, not
                // read from the rule directly.
                ClientRuleListViewItem crlvi = new ClientRuleListViewItem(rule);
                hasSGRule = isMethodSG(crlvi.Method);
                if (hasSGRule)
                {
                    break;
                }
            }
            if (!hasSGRule)
            {
                ClientRuleListViewItem crlvi = new ClientRuleListViewItem(DMZRoutingPolicy.Default);
                hasSGRule = isMethodSG(crlvi.Method);
            }
            return hasSGRule;
        }

        /// <summary>
        /// SGDirect, SGAlternate and SGTranslated count as gateway methods; every other value gives
        /// false.
        /// </summary>
        static private bool isMethodSG(AccessMethod method)
        {
            bool isSGRule = false;
            if (AccessMethod.SGDirect.Equals(method))
            {
                isSGRule = true;
            }
            else if (AccessMethod.SGAlternate.Equals(method))
            {
                isSGRule = true;
            }
            else if (AccessMethod.SGTranslated.Equals(method))
            {
                isSGRule = true;
            }
            return isSGRule;
        }

        /// <summary>
        /// Determines whether any rule, or the default rule, uses an address translation access method
        /// </summary>
        /// <param name="DMZRoutingPolicy"></param>
        internal static bool HasTranslationRule(ConnectionRoutingPolicy DMZRoutingPolicy)
        {
            // Same scan as HasSGRule: stop at the first matching rule, and fall back to the
            // default rule only when none matched.
            bool hasTranslationRule = false;
            foreach (ConnectionRoutingRule rule in DMZRoutingPolicy.Rules)
            {
                ClientRuleListViewItem crlvi = new ClientRuleListViewItem(rule);
                hasTranslationRule = isMethodTranslation(crlvi.Method);
                if (hasTranslationRule)
                {
                    break;
                }
            }
            if (!hasTranslationRule)
            {
                ClientRuleListViewItem crlvi = new ClientRuleListViewItem(DMZRoutingPolicy.Default);
                hasTranslationRule = isMethodTranslation(crlvi.Method);
            }
            return hasTranslationRule;
        }
        
        /// <summary>
        /// Translated and SGTranslated count; SGTranslated is both a gateway and a translation
        /// method, so one such rule makes both HasSGRule and HasTranslationRule true.
        /// </summary>
        static private bool isMethodTranslation(AccessMethod method)
        {
            bool isTranslationRule = false;
            if (AccessMethod.Translated.Equals(method))
            {
                isTranslationRule = true;
            }
            else if (AccessMethod.SGTranslated.Equals(method))
            {
                isTranslationRule = true;
            }
            return isTranslationRule;
        }

        #endregion Config Analysis Methods

    }

    #region SecureClientAccessWizard pages

    /// <summary>
    /// Page for the secure gateway settings: it delegates validation and saving to its settings
    /// control and flags the wizard for confirmation whenever that control reports a change.
    /// </summary>
    public class SecureGateway : BasicWizardPage
    {
        private IContainer components;
        private Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings.SGSettingsLeaf u_SGSettingsLeaf;
        private AssistiveText u_AssistiveText;
        private global::Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_HelpExtender;

        /// <summary>
        /// Designer constructor: there is no parent wizard, and the settings control gets no
        /// policy.
        /// </summary>
        public SecureGateway()
        {
            InitializeComponent();
        }

        public SecureGateway(SecureClientAccessWizard parent) : base(parent)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates u_SGSettingsLeaf; assigning it
            // earlier would find the field null.
            u_SGSettingsLeaf.Configuration = this.DMZRoutingPolicy;

            // Help links in the assistive text are handled by this page's own WIHelpExtender,
            // created in InitializeComponent.
            u_AssistiveText.HelpLinkClicked += new EventHandler<AssistiveTextLinkClickedEventArgs>(u_HelpExtender.AssistiveTextHelpLinkClicked);
        }

        protected internal override bool ValidateInput(bool silent)
        {
            return u_SGSettingsLeaf.ValidateInput(silent);
        }

        internal override void UpdateConfiguration()
        {
            u_SGSettingsLeaf.UpdateConfiguration();
        }

        /// <summary>
        /// Wired to the settings control's DataChanged event in InitializeComponent.
        /// </summary>
        private void DataChanged(object sender, EventArgs e)
        {
            m_WizBase.RequiresConfirmation = true;
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureGateway));
            this.u_SGSettingsLeaf = new Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings.SGSettingsLeaf();
            this.u_AssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_HelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_SGSettingsLeaf
            // 
            resources.ApplyResources(this.u_SGSettingsLeaf, "u_SGSettingsLeaf");
            this.u_SGSettingsLeaf.Name = "u_SGSettingsLeaf";
            this.u_SGSettingsLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_AssistiveText
            // 
            resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
            this.u_AssistiveText.Name = "u_AssistiveText";
            // 
            // SecureGateway
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AssistiveText);
            this.Controls.Add(this.u_SGSettingsLeaf);
            this.Name = "SecureGateway";
            this.ParentSize = EditorSize.Normal;
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Page for the STA settings, built like SecureGateway but with an information label in place
    /// of the assistive text and help extender.
    /// </summary>
    public class STA : BasicWizardPage
    {
        private IContainer components;
        private Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings.STASettingsLeaf u_STASettingsLeaf;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_InfoLabel;

        public STA()
        {
            InitializeComponent();
        }

        public STA(SecureClientAccessWizard parent) : base(parent)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates u_STASettingsLeaf.
            u_STASettingsLeaf.Configuration = this.DMZRoutingPolicy;
        }

        protected internal override bool ValidateInput(bool silent)
        {
            return u_STASettingsLeaf.ValidateInput(silent);
        }

        internal override void UpdateConfiguration()
        {
            u_STASettingsLeaf.UpdateConfiguration();
        }

        private void DataChanged(object sender, EventArgs e)
        {
            m_WizBase.RequiresConfirmation = true;
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // STA's InitializeComponent never creates a components container, so this null check
            // keeps Dispose to the base call alone.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STA));
            this.u_STASettingsLeaf = new Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings.STASettingsLeaf();
            this.u_InfoLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_STASettingsLeaf
            // 
            resources.ApplyResources(this.u_STASettingsLeaf, "u_STASettingsLeaf");
            this.u_STASettingsLeaf.Name = "u_STASettingsLeaf";
            this.u_STASettingsLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            this.u_InfoLabel.AccessibleName = null;
            this.u_InfoLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_InfoLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_InfoLabel, "u_InfoLabel");
            this.u_InfoLabel.Multiline = true;
            this.u_InfoLabel.Name = "u_InfoLabel";
            this.u_InfoLabel.TruncatedToolTipText = null;
            this.u_InfoLabel.UntruncatedToolTipText = null;
            // 
            // STA
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_InfoLabel);
            this.Controls.Add(this.u_STASettingsLeaf);
            this.Name = "STA";
            this.ResumeLayout(false);

        }

        #endregion
    }

    #endregion SecureClientAccessWizard pages
}

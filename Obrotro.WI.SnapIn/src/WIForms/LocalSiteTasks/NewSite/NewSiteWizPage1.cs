/*
 * The site-type selection page of the new-site wizard, with three radio buttons for WI, DAC and
 * PNA. Leaving the page forward writes the checked type into the NewSiteWizardInfo object shared
 * with the parent wizard. That step and any radio change also mark the host wizard as needing
 * confirmation. Radio changes also keep only the checked type's description label as a tab stop.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.Forms.Controls;
using Strings = Obrotro.WI.SnapIn.Resources.Strings;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms;
using ResourceImages = Obrotro.WI.SnapIn.Resources.Images;
using ConfigModel = Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn;
using Forms = Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// SiteType selection page
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class NewSiteWizPage1 : PageBase
    {
        #region constructors
        /// <summary>
        /// This constructor leaves m_WizInfo null, so the forward path of PageValidate needs the
        /// constructor that takes the wizard.
        /// </summary>
        public NewSiteWizPage1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Wizard object</param>
        public NewSiteWizPage1(NewSiteWizard parent) 
        {
            InitializeComponent();            
            // The parent's CreateWizard sets NewSiteWizardInfo before it constructs this page, so
            // the reference held here is the wizard's own info object.
            m_WizInfo = parent.NewSiteWizardInfo;
        }
        #endregion

        #region PageValidate
        /// <summary>
        /// PageValidate method is called when any page is about to be closed.
        /// </summary>
        /// <param name="navigation">direction of the navigation</param>
        /// <returns>false to indicate that the page is not valid and must not be closed</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Only Forward navigation is handled. Every direction returns true, so this page never
            // blocks closing.
            switch (navigation)
            {
                case EditorNavigation.Forward:
                    UpdateConfiguration();
                    
                    if (HostDialog != null)
                    {
                        // The cast throws InvalidCastException if the host dialog is not a
                        // WizardBase.
                        Obrotro.WI.SnapIn.Forms.WizardBase dialog = (Obrotro.WI.SnapIn.Forms.WizardBase)HostDialog;
                        dialog.RequiresConfirmation = true;
                    }
                    break;
            }

            return true;
        }
        #endregion
        
        private void UpdateConfiguration()
        {
            // If no radio is checked, Type keeps its earlier value, such as the type the wizard
            // was created with.
            if (u_siteTypeWIRadio.Checked)
            {
                m_WizInfo.Type = ConfigModel.SiteType.WI;
            }
            else if (u_siteTypeDACRadio.Checked)
            {
                m_WizInfo.Type = ConfigModel.SiteType.DAC;
            }
            else if (u_siteTypePNARadio.Checked)
            {
                m_WizInfo.Type = ConfigModel.SiteType.PNA;
            }
        }

        private void UpdateControlStates()
        {
            u_CPSLabel.TabStop = u_siteTypeWIRadio.Checked;
            u_PNALabel.TabStop = u_siteTypePNARadio.Checked;
            u_DACLabel.TabStop = u_siteTypeDACRadio.Checked;
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizPage1));
            this.u_siteTypeWIRadio = new System.Windows.Forms.RadioButton();
            this.u_siteTypePNARadio = new System.Windows.Forms.RadioButton();
            this.u_CPSLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_PNALabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_DACLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_siteTypeDACRadio = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // u_siteTypeWIRadio
            // 
            this.u_siteTypeWIRadio.Checked = true;
            resources.ApplyResources(this.u_siteTypeWIRadio, "u_siteTypeWIRadio");
            this.u_siteTypeWIRadio.Name = "u_siteTypeWIRadio";
            this.u_siteTypeWIRadio.TabStop = true;
            this.u_siteTypeWIRadio.CheckedChanged += new System.EventHandler(this.u_Radio_CheckedChanged);
            // 
            // u_siteTypePNARadio
            // 
            resources.ApplyResources(this.u_siteTypePNARadio, "u_siteTypePNARadio");
            this.u_siteTypePNARadio.Name = "u_siteTypePNARadio";
            this.u_siteTypePNARadio.CheckedChanged += new System.EventHandler(this.u_Radio_CheckedChanged);
            // 
            // u_CPSLabel
            // 
            this.u_CPSLabel.AccessibleName = null;
            this.u_CPSLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_CPSLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_CPSLabel, "u_CPSLabel");
            this.u_CPSLabel.Multiline = true;
            this.u_CPSLabel.Name = "u_CPSLabel";
            this.u_CPSLabel.TruncatedToolTipText = null;
            this.u_CPSLabel.UntruncatedToolTipText = null;
            // 
            // u_PNALabel
            // 
            this.u_PNALabel.AccessibleName = null;
            this.u_PNALabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_PNALabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_PNALabel, "u_PNALabel");
            this.u_PNALabel.Multiline = true;
            this.u_PNALabel.Name = "u_PNALabel";
            this.u_PNALabel.TabStop = false;
            this.u_PNALabel.TruncatedToolTipText = null;
            this.u_PNALabel.UntruncatedToolTipText = null;
            // 
            // u_DACLabel
            // 
            this.u_DACLabel.AccessibleName = null;
            this.u_DACLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_DACLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_DACLabel, "u_DACLabel");
            this.u_DACLabel.Multiline = true;
            this.u_DACLabel.Name = "u_DACLabel";
            this.u_DACLabel.TabStop = false;
            this.u_DACLabel.TruncatedToolTipText = null;
            this.u_DACLabel.UntruncatedToolTipText = null;
            // 
            // u_siteTypeDACRadio
            // 
            resources.ApplyResources(this.u_siteTypeDACRadio, "u_siteTypeDACRadio");
            this.u_siteTypeDACRadio.Name = "u_siteTypeDACRadio";
            // 
            // NewSiteWizPage1
            // 
            this.Controls.Add(this.u_DACLabel);
            this.Controls.Add(this.u_siteTypeDACRadio);
            this.Controls.Add(this.u_PNALabel);
            this.Controls.Add(this.u_CPSLabel);
            this.Controls.Add(this.u_siteTypePNARadio);
            this.Controls.Add(this.u_siteTypeWIRadio);
            this.Name = "NewSiteWizPage1";
            this.PropertyPageDescription = null;
            this.PropertyPageTitle = null;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RadioButton u_siteTypeWIRadio;
        private TLabel u_CPSLabel;
        private TLabel u_PNALabel;
        private TLabel u_DACLabel;
        private System.Windows.Forms.RadioButton u_siteTypeDACRadio;
        private System.Windows.Forms.RadioButton u_siteTypePNARadio;
        #endregion

        #region Private Data
        private NewSiteWizardInfo m_WizInfo;
        #endregion

        /// <summary>
        /// Only the WI and PNA radios have this handler. Radios in the same container uncheck one
        /// another, so choosing DAC still unchecks WI or PNA and raises their CheckedChanged. For
        /// example, moving from WI to DAC runs this handler once, through WI.
        /// </summary>
        private void u_Radio_CheckedChanged(object sender, EventArgs e)
        {
            if (HostDialog != null)
            {
                Obrotro.WI.SnapIn.Forms.WizardBase dialog = 
                    (Obrotro.WI.SnapIn.Forms.WizardBase)HostDialog;
                dialog.RequiresConfirmation = true;
            }
            UpdateControlStates();
        }
    }
}

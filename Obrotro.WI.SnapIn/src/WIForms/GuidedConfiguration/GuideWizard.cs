/*
 * A guided configuration wizard for one LocalSite, whose page set depends on the site type and its
 * authentication point. The constructor builds every page object, but only adds some of them to
 * the wizard. On finish, each page that is in the wizard and implements IPageSummary writes its
 * part into the site's Configuration object. The wizard also holds the explicit-auth flag, which
 * DomainRestrictionPage reads when it is activated.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.GuidedConfiguration
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    [UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
    public class GuideWizard : WizardBase
    {

        #region PageKey Enum

        /// <summary>
        /// Keys into AllPagesList. The order of the pages in the wizard comes from the AddPage
        /// calls in CreateWizard, not from these numbers.
        /// </summary>
        internal enum PageKey
        {
            PrimaryFarm = 0,
            AuthenticationMethod = 1,
            DomainRestriction = 2,
            SiteLayout = 3,
            RADE = 4,
            AGE = 5,
            Summary = 6
        }//end enum PageKey

        #endregion

        #region Fields (private)

        LocalSite m_Site;
        private System.ComponentModel.IContainer components;

        // cache whether ADFS is enabled
        private bool m_EnableADFS;

        // used by the pages to determine correct text in message to administrator.
        internal bool m_isExplicitAuth;

        #endregion

        #region Constructors

        // default constructor required for resource management
        private GuideWizard()
        {
            InitializeComponent();
        }

        public GuideWizard(LocalSite site)
        {
            m_Site = site;

            // Worked out once from the site's authentication point when the wizard is constructed.
            m_EnableADFS = AuthPoint.IsADFS(m_Site.AuthPoint);

            InitializeComponent();

            // Built after InitializeComponent so it extends the title loaded from resources with
            // the site's display name.
            Title = UIStringsHelper.CreateWindowTitle(Title, site.CompoundDisplayName);

            CreateWizard();
        }

        #endregion //Constructors

        #region IsExplicitAuth Property

        internal bool IsExplicitAuth
        {
            get
            {
                return m_isExplicitAuth;
            }
            set
            {
                m_isExplicitAuth = value;
            }

        }

        #endregion


       #region Methods (private)

        /// <summary>
        /// Creates the wizard and its pages
        /// </summary>
        private void CreateWizard()
        {
            // All five pages are constructed whatever the site type, so OnFinish must skip the
            // ones that were never added.
            AllPagesList[PageKey.PrimaryFarm] = new PrimaryFarmPage(m_Site.Type);
            AllPagesList[PageKey.AuthenticationMethod] = new DefineAuthMethodPage();
            AllPagesList[PageKey.DomainRestriction] = new DomainRestrictionPage();
            AllPagesList[PageKey.SiteLayout] = new SiteLayoutPage();
            AllPagesList[PageKey.RADE] = new RADEPage();

            // For a WI or DAC site with an AuthPointWI, the sequence is PrimaryFarm,
            // AuthenticationMethod, DomainRestriction, SiteLayout, RADE, Summary. For another WI
            // or DAC site, the two authentication pages drop out. For any other type, only
            // PrimaryFarm, RADE and Summary remain.
            AddPage(AllPagesList[PageKey.PrimaryFarm]);

            // Authentication and domain pages appear only for WI and DAC sites using AuthPointWI.
            // Site layout appears for any WI or DAC site.
            if (m_Site.Type == SiteType.WI || m_Site.Type == SiteType.DAC)
            {
                if (m_Site.AuthPoint is AuthPointWI)
                {
                    AddPage(AllPagesList[PageKey.AuthenticationMethod]);
                    AddPage(AllPagesList[PageKey.DomainRestriction]);
                }

                AddPage(AllPagesList[PageKey.SiteLayout]);
            }

            AddPage(AllPagesList[PageKey.RADE]);

            AllPagesList[PageKey.Summary] = new Obrotro.WI.SnapIn.Forms.Wizard.SummaryPage();
            AddPage(AllPagesList[PageKey.Summary]);
        }

        protected override bool OnFinish(EventArgs e)
        {
            Configuration config = m_Site.Configuration;

            // A site with no Configuration still finishes through the base class, but no page
            // writes anything.
            if (null != config)
            {
                foreach (PageBase page in this.AllPagesList.Values)
                {
                    IPageSummary pageSummary = page as IPageSummary;
                    // ContainsPage leaves out pages that were built but never added, such as
                    // DomainRestriction for a site without AuthPointWI.
                    if (null != pageSummary && this.ContainsPage(page))
                    {
                        pageSummary.UpdateConfiguration(config);
                    }
                }
            }

            return base.OnFinish(e);
        }
        #endregion
		
		#region Protected
		#region Protected Methods

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#endregion

		#region Private

		#region Private Methods

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuideWizard));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "GuideWizard";
            this.ShowSteps = false;
            this.ResumeLayout(false);

        }

		#endregion

		#endregion

		#endregion
    }
}

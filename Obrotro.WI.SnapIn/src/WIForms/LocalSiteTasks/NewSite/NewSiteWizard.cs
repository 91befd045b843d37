using System.ComponentModel;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Localizer = Obrotro.WI.SnapIn.Resources.Localizer;
using Strings = Obrotro.WI.SnapIn.Resources.Strings;
using Obrotro.WI.ConfigManagement;
using ConfigModel = Obrotro.WI.ConfigModel;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
	/// <summary>
	/// Class to implement Create new site wizard.
	/// </summary>
	[UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
	[UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	public class NewSiteWizard : WizardBase
	{
		#region Constructor
        public NewSiteWizard()
        {
            InitializeComponent();
        } 

		/// <summary>
		/// Builds the page list for the given site type and keeps the optional pages in step with
		/// later type changes.
		/// </summary>
		public NewSiteWizard(
				ConfigModel.SiteType siteType)
		{
            InitializeComponent();
            CreateWizard(siteType);
            // Subscribed after CreateWizard because the info object is created there; subscribing
            // earlier would touch a null NewSiteWizardInfo.
            NewSiteWizardInfo.TypeChanged += AuthLocation_PageVisibleChange;
        }

        /// <summary>
        /// Create the new site wizard of the input type
        /// </summary>
        /// <param name="siteType"></param>
        private void CreateWizard(
            ConfigModel.SiteType siteType)
        {
            // Create Pages
            NewSiteWizardInfo = new NewSiteWizardInfo();
            NewSiteWizardInfo.Type = siteType;

            // Every page is registered here, even if not added below, so UpdateOptionalPage can
            // show it later by key.
            AllPagesList[PageKey.SiteType] = new NewSiteWizPage1(this);
            AllPagesList[PageKey.IISHosting] = new NewSiteWizPage2(this);
            AllPagesList[PageKey.AuthLocation] = new AuthenticationPoint(this);
            AllPagesList[PageKey.AccessGatewaySSO] = new AccessGatewaySSO(this);
            AllPagesList[PageKey.Summary] = new NewSiteWizPage4(this);
            AllPagesList[PageKey.Progress] = new NewSiteWizPage5(this);

            // The site type page appears only when no type was given, i.e. the enum default value.
            if (siteType == default(ConfigModel.SiteType))
            {
                AddPage(AllPagesList[PageKey.SiteType]);
            }

            AddPage(AllPagesList[PageKey.IISHosting]);

            // Only WI and DAC sites ask for the authentication location; the same rule
            // is applied again in AuthLocation_PageVisibleChange.
            if (siteType == ConfigModel.SiteType.WI ||
                siteType == ConfigModel.SiteType.DAC)
            {
                AddPage(AllPagesList[PageKey.AuthLocation]);
            }

            // Summary and Progress are always added last, so they stay after any optional page.
            AddPage(AllPagesList[PageKey.Summary]);
            AddPage(AllPagesList[PageKey.Progress]);
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Private variables

        NewSiteWizardInfo m_NewSiteWizardInfo;   // info collected by the wizard

        private System.ComponentModel.IContainer components;
        #endregion

        #region Helper functions
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizard));
            this.SuspendLayout();
            // 
            // NewSiteWizard
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.gettingStarted);
            this.Name = "NewSiteWizard";
            this.ShowSteps = false;
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Error handler
		/// </summary>
		/// <param name="error">The raised error</param>
		internal void ErrorHappened(Obrotro.WI.ConfigManagement.LocalSiteManagerError error)
		{
            string description = Localizer.Localize(error);

			MessageBoxHelper.ErrorBox(
                Strings.MessageBox_LocalSiteTask_Error_Message,
                description);   
                        
			// Cancel is re-enabled before closing so the wizard is not left with no way out.
			EnableButton(EditorButton.Cancel, true);
			Close();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Sets/gets NewSiteWizardInfo.
		/// </summary>
        internal NewSiteWizardInfo NewSiteWizardInfo
		{
			get
			{
				return m_NewSiteWizardInfo;
			}
			set
			{
				m_NewSiteWizardInfo = value;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Keys of the wizard pages
		/// </summary>
		internal enum PageKey
		{
			SiteType = 0,
			IISHosting,
			AuthLocation,
            AccessGatewaySSO,
			Summary,
			Progress
		}

        /// <summary>
        /// Runs when the site type changes. The single sign-on page follows the same visibility as
        /// the authentication location page, although CreateWizard never adds it at first.
        /// </summary>
        private void AuthLocation_PageVisibleChange()
        {
            bool visible = 
                NewSiteWizardInfo.Type == ConfigModel.SiteType.WI ||
                NewSiteWizardInfo.Type == ConfigModel.SiteType.DAC;
            UpdateOptionalPage(PageKey.AuthLocation, visible);
            UpdateOptionalPage(PageKey.AccessGatewaySSO, visible);
        }

		#endregion
	}
}

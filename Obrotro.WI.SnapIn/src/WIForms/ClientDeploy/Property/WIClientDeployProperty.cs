/*
 * Builds the client deployment property dialog for one site and fills it with pages chosen from
 * the site's ApplicationDeployment settings. A General category with ClientDetectionPage is always
 * added. A Remote category is added only when remote deployment is on and either the local ICA or
 * the Java client is enabled. Inside it, JavaFallbackPage is added only for the local ICA client,
 * while JavaClientPrefsForm is always added. A Streaming category with StreamingClientPage is
 * added when streaming is enabled. All pages receive the same Configuration or a part of it, so
 * their edits land in one shared model.
 */
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.ClientDeploy.Property;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Property;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.WIForms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Property
{
    /// <summary>
    /// Summary description for WIClientDeployProperty.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    [UITests.Support.UITestsIgnoreMember("u_pageHeaderLine", UITests.Support.IgnoreCategory.TabOrder)]
    public class WIClientDeployProperty : Obrotro.WI.SnapIn.Forms.Property.BasicPropertyDialog
    {
        /// <summary>
        /// Set by the site constructor before CreatePages runs; AppDeployConfig dereferences it.
        /// </summary>
        private Configuration m_Config;

        private System.ComponentModel.IContainer components = null;

        private Obrotro.WI.SnapIn.Forms.Property.CategoryPage m_generalPage;

        /// <summary>
        /// Stays null when the Remote category is not created.
        /// </summary>
        private Obrotro.WI.SnapIn.Forms.Property.CategoryPage m_remotePage;

        /// <summary>
        /// Stays null when streaming is disabled.
        /// </summary>
        private Obrotro.WI.SnapIn.Forms.Property.CategoryPage m_streamingPage;

        /// <summary>
        /// This constructor leaves m_Config null and adds no pages.
        /// </summary>
        public WIClientDeployProperty()
        {
            InitializeComponent();
        }

        #region Constructors...

        /// <summary>
        /// Constructor for the client deployment dialog, accepting site as an argument
        /// </summary>
        /// <param name="siteName">Not Specified.</param>
        /// <param name="config">Not Specified.</param>
        public WIClientDeployProperty(string siteName, Configuration config)
        {
            InitializeComponent();

            ExpandPages = ExpandPropertyPages.AllPages;
            Title = UIStringsHelper.CreateWindowTitle(Title, siteName);
            ShowNavBarTitle = false;
            EditorSize = EditorSize.Normal;
           
            // This must come before CreatePages, which reads the configuration through
            // AppDeployConfig.
            m_Config = config;

            // Create the pages we want to display
            CreatePages();
        }

        #endregion

        private void CreatePages()
        {
            bool streamingEnabled = AppDeployConfig.StreamingEnabled;
            bool remoteEnabled = AppDeployConfig.RemoteEnabled;
            RemoteClientDeploymentConfiguration remoteDeploymentConfig = AppDeployConfig.RemoteClientDeploymentConfiguration;

            // General...
            m_generalPage = new CategoryPage(Strings.CategoryPages_General);
            AddCategoryPage("", m_generalPage.PageID, m_generalPage.PageTitle);
            
            // This page gets only the ApplicationDeployment part, while the remote pages get the
            // whole Configuration.
            IPropertyPage2 page = new ClientDetectionPage(AppDeployConfig);

            AddPage(m_generalPage.PageID, page);

            // For example, with remote on, local ICA off and Java on, the Remote category holds
            // only JavaClientPrefsForm; with remote off, no Remote category is added at all.
            if (remoteEnabled && (remoteDeploymentConfig.LocalICAClientConfig.Enabled || remoteDeploymentConfig.JavaClientConfig.Enabled))
            {
                m_remotePage = new CategoryPage(Strings.CategoryPages_Remote);
                AddCategoryPage("", m_remotePage.PageID, m_remotePage.PageTitle);

                if (remoteDeploymentConfig.LocalICAClientConfig.Enabled)
                {
                    page = new JavaFallbackPage(this, m_Config);
                    AddPage(m_remotePage.PageID, page);
                }
                // Inside this block the outer condition already holds, so this test is always true
                // here.
                if (remoteDeploymentConfig.LocalICAClientConfig.Enabled || remoteDeploymentConfig.JavaClientConfig.Enabled)
                {
                    page = new JavaClientPrefsForm(m_Config);
                    AddPage(m_remotePage.PageID, page);
                }
            }

            // Streaming is checked separately from remote, so a dialog can contain both
            // categories, one of them, or only General.
            if (streamingEnabled)
            {
                m_streamingPage = new CategoryPage(Strings.CategoryPages_Streaming);
                AddCategoryPage("", m_streamingPage.PageID, m_streamingPage.PageTitle);

                page = new StreamingClientPage(AppDeployConfig.StreamingClientDeploymentConfiguration);
                AddPage(m_streamingPage.PageID, page);
            }
        }

        private ApplicationDeploymentConfiguration AppDeployConfig
        {
            get
            {
                // The value is read again from m_Config on every access.
                return m_Config.ApplicationDeployment;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Not Specified.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent always creates components here and gives it to the help
                // extender, so both are disposed together.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// The panels and tree view are inherited from BasicPropertyDialog; this only applies this
		/// dialog's resources and help topic to them, between matching SuspendLayout and
		/// ResumeLayout calls.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIClientDeployProperty));
			u_helpExtender = new WIHelpExtender(this.components);
			u_topPanel.SuspendLayout();
			u_navPanel.SuspendLayout();
            u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            resources.ApplyResources(this.u_topPanel, "u_topPanel");
            resources.ApplyResources(this.u_navPanel, "u_navPanel");
            resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
            resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
            resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
            u_treeView.LineColor = Color.Black;    // native color
            u_treeView.ShowLines = false;
            u_treeView.ShowPlusMinus = false;
            u_treeView.ShowRootLines = false;
            resources.ApplyResources(this.u_treeView, "u_treeView");
            resources.ApplyResources(this, "$this");
			u_helpExtender.SetHelpTopic( this, HelpTopic.manageClientDeployment );
            this.Name = "WIClientDeployProperty";
			// 
			// u_topPanel
			// 
			u_topPanel.ResumeLayout(false);
			// 
			// u_navPanel
			// 
			u_navPanel.ResumeLayout(false);
			// 
			// u_rightPanel
			// 
			u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}

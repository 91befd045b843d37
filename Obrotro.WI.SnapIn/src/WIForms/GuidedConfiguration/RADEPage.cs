/*
 * Lets the user choose whether the new site delivers remote applications, streamed applications or
 * both, through one ApplicationTypeCtrl. The page never blocks navigation, hands the
 * configuration's ApplicationDeployment object to that control in UpdateConfiguration, and reports
 * the choice as one summary line.
 */
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.WIForms.AGEURL;
using NavigationType=Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation;

namespace Obrotro.WI.SnapIn.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Page for choosing the application types delivered by the site during the
    /// creation of a new site.
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_IcaAppsText", UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreMember("u_RadeAppsText", UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreMember("u_IcaAndRadeAppsText", UITests.Support.IgnoreCategory.TabOrder)]

    public class RADEPage : PageBase, IPageSummary
	{
        
        #region Controls
        /// <summary>
        /// Hosts the single application type control that carries the whole choice.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel u_flowLayout;
        private ApplicationTypeCtrl u_applicationTypeCtrl1;
        #endregion 
        #region Constructor

        public RADEPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        #endregion
        #region Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RADEPage));
            this.u_flowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.u_applicationTypeCtrl1 = new Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls.ApplicationTypeCtrl();
            this.u_flowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_flowLayout
            // 
            this.u_flowLayout.Controls.Add(this.u_applicationTypeCtrl1);
            resources.ApplyResources(this.u_flowLayout, "u_flowLayout");
            this.u_flowLayout.Name = "u_flowLayout";
            // 
            // u_applicationTypeCtrl1
            // 
            resources.ApplyResources(this.u_applicationTypeCtrl1, "u_applicationTypeCtrl1");
            this.u_applicationTypeCtrl1.Name = "u_applicationTypeCtrl1";
            // 
            // RADEPage
            // 
            this.Controls.Add(this.u_flowLayout);
            this.Name = "RADEPage";
            resources.ApplyResources(this, "$this");
            this.u_flowLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion
		#region UpdateConfiguration

       
        /// <include file='snapin.doc.xml' path='doc/class[@name="RADEPage"]/method[@name="UpdateConfiguration"]/*' />
        
        public void UpdateConfiguration(Configuration config)
        {
            // The control writes into this deployment object itself; the page sets nothing else on
            // the configuration.
            Obrotro.WI.ConfigModel.Client.ApplicationDeploymentConfiguration deploy = config.ApplicationDeployment;

            u_applicationTypeCtrl1.UpdateConfiguration(deploy);

        }

        #endregion

        #region Members

        public override bool PageValidate(NavigationType navigation)
        {
            // Returns true for every navigation direction, so this page never holds the user back.
            return true;
        }

        public void AddPageSummary(SummaryBox box)
        {
            string appType = string.Empty;

            // Checked in order: both flags, then remote alone; every other combination, such as
            // remote false with streaming true, falls to the streaming text.
            if (u_applicationTypeCtrl1.RemoteEnabled && u_applicationTypeCtrl1.StreamingEnabled)
            {
                appType = Resources.Strings.WIForms_CreateSiteSummary_RemoteAndStreamingApplications;    
            }
            else if (u_applicationTypeCtrl1.RemoteEnabled)
            {
                appType = Resources.Strings.WIForms_CreateSiteSummary_RemoteApplications;
            }
            else
            {
                appType = Resources.Strings.WIForms_CreateSiteSummary_StreamingApplications;
            }

            // The summary gets exactly one entry from this page.
            box.AddEntry(Resources.Strings.WIForms_CreateSiteSummary_ApplicationType, appType);
        }
        #endregion
        
    } // Class : RADEPage
} // Namespace : Obrotro.WI.SnapIn.WIForms.GuidedConfiguration

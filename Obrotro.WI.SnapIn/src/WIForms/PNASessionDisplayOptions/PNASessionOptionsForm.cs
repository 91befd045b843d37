/*
 * A property dialog that hosts the pages it is given and hands them, with the commit delegate, to
 * BasicPropertyDialog. The constructor adds the site name to the title and hides the navigation
 * bar title. InitializeComponent only applies localized resources to panels inherited from the
 * base.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.ConfigModel.PNAClient.Session;
    using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
    using Obrotro.WI.SnapIn.Util;

    using UITests.Support;

    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    [UITestsIgnoreMember("u_pageHeaderLine", IgnoreCategory.TabOrder)]
    public class PNASessionOptionsForm : Obrotro.WI.SnapIn.Forms.Property.BasicPropertyDialog
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates the dialog without pages or a commit delegate.
        /// </summary>
        public PNASessionOptionsForm()
        {
            InitializeComponent();
        }

        public PNASessionOptionsForm(string siteName, PropertyDialog.CommitDelegate commitDelegate,
            IList<BasicPropertyPage> pages)
            : base(commitDelegate, pages)
        {
            InitializeComponent();
            Title = UIStringsHelper.CreateWindowTitle(Title, siteName);
            // Turned off after InitializeComponent, so the resources applied there cannot override
            // it.
            ShowNavBarTitle = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNASessionOptionsForm));
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_topPanel
            // 
            resources.ApplyResources(this.u_topPanel, "u_topPanel");
            // 
            // u_navPanel
            // 
            resources.ApplyResources(this.u_navPanel, "u_navPanel");
            // 
            // u_rightPanel
            // 
            resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
            // 
            // u_pageDescriptionPanel
            // 
            resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
            // 
            // u_pagePanel
            // 
            resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "PNASessionOptionsForm";
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

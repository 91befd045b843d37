using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Controls;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    /// <summary>
    /// Property dialog for the client connection settings
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class ClientConnectionProperties : BasicPropertyDialog
    {
        /// <summary>
        /// IContainer.
        /// </summary> 
        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientConnectionProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="commitDelegate"></param>
        /// <param name="pages"></param>
        /// <param name="siteName"></param>
        public ClientConnectionProperties(PropertyDialog.CommitDelegate commitDelegate, IList<BasicPropertyPage> pages, string siteName)
            : base(commitDelegate, pages)
        {
            InitializeComponent();
            // Adds the site name to the dialog title.
            Title = Util.UIStringsHelper.CreateWindowTitle(Title, siteName);
            // Hides the title above the navigation tree for this dialog.
            ShowNavBarTitle = false;
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientConnectionProperties));
			this.u_topPanel.SuspendLayout();
			this.u_navPanel.SuspendLayout();
			this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			resources.ApplyResources(this.u_topPanel, "u_topPanel");
			resources.ApplyResources(this.u_navPanel, "u_navPanel");
			resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
			resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
			resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
			resources.ApplyResources(this.u_treeView, "u_treeView");
			resources.ApplyResources(this, "$this");
			u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "ClientConnectionProperties";
			this.u_topPanel.ResumeLayout(false);
			this.u_navPanel.ResumeLayout(false);
			this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

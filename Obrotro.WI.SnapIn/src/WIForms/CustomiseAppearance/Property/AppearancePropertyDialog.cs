/*
 * Hosts the appearance property pages over a configuration transaction. Loading the dialog creates
 * a checkpoint, cancelling rolls the transaction back, and OK commits only when the base class
 * reports that the pages were applied. The node name is added to the window title.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Util;

using System.Collections.Generic;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    public class AppearancePropertyDialog : BasicPropertyDialog
    {
        /// <summary>
        /// Set only by the four-argument constructor; the parameterless one leaves it null, so
        /// OnLoad, OnCancel and OnOk need the other constructor.
        /// </summary>
        private ITransaction m_configTransaction;
        private System.ComponentModel.IContainer components;

        public AppearancePropertyDialog()
        {
            InitializeComponent();
        }

        public AppearancePropertyDialog(PropertyDialog.CommitDelegate commitDelegate, ITransaction configTransaction, IList<BasicPropertyPage> pages, string nodeName) : base(commitDelegate, pages)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;

            // Add specific node name to the dialog title
            Title = UIStringsHelper.CreateWindowTitle(Title, nodeName);
            ShowNavBarTitle = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            m_configTransaction.CreateCheckpoint();
            base.OnLoad(e);
        }

        protected override void OnCancel()
        {
            m_configTransaction.Rollback();
            base.OnCancel();
        }

        protected override bool OnOk()
        {
            // When the base OnOk returns false the transaction is not committed, and that same
            // result is returned.
            bool applied = base.OnOk();

            if (applied)
            {
                m_configTransaction.Commit();
            }
            return applied;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearancePropertyDialog));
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
            // AppearancePropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.customizingUserExperience);
            this.Name = "AppearancePropertyDialog";
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
 
}

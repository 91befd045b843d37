/*
 * Hosts a set of property pages in a dialog bound to a configuration transaction. A checkpoint is
 * created on load, the transaction is rolled back on cancel, and it is committed only when the
 * base OK handling reports success. The pages and the commit delegate are passed to the base
 * class; this class adds only the transaction handling and the window title.
 */
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    using System.Collections.Generic;
    using Obrotro.WI.SnapIn.Forms.Property;
    using Obrotro.WI.SnapIn.Util;
    using UITests.Support;
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for LayoutPropertyDialog.
    /// </summary>
    
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class LayoutPropertyDialog : BasicPropertyDialog
    {
        /// <summary>
        /// Shared with the pages built on the same transaction; this dialog only brackets it with
        /// checkpoint, rollback and commit.
        /// </summary>
        private ITransaction m_configTransaction;

        public LayoutPropertyDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public LayoutPropertyDialog(CommitDelegate commitDelegate, ITransaction configTransaction, IList<BasicPropertyPage> pages, string nodeName)
            : base(commitDelegate, pages)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_configTransaction = configTransaction;

            // Fix the title bar to have path.
            Title = UIStringsHelper.CreateWindowTitle( Title, nodeName);
            // The navigation bar title is hidden, and the node name appears in the window title
            // instead.
            ShowNavBarTitle = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The checkpoint is created before the base load runs, so later edits fall after it.
            m_configTransaction.CreateCheckpoint();
            base.OnLoad(e);
        }

        protected override void OnCancel()
        {
            // The rollback runs before the base cancel handling.
            m_configTransaction.Rollback();
            base.OnCancel();
        }

        protected override bool OnOk()
        {
            // Commit happens only if the base OK handling succeeds; on failure the transaction
            // stays uncommitted and false is passed back.
            bool success = base.OnOk();
            if (success)
            {
                m_configTransaction.Commit();
            }
            return success;

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutPropertyDialog));
            u_topPanel.SuspendLayout();
            u_navPanel.SuspendLayout();
            u_rightPanel.SuspendLayout();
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
            // LayoutPropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.customizingUserExperience);
            this.Name = "LayoutPropertyDialog";
            u_topPanel.ResumeLayout(false);
            u_navPanel.ResumeLayout(false);
            u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}

/*
 * A property dialog that hosts the pages produced by a builder and ties them to a configuration
 * transaction. It sets a checkpoint on load, rolls back on cancel and commits only when the base
 * OK handling reports valid input. OnChangePageRequest matches ChangePageRequestHandler, so a
 * builder's page-switch event can be routed to SwitchToPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Property;
using WIResources = Obrotro.WI.SnapIn.Resources;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs
{
    /// <summary>
    /// General Auth Property Dialog class to serve as parent for all actual tabbed property sheets
    /// For example, ASP Property sheet is a subclass of this dialog
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    [UITestsIgnoreMember("u_pageHeaderLine", IgnoreCategory.TabOrder)]
    public class AuthPropertyDialog : BasicPropertyDialog
    {
        /// <summary>
        /// This is the signature of AuthPageBuilder.ChangePageRequest and of OnChangePageRequest.
        /// </summary>
        internal delegate void ChangePageRequestHandler(IPropertyPage page);

        /// <summary>
        /// It is null after the parameterless constructor, yet OnLoad, OnCancel and OnOk
        /// dereference it.
        /// </summary>
        private ITransaction m_configTransaction;
        private System.ComponentModel.IContainer components;

        public AuthPropertyDialog()
        {
            InitializeComponent();
        }

        public AuthPropertyDialog(string siteName, PropertyDialog.CommitDelegate commitDelegate, ITransaction configTransaction,
            IList<BasicPropertyPage> pages) : base(commitDelegate, pages)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;

            // Runs after InitializeComponent, so the site name is combined with the title the
            // dialog already has.
            Title = Util.UIStringsHelper.CreateWindowTitle(Title, siteName);
            ShowNavBarTitle = false;
        }

        internal void OnChangePageRequest(IPropertyPage page)
        {
            SwitchToPage(page);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Taken before base.OnLoad, so any changes made while the base loads fall after the
            // checkpoint and are undone by Rollback.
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
            // When the base reports the input invalid, nothing is committed and the transaction
            // keeps the edits.
            bool pageIsValid = base.OnOk();
            if (pageIsValid)
            {
                m_configTransaction.Commit();
            }

            return pageIsValid;
        }

        #region Code from Designer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthPropertyDialog));
            u_topPanel.SuspendLayout();
            u_navPanel.SuspendLayout();
            u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "AuthPropertyDialog";
            u_topPanel.ResumeLayout(false);
            u_navPanel.ResumeLayout(false);
            u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

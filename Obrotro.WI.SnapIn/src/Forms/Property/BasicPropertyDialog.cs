/*
 * A property dialog built from a supplied list of pages. Each page's help requests go to the
 * dialog's help extender. A page is added at top level, or beneath a category page named by its
 * ParentPageID. A category page is created the first time a child refers to it, titled from that
 * child's Category.PageTitle. When exactly one page is supplied, it becomes the starting page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.WIForms.Controls;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms.Property
{
    [
    UITestsIgnoreMember("u_pageHeaderLine", IgnoreCategory.TabOrder),
    UITestsIgnoreClass(IgnoreCategory.AccessibleName)
    ]
    public class BasicPropertyDialog : PropertyDialog
    {
        private IList<BasicPropertyPage> m_Pages;
        private System.ComponentModel.IContainer components;
        protected WIHelpExtender u_helpExtender;

        /// <summary>
        /// Adds no pages; only the designer layout is built.
        /// </summary>
        public BasicPropertyDialog()
        {
            InitializeComponent();
        }

        public BasicPropertyDialog(CommitDelegate commitDelegate, IList<BasicPropertyPage> pages) : base(commitDelegate)
        {
            // InitializeComponent must run before AddPages, because AddPages subscribes each page
            // to u_helpExtender, which it creates.
            InitializeComponent();
            this.m_Pages = pages;
            AddPages();
            SetStartingPage();
        }

        private void AddPages()
        {
            foreach (BasicPropertyPage page in m_Pages)
            {
                page.HelpRequested += new HelpEventHandler(u_helpExtender.form_HelpRequested);
                String pageKey = page.ParentPageID;
                if (String.IsNullOrEmpty(pageKey))
                {
                    AddPage(page);
                }
                else
                {
                    // If the parent category page has not been added, add it now.
                    if (!ContainsPage(pageKey))
                    {
                        String tabTxt = page.Category.PageTitle;
                        // The category page gets an empty parent key, so it sits at top level.
                        // Later pages with the same key find it through ContainsPage and are not
                        // given a second one.
                        AddCategoryPage(String.Empty, pageKey, tabTxt);
                    }
                
                    AddPage(pageKey, page);
                }
            }
        }

        private void SetStartingPage()
        {
            // With zero pages or several, StartingPageID is left at whatever the base dialog
            // holds.
            if (m_Pages.Count == 1)
            {
                StartingPageID = m_Pages[0].PageID;
            }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicPropertyDialog));
            this.u_helpExtender = new WIHelpExtender(this.components);
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            this.u_treeView.LineColor = System.Drawing.Color.Black;
            this.u_treeView.ShowLines = false;
            this.u_treeView.ShowPlusMinus = false;
            this.u_treeView.ShowRootLines = false;
            // 
            // BasicPropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "BasicPropertyDialog";
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}

/*
 * A wizard dialog that keeps a sorted catalogue of every page it may show, keyed by enum, beside
 * the base class's m_pages list of pages currently shown. UpdateOptionalPage inserts or removes a
 * catalogued page, placing inserted pages in catalogue order, then refreshes buttons and steps.
 * Removed pages have DisposeOnClose cleared and stay in the catalogue, so the same instance can be
 * inserted again. Cancelling asks the user for confirmation only when RequiresConfirmation is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.WIForms.Controls;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms
{
    [
    UITestsIgnoreClass(IgnoreCategory.AcceptButton),
    UITestsIgnoreClass(IgnoreCategory.TabOrder)
    ]
    public class WizardBase : WizardDialog
    {

        private SortedList<Enum, PageBase> m_AllPagesList = new SortedList<Enum, PageBase>();
        private bool m_RequiresConfirmation;
        protected WIHelpExtender u_helpExtender;
        private System.ComponentModel.IContainer components;

        public WizardBase()
        {
            InitializeComponent();
        }

        public override void RemovePage(IWizardPage wizardPage)
        {
            // A page that is not currently shown is ignored, and its DisposeOnClose is left
            // unchanged.
            if (m_pages.Contains(wizardPage))
            {
                wizardPage.DisposeOnClose = false;
                base.RemovePage(wizardPage);
            }
        }

        protected override bool ConfirmCancel()
        {
            // Without RequiresConfirmation, cancel proceeds at once and no prompt appears.
            bool isCancel = true;
            if (m_RequiresConfirmation)
                isCancel = base.ConfirmCancel();
            
            return isCancel;
        }

        internal void UpdateOptionalPage(Enum pageKey, bool insertPage)
        {
            if (insertPage)
                InsertOptionalPage(pageKey);
            else
                RemoveOptionalPage(pageKey);

            UpdateButtonsAndSteps();
        }
        
        private void InsertOptionalPage(Enum pageKey)
        {
            // A key missing from the catalogue makes this SortedList indexer throw
            // KeyNotFoundException, whereas RemoveOptionalPage checks the key first.
            PageBase page = m_AllPagesList[pageKey];
            if ((page != null) && (!m_pages.Contains(page)))
            {
                int ptIndex = m_AllPagesList.IndexOfKey(pageKey);
                int addIndex = 0;

                // Counts the shown pages that come before the new page in the catalogue. For
                // example, with catalogue A,B,C,D, shown pages A,B,D and C being inserted (index
                // 2), A and B are counted and D stops the loop, so addIndex is 2. A shown page not
                // in the catalogue has IndexOfValue -1 and is always counted.
                foreach (PageBase p in m_pages)
                {
                    if (m_AllPagesList.IndexOfValue(p) > ptIndex)
                        break;

                    addIndex++;
                }

                page.SetParent(this);
                // InsertPage receives addIndex + 1; if it returns false, the page is appended at
                // the end instead.
                bool inserted = InsertPage(addIndex + 1, page);
                if (!inserted)
                    AddPage(page); 
                
            }
        }

        private void RemoveOptionalPage(Enum pageKey)
        {
            if (m_AllPagesList.ContainsKey(pageKey))
            {
                PageBase p = m_AllPagesList[pageKey];
                RemovePage(p);
    
            }
        }

        /// <summary>
        /// The setter replaces the whole catalogue; pages already shown stay in m_pages.
        /// </summary>
        internal SortedList<Enum, PageBase> AllPagesList
        {
            get { return m_AllPagesList; }
            set { m_AllPagesList = value; }
        }

        internal bool RequiresConfirmation
        {
            get { return m_RequiresConfirmation; }
            set { m_RequiresConfirmation = value; }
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
            this.u_helpExtender = new WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // WizardBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(613, 499);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "WizardBase";
            this.ShowPageNumberInTitle = false;
            this.Tag = "";
            this.Text = "Title";
            this.Title = "Title";
            this.ResumeLayout(false);
        }

    }
}

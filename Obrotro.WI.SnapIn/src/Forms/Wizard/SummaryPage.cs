/*
 * A wizard page that rebuilds its summary box every time it is activated. It clears the box, then
 * walks the hosting wizard's AllPagesList in key order. Each page that implements IPageSummary and
 * is currently shown in the wizard appends its own summary.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.WIForms;

namespace Obrotro.WI.SnapIn.Forms.Wizard
{
    public class SummaryPage : PageBase
    {
        private System.ComponentModel.IContainer components;
        private SummaryBox u_summaryBox;

        public SummaryPage()
        {
            InitializeComponent();
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            WizardBase wizard = HostDialog as WizardBase;
            // Outside a WizardBase host, activation leaves the box's contents as they were.
            if (wizard != null)
            {
                u_summaryBox.ClearBox();
                foreach (IWizardPage page in wizard.AllPagesList.Values)
                {
                    IPageSummary pageSummary = page as IPageSummary;
                    // Optional pages that were removed stay in AllPagesList, so the ContainsPage
                    // check keeps their summaries out.
                    if ((pageSummary != null) && (wizard.ContainsPage(page)))
                        pageSummary.AddPageSummary(u_summaryBox);
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryPage));
            this.u_summaryBox = new SummaryBox();
            this.SuspendLayout();
            // 
            // u_summaryBox
            // 
            resources.ApplyResources(this.u_summaryBox, "u_summaryBox");
            this.u_summaryBox.Name = "u_summaryBox";
            // 
            // SummaryPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_summaryBox);
            this.Name = "SummaryPage";
            this.ResumeLayout(false);
        }
    }
}

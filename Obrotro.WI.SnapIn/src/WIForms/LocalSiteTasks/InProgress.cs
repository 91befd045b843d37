using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks
{
    /// <summary>
    /// A progress form with an activity bar.
    /// Is overridden to display the different information, needed for the 
    /// different tasks.
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.CloseButton)]
    public class InProgress : Form
    {
        private ActivityBar u_activityBar;
        protected Label u_label;
        private Container components;

        public InProgress()
        {
            InitializeComponent();
            // Repeats the designer setting so the progress window stays out of the taskbar.
            ShowInTaskbar = false;
        }

        /// <summary>
        /// The wait cursor is set on every activation, so it returns each time the window regains
        /// focus.
        /// </summary>
        private void InProgress_Activated(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InProgress));
            this.u_activityBar = new Obrotro.WI.SnapIn.Forms.Controls.ActivityBar();
            this.u_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            resources.ApplyResources(this.u_activityBar, "u_activityBar");
            this.u_activityBar.Name = "u_activityBar";
            resources.ApplyResources(this.u_label, "u_label");
            this.u_label.Name = "u_label";
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.u_label);
            this.Controls.Add(this.u_activityBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InProgress";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Activated += new System.EventHandler(this.InProgress_Activated);
            this.ResumeLayout(false);
        }
    }
}

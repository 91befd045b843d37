/*
 * Modal progress dialog built on InProgress, reusing its activity bar and label. It applies its
 * own resources to the inherited label and to the form, so the text differs from the base dialog.
 * The smart card options form shows it while a worker thread carries out the PTS change.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.LocalSiteTasks;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    using UITests.Support;

    /// <summary>
    /// InProgress turns off the control box, so the UI test check for a close button is skipped
    /// here, as it is on the base class.
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.CloseButton)]
    public class ModifyPTSInProgress : InProgress
    {
        private IContainer components;

        public ModifyPTSInProgress()
            : base()
        {
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyPTSInProgress));
            this.SuspendLayout();

            resources.ApplyResources(this.u_label, "u_label");						
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ModifyPTSInProgress";

            this.ResumeLayout(false);

        }
    }
}

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    partial class AGSmartCardOptionsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGSmartCardOptionsPage));
            this.u_agSmartCardOptionsCtrl = new Obrotro.WI.SnapIn.WIForms.AGEURL.AGSmartCardOptionsCtrl();
            this.u_HelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_agSmartCardOptionsCtrl
            // 
            resources.ApplyResources(this.u_agSmartCardOptionsCtrl, "u_agSmartCardOptionsCtrl");
            this.u_agSmartCardOptionsCtrl.Name = "u_agSmartCardOptionsCtrl";
            // 
            // AGSmartCardOptionsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_agSmartCardOptionsCtrl);
            this.Name = "AGSmartCardOptionsPage";
            this.ResumeLayout(false);
        }

        #endregion

        private Obrotro.WI.SnapIn.WIForms.AGEURL.AGSmartCardOptionsCtrl u_agSmartCardOptionsCtrl;
        protected Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_HelpExtender;        
    }
}

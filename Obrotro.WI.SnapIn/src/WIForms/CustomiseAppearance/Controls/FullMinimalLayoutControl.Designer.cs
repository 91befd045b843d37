namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    partial class FullMinimalLayoutControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullMinimalLayoutControl));
            this.u_FullLayout = new System.Windows.Forms.RadioButton();
            this.u_MinimalLayout = new System.Windows.Forms.RadioButton();
            this.u_MinimalLayoutDescription = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_MinimalLayoutNote = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_FullLayoutDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_FullLayout
            // 
            resources.ApplyResources(this.u_FullLayout, "u_FullLayout");
            this.u_FullLayout.Name = "u_FullLayout";
            this.u_FullLayout.TabStop = true;
            this.u_FullLayout.UseVisualStyleBackColor = true;
            this.u_FullLayout.CheckedChanged += new System.EventHandler(this.u_FullLayout_CheckedChanged);
            // 
            // u_MinimalLayout
            // 
            resources.ApplyResources(this.u_MinimalLayout, "u_MinimalLayout");
            this.u_MinimalLayout.Name = "u_MinimalLayout";
            this.u_MinimalLayout.TabStop = true;
            this.u_MinimalLayout.UseVisualStyleBackColor = true;
            this.u_MinimalLayout.CheckedChanged += new System.EventHandler(this.u_FullLayout_CheckedChanged);
            // 
            // u_MinimalLayoutDescription
            // 
            this.u_MinimalLayoutDescription.AccessibleName = null;
            resources.ApplyResources(this.u_MinimalLayoutDescription, "u_MinimalLayoutDescription");
            this.u_MinimalLayoutDescription.BackColor = System.Drawing.SystemColors.Control;
            this.u_MinimalLayoutDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinimalLayoutDescription.Multiline = true;
            this.u_MinimalLayoutDescription.Name = "u_MinimalLayoutDescription";
            this.u_MinimalLayoutDescription.TruncatedToolTipText = null;
            this.u_MinimalLayoutDescription.UntruncatedToolTipText = null;
            // 
            // u_MinimalLayoutNote
            // 
            this.u_MinimalLayoutNote.AccessibleName = null;
            resources.ApplyResources(this.u_MinimalLayoutNote, "u_MinimalLayoutNote");
            this.u_MinimalLayoutNote.BackColor = System.Drawing.SystemColors.Control;
            this.u_MinimalLayoutNote.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinimalLayoutNote.Multiline = true;
            this.u_MinimalLayoutNote.Name = "u_MinimalLayoutNote";
            this.u_MinimalLayoutNote.TruncatedToolTipText = null;
            this.u_MinimalLayoutNote.UntruncatedToolTipText = null;
            //
            // u_FullLayoutDesc
            //
            this.u_FullLayoutDesc.AccessibleName = null;
            resources.ApplyResources(this.u_FullLayoutDesc, "u_FullLayoutDesc");
            this.u_FullLayoutDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_FullLayoutDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_FullLayoutDesc.Multiline = true;
            this.u_FullLayoutDesc.Name = "u_FullLayoutDesc";
            this.u_FullLayoutDesc.TruncatedToolTipText = null;
            this.u_FullLayoutDesc.UntruncatedToolTipText = null;
            // 
            // FullMinimalLayoutControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_FullLayoutDesc);
            this.Controls.Add(this.u_MinimalLayoutNote);
            this.Controls.Add(this.u_MinimalLayoutDescription);
            this.Controls.Add(this.u_FullLayout);
            this.Controls.Add(this.u_MinimalLayout);
            this.Name = "FullMinimalLayoutControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton u_FullLayout;
        private System.Windows.Forms.RadioButton u_MinimalLayout;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_MinimalLayoutDescription;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_MinimalLayoutNote;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_FullLayoutDesc;

    }
}

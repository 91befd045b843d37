using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    partial class CustomTextEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomTextEditor));
            this.u_messageText = new System.Windows.Forms.RichTextBox();
            this.u_assistText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_CustomMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_messageText
            // 
            resources.ApplyResources(this.u_messageText, "u_messageText");
            this.u_messageText.BackColor = System.Drawing.SystemColors.Window;
            this.u_messageText.Name = "u_messageText";
            this.u_messageText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.u_messageText_KeyDown);
            this.u_messageText.Enter += new System.EventHandler(this.u_messageText_Enter);
            this.u_messageText.Leave += new System.EventHandler(this.u_messageText_Leave);
            this.u_messageText.GotFocus += new System.EventHandler(this.u_messageText_GotFocus);
            this.u_messageText.TextChanged += new System.EventHandler(this.u_messageText_InfoTextRemoved);
            this.u_messageText.Click += new System.EventHandler(this.u_messageText_GotFocus);
            // 
            // u_assistText
            // 
            this.u_assistText.AccessibleName = null;
            this.u_assistText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_assistText, "u_assistText");
            this.u_assistText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_assistText.Name = "u_assistText";
            this.u_assistText.TruncatedToolTipText = null;
            this.u_assistText.UntruncatedToolTipText = null;
            // 
            // u_CustomMessageLabel
            // 
            resources.ApplyResources(this.u_CustomMessageLabel, "u_CustomMessageLabel");
            this.u_CustomMessageLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_CustomMessageLabel.Name = "u_CustomMessageLabel";
            // 
            // CustomTextEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.u_messageText);
            this.Controls.Add(this.u_assistText);
            this.Controls.Add(this.u_CustomMessageLabel);
            this.Name = "CustomTextEditor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox u_messageText;
        private TLabel u_assistText;
        private System.Windows.Forms.Label u_CustomMessageLabel;
    }
}

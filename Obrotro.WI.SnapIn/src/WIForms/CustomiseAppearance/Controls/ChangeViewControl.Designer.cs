using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    partial class ChangeViewControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeViewControl));
            this.u_flowPanel = new System.Windows.Forms.Panel();
            this.u_changeViewGroupBox = new System.Windows.Forms.GroupBox();
            this.u_viewPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_iconsCB = new System.Windows.Forms.CheckBox();
            this.u_treeCB = new System.Windows.Forms.CheckBox();
            this.u_detailsCB = new System.Windows.Forms.CheckBox();
            this.u_listCB = new System.Windows.Forms.CheckBox();
            this.u_groupsCB = new System.Windows.Forms.CheckBox();
            this.u_defaultViewPanel = new System.Windows.Forms.Panel();
            this.u_defaultViewLabel = new System.Windows.Forms.Label();
            this.u_defaultViewCombo = new System.Windows.Forms.ComboBox();
            this.u_selectionLabel = new System.Windows.Forms.Label();
            this.u_flowPanel.SuspendLayout();
            this.u_changeViewGroupBox.SuspendLayout();
            this.u_viewPanel.SuspendLayout();
            this.u_defaultViewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_flowPanel
            // 
            resources.ApplyResources(this.u_flowPanel, "u_flowPanel");
            this.u_flowPanel.Controls.Add(this.u_changeViewGroupBox);
            this.u_flowPanel.Name = "u_flowPanel";
            // 
            // u_changeViewGroupBox
            // 
            resources.ApplyResources(this.u_changeViewGroupBox, "u_changeViewGroupBox");
            this.u_changeViewGroupBox.Controls.Add(this.u_viewPanel);
            this.u_changeViewGroupBox.Controls.Add(this.u_selectionLabel);
            this.u_changeViewGroupBox.Name = "u_changeViewGroupBox";
            this.u_changeViewGroupBox.TabStop = false;
            // 
            // u_viewPanel
            // 
            resources.ApplyResources(this.u_viewPanel, "u_viewPanel");
            this.u_viewPanel.Controls.Add(this.u_iconsCB);
            this.u_viewPanel.Controls.Add(this.u_treeCB);
            this.u_viewPanel.Controls.Add(this.u_detailsCB);
            this.u_viewPanel.Controls.Add(this.u_listCB);
            this.u_viewPanel.Controls.Add(this.u_groupsCB);
            this.u_viewPanel.Controls.Add(this.u_defaultViewPanel);
            this.u_viewPanel.Name = "u_viewPanel";
            // 
            // u_iconsCB
            // 
            resources.ApplyResources(this.u_iconsCB, "u_iconsCB");
            this.u_iconsCB.Name = "u_iconsCB";
            this.u_iconsCB.UseVisualStyleBackColor = true;
            this.u_iconsCB.CheckedChanged += new System.EventHandler(this.u_changeViewGroupBox_StateChanged);
            // 
            // u_treeCB
            // 
            resources.ApplyResources(this.u_treeCB, "u_treeCB");
            this.u_treeCB.Name = "u_treeCB";
            this.u_treeCB.UseVisualStyleBackColor = true;
            this.u_treeCB.CheckedChanged += new System.EventHandler(this.u_changeViewGroupBox_StateChanged);
            // 
            // u_detailsCB
            // 
            resources.ApplyResources(this.u_detailsCB, "u_detailsCB");
            this.u_detailsCB.Name = "u_detailsCB";
            this.u_detailsCB.UseVisualStyleBackColor = true;
            this.u_detailsCB.CheckedChanged += new System.EventHandler(this.u_changeViewGroupBox_StateChanged);
            // 
            // u_listCB
            // 
            resources.ApplyResources(this.u_listCB, "u_listCB");
            this.u_listCB.Name = "u_listCB";
            this.u_listCB.UseVisualStyleBackColor = true;
            this.u_listCB.CheckedChanged += new System.EventHandler(this.u_changeViewGroupBox_StateChanged);
            // 
            // u_groupsCB
            // 
            resources.ApplyResources(this.u_groupsCB, "u_groupsCB");
            this.u_groupsCB.Name = "u_groupsCB";
            this.u_groupsCB.UseVisualStyleBackColor = true;
            this.u_groupsCB.CheckedChanged += new System.EventHandler(this.u_changeViewGroupBox_StateChanged);
            // 
            // u_defaultViewPanel
            // 
            this.u_defaultViewPanel.Controls.Add(this.u_defaultViewLabel);
            this.u_defaultViewPanel.Controls.Add(this.u_defaultViewCombo);
            resources.ApplyResources(this.u_defaultViewPanel, "u_defaultViewPanel");
            this.u_defaultViewPanel.Name = "u_defaultViewPanel";
            // 
            // u_defaultViewLabel
            // 
            resources.ApplyResources(this.u_defaultViewLabel, "u_defaultViewLabel");
            this.u_defaultViewLabel.Name = "u_defaultViewLabel";
            // 
            // u_defaultViewCombo
            // 
            this.u_defaultViewCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_defaultViewCombo.FormattingEnabled = true;
            resources.ApplyResources(this.u_defaultViewCombo, "u_defaultViewCombo");
            this.u_defaultViewCombo.Name = "u_defaultViewCombo";
            this.u_defaultViewCombo.SelectedIndexChanged += new System.EventHandler(this.u_changeViewGroupBox_StateChanged);
            // 
            // u_selectionLabel
            // 
            resources.ApplyResources(this.u_selectionLabel, "u_selectionLabel");
            this.u_selectionLabel.Name = "u_selectionLabel";
            // 
            // ChangeViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_flowPanel);
            this.Name = "ChangeViewControl";
            this.u_flowPanel.ResumeLayout(false);
            this.u_changeViewGroupBox.ResumeLayout(false);
            this.u_changeViewGroupBox.PerformLayout();
            this.u_viewPanel.ResumeLayout(false);
            this.u_defaultViewPanel.ResumeLayout(false);
            this.u_defaultViewPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel u_flowPanel;
        private System.Windows.Forms.GroupBox u_changeViewGroupBox;
        private System.Windows.Forms.ComboBox u_defaultViewCombo;
        private System.Windows.Forms.Label u_defaultViewLabel;
        private System.Windows.Forms.Label u_selectionLabel;
        private System.Windows.Forms.FlowLayoutPanel u_viewPanel;
        private System.Windows.Forms.CheckBox u_iconsCB;
        private System.Windows.Forms.CheckBox u_listCB;
        private System.Windows.Forms.CheckBox u_detailsCB;
        private System.Windows.Forms.CheckBox u_treeCB;
        private System.Windows.Forms.Panel u_defaultViewPanel;
        private System.Windows.Forms.CheckBox u_groupsCB;
    }
}

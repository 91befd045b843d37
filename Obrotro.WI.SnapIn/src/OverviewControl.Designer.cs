using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigManagement;


namespace Obrotro.WI.SnapIn
{
    partial class OverviewControl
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
            if (disposing && _view != null)
            {
                _view.LocalSnapIn.RefreshSites -= OnRefreshSites;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverviewControl));
            this._titleLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            this._titleLabel = new System.Windows.Forms.Label();
            this.u_SummaryLabel = new System.Windows.Forms.Label();
            this.labelSummary = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new Obrotro.WI.SnapIn.Forms.Controls.ListViewEx();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderURL = new System.Windows.Forms.ColumnHeader();
            this.columnCreated = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderModified = new System.Windows.Forms.ColumnHeader();
            this._titleLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _titleLayoutPanel
            // 
            resources.ApplyResources(this._titleLayoutPanel, "_titleLayoutPanel");
            this._titleLayoutPanel.BackColor = System.Drawing.Color.White;
            this._titleLayoutPanel.Controls.Add(this._pictureBox, 1, 0);
            this._titleLayoutPanel.Controls.Add(this._titleLabel, 2, 0);
            this._titleLayoutPanel.Name = "_titleLayoutPanel";
            // 
            // _pictureBox
            // 
            this._pictureBox.Image = global::Obrotro.WI.SnapIn.Resources.Images.StartLogo;
            resources.ApplyResources(this._pictureBox, "_pictureBox");
            this._pictureBox.InitialImage = null;
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.TabStop = false;
            // 
            // _titleLabel
            // 
            resources.ApplyResources(this._titleLabel, "_titleLabel");
            this._titleLabel.BackColor = System.Drawing.SystemColors.Window;
            this._titleLabel.Name = "_titleLabel";
            // 
            // u_SummaryLabel
            // 
            resources.ApplyResources(this.u_SummaryLabel, "u_SummaryLabel");
            this.u_SummaryLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_SummaryLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_SummaryLabel.Name = "u_SummaryLabel";
            // 
            // labelSummary
            // 
            resources.ApplyResources(this.labelSummary, "labelSummary");
            this.labelSummary.BackColor = System.Drawing.SystemColors.Control;
            this.labelSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSummary.Name = "labelSummary";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Name = "label1";
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderURL,
            this.columnCreated,
            this.columnHeaderModified});
            this.listView1.FullRowSelect = true;
            this.listView1.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            UIControlsHelper.ListViewGroup(resources.GetObject("listView1.Groups")),
            UIControlsHelper.ListViewGroup(resources.GetObject("listView1.Groups1")),
            UIControlsHelper.ListViewGroup(resources.GetObject("listView1.Groups2"))});
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeaderURL
            // 
            resources.ApplyResources(this.columnHeaderURL, "columnHeaderURL");
            // 
            // columnCreated
            // 
            resources.ApplyResources(this.columnCreated, "columnCreated");
            // 
            // columnHeaderModified
            // 
            resources.ApplyResources(this.columnHeaderModified, "columnHeaderModified");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.labelSummary);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.u_SummaryLabel);
            this.Controls.Add(this._titleLayoutPanel);
            this.Name = "OverviewControl";
            this._titleLayoutPanel.ResumeLayout(false);
            this._titleLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TableLayoutPanel _titleLayoutPanel;
        private PictureBox _pictureBox;
        private Label _titleLabel;
        private Label u_SummaryLabel;
        private ListViewEx listView1;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderURL;
        private ColumnHeader columnCreated;
        private ColumnHeader columnHeaderModified;
        private Label labelSummary;
        private LinkLabel linkLabel1;
        private Label label1;
    }
}

/*
 * Manages the ordered list of backup server URLs for failover, capped at a maximum count taken
 * from the configuration. The caller constructs the form with the failover settings and calls
 * PopulateFromData to copy the paths into the list view. After an OK close the caller calls
 * UpdateConfiguration(config) to write the list back. Add and Edit open the backup path dialogs
 * with the current list for duplicate checking, and every change re-checks whether to show a
 * warning that the list mixes http and https.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
	public class FailoverForm : Obrotro.WI.SnapIn.WIForms.BasicForm
	{
        private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView u_BackupPaths;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_WarningLabel;
        private System.Windows.Forms.PictureBox u_Warning;
		private System.Windows.Forms.Panel u_BodyPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_Bar;
        /// <summary>
        /// Paths shown in the list; replaced by a collection rebuilt from the list view when the
        /// dialog closes with OK.
        /// </summary>
        private StringCollection m_BackupPaths;
        private int m_MaxPaths;
		private System.ComponentModel.IContainer components = null;

		public FailoverForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The constructor does not fill the list view; PopulateFromData must be called for the
		/// stored paths to appear.
		/// </summary>
		public FailoverForm(Obrotro.WI.ConfigModel.PNAClient.Failover config)
			: this()
		{
            this.u_Warning.Image = SystemIcons.Warning.ToBitmap();
			
			m_MaxPaths = config.MaximumNumOfPaths;
			m_BackupPaths = config.BackupPaths;
		}

        internal void PopulateFromData()
        {
            u_BackupPaths.ManagedList.Items.Clear();
            foreach (string s in m_BackupPaths)
            {
                u_BackupPaths.ManagedList.Items.Add(s);
            }
            UpdateControlStates();
        }

        internal void UpdateConfiguration(Obrotro.WI.ConfigModel.PNAClient.Failover config)
        {
            // Hands over the collection built on an OK close; before that it is the collection
            // read from config in the constructor.
            config.BackupPaths = m_BackupPaths;
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailoverForm));
            this.u_BodyPanel = new System.Windows.Forms.Panel();
            this.u_BackupPaths = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_Bar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_WarningLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_Warning = new System.Windows.Forms.PictureBox();
            this.u_BodyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_Warning)).BeginInit();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_BackupPaths);
            this.u_BodyPanel.Controls.Add(this.u_Bar);
            this.u_BodyPanel.Controls.Add(this.u_WarningLabel);
            this.u_BodyPanel.Controls.Add(this.u_Warning);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_BackupPaths
            // 
            resources.ApplyResources(this.u_BackupPaths, "u_BackupPaths");
            this.u_BackupPaths.Name = "u_BackupPaths";
            this.u_BackupPaths.ShowUpDown = true;
            this.u_BackupPaths.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_BackupPaths_Edit);
            this.u_BackupPaths.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_BackupPaths_Remove);
            this.u_BackupPaths.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_BackupPaths_Add);
            // 
            // u_Bar
            // 
            resources.ApplyResources(this.u_Bar, "u_Bar");
            this.u_Bar.Name = "u_Bar";
            this.u_Bar.TabStop = false;
            // 
            // u_WarningLabel
            // 
            this.u_WarningLabel.AccessibleName = null;
            this.u_WarningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_WarningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_WarningLabel, "u_WarningLabel");
            this.u_WarningLabel.Multiline = true;
            this.u_WarningLabel.Name = "u_WarningLabel";
            this.u_WarningLabel.TruncatedToolTipText = null;
            this.u_WarningLabel.UntruncatedToolTipText = null;
            // 
            // u_Warning
            // 
            resources.ApplyResources(this.u_Warning, "u_Warning");
            this.u_Warning.Name = "u_Warning";
            this.u_Warning.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "FailoverForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0); this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_Warning)).EndInit();
            this.ResumeLayout(false);

        }

        private void UpdateConfiguration()
        {
            m_BackupPaths = UIStringsHelper.ToStringCollection(u_BackupPaths.ManagedList);
        }

        private void UpdateControlStates()
        {
            bool enabled = HasBothProtocols();
            u_Warning.Visible = enabled;
            u_WarningLabel.Visible = enabled;
        }

        private bool HasBothProtocols()
        {
            bool hasHTTP = false;
            bool hasHTTPS = false;
            foreach (ListViewItem item in u_BackupPaths.ManagedList.Items)
            {
                hasHTTP |= item.Text.StartsWith("http://");
                hasHTTPS |= item.Text.StartsWith("https://");
            }

            return hasHTTPS ? hasHTTP : false;
        }

        private bool ValidateInput()
        {
            return true;
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (ValidateInput())
				{
					UpdateConfiguration();
				}
				else
				{
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
		}

        private void u_BackupPaths_Add(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // When the list already holds m_MaxPaths entries, adding is refused before the dialog
            // opens.
            if (u_BackupPaths.ManagedList.Items.Count == m_MaxPaths)
            {
                MessageBoxHelper.WarningBox(Obrotro.WI.SnapIn.Resources.Strings.MessageBox_PNAServer_ReachesMaxBackupPaths_Message);
                return;
            }
            
            // The empty starting path means any URL already in the list is rejected as a
            // duplicate.
            AddBackupPathForm addForm = new AddBackupPathForm(UIStringsHelper.ToStringCollection(e.ManagedList), "");
            AddOwnedForm(addForm);

            DialogResult dlgResult = addForm.ShowDialog();

            if (DialogResult.OK == dlgResult)
            {
                u_BackupPaths.ManagedList.Items.Add(addForm.Path);
                this.UpdateControlStates();
                // Handled is set only when a path was actually added.
                e.Handled = true;
            }
        }

        private void u_BackupPaths_Edit(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            // Edits the first selected item, so the list must have a selection when Edit is
            // raised.
            ListViewItem item = e.ManagedList.SelectedItems[0];

            EditBackupPathForm editForm = new EditBackupPathForm(UIStringsHelper.ToStringCollection(e.ManagedList), item.Text);
            AddOwnedForm(editForm);

            DialogResult dlgResult = editForm.ShowDialog();

            if (DialogResult.OK == dlgResult)
            {
                item.Text = editForm.Path;
                this.UpdateControlStates();
                e.Handled = true;
            }
        }

        private void u_BackupPaths_Remove(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
        {
            u_BackupPaths.RemoveSelectedItems();
            this.UpdateControlStates();
            e.Handled = true;
        }
    }
}

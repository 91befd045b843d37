using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
	partial class AERUDManagedListView
	{
		#region Component Designer generated code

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

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERUDManagedListView));
			this.u_UpDownButtonPanel = new UpDownButtonPanel();
			this.u_AERButtonPanel = new AERButtonPanel();
			this.u_ListView = new System.Windows.Forms.ListView();
			this.singleColumn = new System.Windows.Forms.ColumnHeader();
			this.u_ListTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_UpDownButtonPanel
			// 
			resources.ApplyResources(this.u_UpDownButtonPanel, "u_UpDownButtonPanel");
			this.u_UpDownButtonPanel.Name = "u_UpDownButtonPanel";
			this.u_UpDownButtonPanel.TabStop = false;
			// 
			// u_AERButtonPanel
			// 
			resources.ApplyResources(this.u_AERButtonPanel, "u_AERButtonPanel");
			this.u_AERButtonPanel.Name = "u_AERButtonPanel";
			// 
			// u_ListView
			// 
			this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.singleColumn});
			resources.ApplyResources(this.u_ListView, "u_ListView");
			this.u_ListView.FullRowSelect = true;
			this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.u_ListView.HideSelection = false;
			this.u_ListView.Name = "u_ListView";
			this.u_ListView.UseCompatibleStateImageBehavior = false;
			this.u_ListView.View = System.Windows.Forms.View.Details;
			this.u_ListView.SizeChanged += new System.EventHandler(this.u_ListView_SizeChanged);
			// 
			// singleColumn
			// 
			resources.ApplyResources(this.singleColumn, "singleColumn");
			// 
			// u_ListTitle
			// 
			resources.ApplyResources(this.u_ListTitle, "u_ListTitle");
			this.u_ListTitle.Name = "u_ListTitle";
			// 
			// AERUDManagedListView
			// 
			this.Controls.Add(this.u_ListView);
			this.Controls.Add(this.u_UpDownButtonPanel);
			this.Controls.Add(this.u_AERButtonPanel);
			this.Controls.Add(this.u_ListTitle);
			this.Name = "AERUDManagedListView";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        private void MaintainAccessibility()
        {
            this.u_ListView.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_ListTitle.Text);
        }
        #endregion

		#endregion

		#region Member Vars
		protected System.Windows.Forms.ListView	u_ListView;
		private System.Windows.Forms.ColumnHeader	singleColumn;
		private System.Windows.Forms.Label	u_ListTitle;
		private UpDownButtonPanel u_UpDownButtonPanel;
		private AERButtonPanel u_AERButtonPanel;
		private System.ComponentModel.IContainer components;
		#endregion

	    #region Event Handlers

        private void u_ListView_SizeChanged(object sender, System.EventArgs e)
        {
            if (this.u_ListView.Columns.Count == 1)
                this.u_ListView.Columns[0].Width = this.u_ListView.ClientRectangle.Width;
        }

        #endregion //Event Handlers
    }
}

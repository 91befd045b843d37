/*
 * Builds a list control for address translation rows: a details-view, full-row-select list whose
 * five columns take their headings from resources, a caption label above it and an add/edit/remove
 * button panel. After building the controls, the constructor names the list for accessibility from
 * the caption and hands the list and the panel's three buttons to the inherited ManagedList,
 * AddButton, EditButton and RemoveButton members.
 */
using System.ComponentModel;
using System.Drawing;

using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations
{
	public class AERTranslation : ManagedListViewBase
	{
		/// <summary>
		/// The headers are added to the list in the order 4, 1, 5, 2, 3, so a field's number is not
		/// its column position.
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label u_Label;
        private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERButtonPanel u_AERButtonPanel;
        private System.Windows.Forms.ListView u_listView;
		private System.ComponentModel.IContainer components;

		public AERTranslation()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			MaintainAccessibility();

			ManagedList			= u_listView;

			AddButton			= u_AERButtonPanel.AddButton;
			EditButton			= u_AERButtonPanel.EditButton;
			RemoveButton		= u_AERButtonPanel.RemoveButton;
		}		

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}	
		
		private void MaintainAccessibility()
		{
			u_listView.AccessibleName = UIStringsHelper.TrimAccessibleName(u_Label.Text);
		}

		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERTranslation));
			this.u_listView = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.u_Label = new System.Windows.Forms.Label();
			this.u_AERButtonPanel = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERButtonPanel();
			this.SuspendLayout();
			// 
			// u_listView
			// 
			this.u_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader2,
            this.columnHeader3});
			resources.ApplyResources(this.u_listView, "u_listView");
			this.u_listView.FullRowSelect = true;
			this.u_listView.HideSelection = false;
			this.u_listView.Name = "u_listView";
			this.u_listView.UseCompatibleStateImageBehavior = false;
			this.u_listView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader4
			// 
			resources.ApplyResources(this.columnHeader4, "columnHeader4");
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader5
			// 
			resources.ApplyResources(this.columnHeader5, "columnHeader5");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// u_Label
			// 
			this.u_Label.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_Label, "u_Label");
			this.u_Label.Name = "u_Label";
			// 
			// u_AERButtonPanel
			// 
			this.u_AERButtonPanel.AddButtonAlternativeText0 = null;
			this.u_AERButtonPanel.AddButtonAlternativeText1 = null;
			resources.ApplyResources(this.u_AERButtonPanel, "u_AERButtonPanel");
			this.u_AERButtonPanel.EditButtonAlternativeText0 = null;
			this.u_AERButtonPanel.EditButtonAlternativeText1 = null;
			this.u_AERButtonPanel.Name = "u_AERButtonPanel";
			this.u_AERButtonPanel.RemoveButtonAlternativeText0 = null;
			this.u_AERButtonPanel.RemoveButtonAlternativeText1 = null;
			// 
			// AERTranslation
			// 
			this.Controls.Add(this.u_listView);
			this.Controls.Add(this.u_AERButtonPanel);
			this.Controls.Add(this.u_Label);
			this.Name = "AERTranslation";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion
	}
}

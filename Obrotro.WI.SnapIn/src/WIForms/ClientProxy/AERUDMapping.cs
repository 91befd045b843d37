/*
 * A list control that ties a five-column details ListView and two button panels (add/edit/remove
 * and up/down) to ManagedListViewBase. ClientProxyForm uses it as its address-to-proxy mapping
 * table. The constructor builds the controls, names the list for accessibility from the title
 * label, then hands the list and buttons to the base class with the last row locked.
 */
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
	/// <summary>
	/// Summary description for AERUDMapping.
	/// </summary>
	public class AERUDMapping : ManagedListViewBase
	{
        private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERButtonPanel u_aerPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.UpDownButtonPanel u_udPanel;
        private System.Windows.Forms.ListView u_mappingList;
        private System.Windows.Forms.ColumnHeader u_colAddress;
        private System.Windows.Forms.ColumnHeader u_colMask;
        private System.Windows.Forms.ColumnHeader u_colProxy;
        private System.Windows.Forms.ColumnHeader u_colProxyAddress;
        private System.Windows.Forms.ColumnHeader u_colProxyPort;
        private System.Windows.Forms.Label u_tableTitle;
        private System.ComponentModel.Container components;

        /// <summary>
		/// 
		/// </summary>
		public AERUDMapping()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Runs after InitializeComponent because the title text comes from resources applied
            // there.
            MaintainAccessibility();
			SetManagedListViewBaseProperties();
		}

        ///<summary>
        ///
        ///</summary>
        ///<param name="disposing"></param>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERUDMapping));
            this.u_aerPanel = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERButtonPanel();
            this.u_udPanel = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.UpDownButtonPanel();
            this.u_mappingList = new System.Windows.Forms.ListView();
            this.u_colAddress = new System.Windows.Forms.ColumnHeader();
            this.u_colMask = new System.Windows.Forms.ColumnHeader();
            this.u_colProxy = new System.Windows.Forms.ColumnHeader();
            this.u_colProxyAddress = new System.Windows.Forms.ColumnHeader();
            this.u_colProxyPort = new System.Windows.Forms.ColumnHeader();
            this.u_tableTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_aerPanel
            // 
            this.u_aerPanel.AddButtonAlternativeText0 = null;
            this.u_aerPanel.AddButtonAlternativeText1 = null;
            resources.ApplyResources(this.u_aerPanel, "u_aerPanel");
            this.u_aerPanel.EditButtonAlternativeText0 = null;
            this.u_aerPanel.EditButtonAlternativeText1 = null;
            this.u_aerPanel.Name = "u_aerPanel";
            this.u_aerPanel.RemoveButtonAlternativeText0 = null;
            this.u_aerPanel.RemoveButtonAlternativeText1 = null;
            // 
            // u_udPanel
            // 
            resources.ApplyResources(this.u_udPanel, "u_udPanel");
            this.u_udPanel.DownButtonAlternativeText0 = null;
            this.u_udPanel.DownButtonAlternativeText1 = null;
            this.u_udPanel.Name = "u_udPanel";
            this.u_udPanel.UpButtonAlternativeText0 = null;
            this.u_udPanel.UpButtonAlternativeText1 = null;
            // 
            // u_mappingList
            // 
            resources.ApplyResources(this.u_mappingList, "u_mappingList");
            this.u_mappingList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_colAddress,
            this.u_colMask,
            this.u_colProxy,
            this.u_colProxyAddress,
            this.u_colProxyPort});
            this.u_mappingList.FullRowSelect = true;
            this.u_mappingList.Name = "u_mappingList";
            this.u_mappingList.UseCompatibleStateImageBehavior = false;
            this.u_mappingList.View = System.Windows.Forms.View.Details;
            // 
            // u_colAddress
            // 
            resources.ApplyResources(this.u_colAddress, "u_colAddress");
            // 
            // u_colMask
            // 
            resources.ApplyResources(this.u_colMask, "u_colMask");
            // 
            // u_colProxy
            // 
            this.u_colProxy.Name = "u_colProxy";
            resources.ApplyResources(this.u_colProxy, "u_colProxy");
            // 
            // u_colProxyAddress
            // 
            resources.ApplyResources(this.u_colProxyAddress, "u_colProxyAddress");
            // 
            // u_colProxyPort
            // 
            resources.ApplyResources(this.u_colProxyPort, "u_colProxyPort");
            // 
            // u_tableTitle
            // 
            resources.ApplyResources(this.u_tableTitle, "u_tableTitle");
            this.u_tableTitle.Name = "u_tableTitle";
            // 
            // AERUDMapping
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.Controls.Add(this.u_mappingList);
            this.Controls.Add(this.u_udPanel);
            this.Controls.Add(this.u_aerPanel);
            this.Controls.Add(this.u_tableTitle);
            this.Name = "AERUDMapping";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Property Helpers

		private void MaintainAccessibility()
		{
			u_mappingList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_tableTitle.Text);
		}

		/// <summary>
		/// ManagedListViewBase Helpers
		/// </summary>
		private void SetManagedListViewBaseProperties()
		{
			// Each reference is taken from the designer-created list and button panels.
			ManagedList = u_mappingList;
			AddButton = u_aerPanel.AddButton;
			EditButton = u_aerPanel.EditButton;
			RemoveButton = u_aerPanel.RemoveButton;
            MoveUpButton = u_udPanel.MoveUpButton;
			MoveDownButton = u_udPanel.MoveDownButton;
			// ClientProxyForm appends the default mapping as the final row, which is the row
			// locked here.
			LockRow = LockableRow.Last;
		}
		#endregion
	}
}

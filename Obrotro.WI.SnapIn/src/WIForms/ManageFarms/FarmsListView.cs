using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// List view that displays the configured farms.
	/// </summary>
	public class FarmsListView : CustomManagedListView
	{
		private System.Windows.Forms.ColumnHeader FarmName;
		private System.Windows.Forms.ColumnHeader XMLPort;
		private System.Windows.Forms.ColumnHeader XMLTransport;
		private System.Windows.Forms.ColumnHeader SSLRelayPort;
		/// <summary>
		/// The column order here must match the sub-item order written by
		/// FarmListViewItem.UpdateSubItems: name, port, transport, SSL relay port, servers.
		/// </summary>
		private System.Windows.Forms.ColumnHeader XMLServers;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public FarmsListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarmsListView));
			this.FarmName = new System.Windows.Forms.ColumnHeader();
			this.XMLPort = new System.Windows.Forms.ColumnHeader();
			this.XMLTransport = new System.Windows.Forms.ColumnHeader();
			this.SSLRelayPort = new System.Windows.Forms.ColumnHeader();
			this.XMLServers = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// u_ListView
			// 
			resources.ApplyResources(this.u_ListView, "u_ListView");
			this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.FarmName,
																						 this.XMLPort,
																						 this.XMLTransport,
																						 this.SSLRelayPort,
																						 this.XMLServers});
			this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			// 
			// FarmName
			// 
			resources.ApplyResources(this.FarmName, "FarmName");
			// 
			// XMLPort
			// 
			resources.ApplyResources(this.XMLPort, "XMLPort");
			// 
			// XMLTransport
			// 
			resources.ApplyResources(this.XMLTransport, "XMLTransport");
			// 
			// SSLRelayPort
			// 
			resources.ApplyResources(this.SSLRelayPort, "SSLRelayPort");
			// 
			// XMLServers
			// 
			resources.ApplyResources(this.XMLServers, "XMLServers");
			// 
			// FarmsListView
			// 
			this.Name = "FarmsListView";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

using System;
using System.Windows.Forms;
using System.Collections;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// ManageFarmsLeaf is a leaf that allows users to define the farms used by the Web Interface. 
	/// The farms are defined by providing the Web Interface with details of different XML servers.
	/// It allows users to add, modify and remove farms as required.
	/// </summary>
	public class ManageFarmsLeaf : System.Windows.Forms.UserControl
	{
		#region Private members
		private Configuration				m_Configuration;
		private FarmsListView				u_FarmsList;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ManageFarmsLeaf()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageFarmsLeaf));
			this.u_FarmsList = new FarmsListView();
			this.SuspendLayout();
			// 
			// u_FarmsList
			// 
			resources.ApplyResources(this.u_FarmsList, "u_FarmsList");
			this.u_FarmsList.Name = "u_FarmsList";
			this.u_FarmsList.ShowUpDown = true;
			this.u_FarmsList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditFarm);
			this.u_FarmsList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddFarm);
			// 
			// ManageFarmsLeaf
			// 
			this.Controls.Add(this.u_FarmsList);
			this.Name = "ManageFarmsLeaf";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#region Internal properties
		internal Configuration Configuration
		{
			get
			{
				return m_Configuration;
			}
			set
			{
				m_Configuration = value;

				// Setting the configuration refills the list, so it must be assigned once; a
				// second assignment appends every farm again instead of replacing the existing
				// items.
				this.PopulateFromData();
			}
		}
		#endregion

		#region Private methods
		private void PopulateFromData()
		{
			foreach (MPSFarmConfig farmConfig in m_Configuration.MPSFarmConfigs)
			{
				FarmListViewItem farmItem = new FarmListViewItem(farmConfig, m_Configuration);
				// Each item copies the farm's values, so edits stay in the list until
				// UpdateConfiguration writes them back.
				u_FarmsList.ManagedList.Items.Add(farmItem);
			}
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// This method validates input in the control
		/// </summary>
		/// <returns>True if at least one farm is defined</returns>
		internal bool ValidateInput()
		{
			// An empty farm list is rejected here, which keeps the dialog open when its OK handler
			// cancels closing.
			bool validInput = (u_FarmsList.ManagedList.Items.Count > 0);

			if (!validInput)
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_FarmDetailsRequired_Message);
			}

			return validInput;
		}
		/// <summary>
		/// This method updates the farm objects within the configuration object
		/// with the current contents of the controls on this dialog
		/// </summary>
		internal void UpdateConfiguration()
		{
			// The farm collection is rebuilt from the list, so farms removed from the list drop
			// out of the configuration and the list order becomes the saved order.
			ArrayList farmConfigCollection = new ArrayList(u_FarmsList.ManagedList.Items.Count);

			foreach (FarmListViewItem farmItem in u_FarmsList.ManagedList.Items)
			{
				// Each item must push its edited values into its farm object before that object is
				// collected.
				farmItem.UpdateConfiguration();

				farmConfigCollection.Add(farmItem.FarmConfig);
			}
			m_Configuration.MPSFarmConfigs = farmConfigCollection;
		}
		#endregion

		#region Event handling methods
		private void AddFarm(object sender, ItemManagementEventArgs e)
		{
			MPSFarmConfig fc = m_Configuration.CreateMPSFarmConfig();

			// The new farm object reaches the configuration only if the item is kept and
			// UpdateConfiguration runs later; a cancelled dialog simply drops it.
			FarmListViewItem farmItem = new FarmListViewItem(fc, m_Configuration);

			AddFarmForm farmForm = new AddFarmForm(u_FarmsList.ManagedList, farmItem);
			this.ParentForm.AddOwnedForm(farmForm);

			// Add the farm item to the list
			if (farmForm.ShowDialog() == DialogResult.OK)
			{
				u_FarmsList.ManagedList.Items.Add(farmItem);
			}
        }

		private void EditFarm(object sender, ItemManagementEventArgs e)
		{
			// Editing acts only on a single selection; with none or several selected the request
			// is ignored.
			if (u_FarmsList.ManagedList.SelectedItems.Count == 1)
			{
				FarmListViewItem farmItem = (FarmListViewItem)u_FarmsList.ManagedList.SelectedItems[0];

				EditFarmForm dialog = new EditFarmForm(u_FarmsList.ManagedList, farmItem);
				this.ParentForm.AddOwnedForm(dialog);
				// The dialog edits the item in place, so no result check is needed here.
				dialog.ShowDialog();
			}
        }
		#endregion
	}
}

/*
 * List-with-buttons control for client routing rules. It wires its list view, its add, edit and
 * remove buttons and its move up and move down buttons into the ManagedListViewBase base class,
 * which does the list management. It holds no data of its own: the hosting control fills the list
 * and handles the item events. The last row is locked, which is where the default rule is placed
 * when the list is filled.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
	public class AERUDClientRoute : ManagedListViewBase
	{
	    private Label u_TableTitle;
	    private System.Windows.Forms.ListView u_ListView;
	    public System.Windows.Forms.ColumnHeader columnHeader1;
	    private System.Windows.Forms.ColumnHeader columnHeader2;
	    private System.Windows.Forms.ColumnHeader columnHeader4;
	    private UpDownButtonPanel u_upDownButtonPanel;
	    private AERButtonPanel u_aerButtonPanel;

        public AERUDClientRoute()
        {

			// This call is required by the Windows Form Designer.
			InitializeComponent();
            // Runs after InitializeComponent because the list's accessible name is taken from the
            // title label's text, which the resources set there.
            MaintainAccessibility();

            // The base class manages whichever ListView is assigned here, and the button
            // assignments below give it the matching buttons.
            ManagedList = u_ListView;

			// Assign the specific buttons to the base controls
			//
			AddButton = u_aerButtonPanel.AddButton;
			EditButton = u_aerButtonPanel.EditButton;
			RemoveButton = u_aerButtonPanel.RemoveButton;

			// Assign the specific buttons to the base controls
			//
			MoveUpButton = u_upDownButtonPanel.MoveUpButton;
			MoveDownButton = u_upDownButtonPanel.MoveDownButton;
            // Last names the final row, the position at which the default rule is placed when the
            // list is filled.
            LockRow = LockableRow.Last;

			// Add our subcontrols
			//
			Controls.AddRange( new Control [] {
				u_ListView,
				u_upDownButtonPanel,
                u_TableTitle,
				u_aerButtonPanel
			});
            
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERUDClientRoute));
            this.u_ListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.u_upDownButtonPanel = new UpDownButtonPanel();
            this.u_aerButtonPanel = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERButtonPanel();
            this.u_TableTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_ListView
            // 
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.FullRowSelect = true;
            this.u_ListView.HideSelection = false;
            this.u_ListView.Name = "u_ListView";
            this.u_ListView.UseCompatibleStateImageBehavior = false;
            this.u_ListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // upDownButtonPanel
            // 
            resources.ApplyResources(this.u_upDownButtonPanel, "u_upDownButtonPanel");
            this.u_upDownButtonPanel.DownButtonAlternativeText0 = null;
            this.u_upDownButtonPanel.DownButtonAlternativeText1 = null;
            this.u_upDownButtonPanel.Name = "u_upDownButtonPanel";
            this.u_upDownButtonPanel.UpButtonAlternativeText0 = null;
            this.u_upDownButtonPanel.UpButtonAlternativeText1 = null;
            // 
            // u_aerButtonPanel
            // 
            this.u_aerButtonPanel.AddButtonAlternativeText0 = null;
            this.u_aerButtonPanel.AddButtonAlternativeText1 = null;
            resources.ApplyResources(this.u_aerButtonPanel, "u_aerButtonPanel");
            this.u_aerButtonPanel.EditButtonAlternativeText0 = null;
            this.u_aerButtonPanel.EditButtonAlternativeText1 = null;
            this.u_aerButtonPanel.Name = "u_aerButtonPanel";
            this.u_aerButtonPanel.RemoveButtonAlternativeText0 = null;
            this.u_aerButtonPanel.RemoveButtonAlternativeText1 = null;
            // 
            // u_TableTitle
            // 
            resources.ApplyResources(this.u_TableTitle, "u_TableTitle");
            this.u_TableTitle.Name = "u_TableTitle";
            // 
            // AERUDClientRoute
            // 
            this.Controls.Add(this.u_upDownButtonPanel);
            this.Controls.Add(this.u_ListView);
            this.Controls.Add(this.u_TableTitle);
            this.Controls.Add(this.u_aerButtonPanel);
            this.Name = "AERUDClientRoute";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
        #endregion
        #endregion

        private void MaintainAccessibility()
		{
            u_ListView.AccessibleName = UIStringsHelper.TrimAccessibleName(u_TableTitle.Text);
		}

	}
}

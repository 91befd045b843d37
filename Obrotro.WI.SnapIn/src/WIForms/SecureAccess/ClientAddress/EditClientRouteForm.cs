/*
 * Edit variant of AddClientRouteForm. The base constructor fills the method choices and stores the
 * item, and this class then loads the item's current address, mask and method into the fields.
 * Validation and writing back on an OK close come unchanged from the base form.
 */
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
    public class EditClientRouteForm : AddClientRouteForm
    {

        public EditClientRouteForm()
        {
            InitializeComponent();
        }

        public EditClientRouteForm(ListView view, ClientRuleListViewItem lvi)
            : base(view, lvi)
        {
            InitializeComponent();

			// Must run after the base constructor, which fills the combo box from which the item's
			// method is selected.
			PopulateFromData();
        }

        #region Designer generated code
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditClientRouteForm));
            this.SuspendLayout();
            // 
            // EditClientRouteForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.dmzSettings);
            this.Name = "EditClientRouteForm";
            this.ResumeLayout(false);
        }
		#endregion
    }
}

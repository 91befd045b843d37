using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Forms;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
    /// <summary>
    /// Dialog for choosing the access method of a client rule; the chosen method is written back
    /// into the given list item only when the dialog closes with OK and validation passes.
    /// </summary>
    public class EditDefaultRouteForm : BasicForm
    {
        private ClientRuleListViewItem m_Item;
        private Label u_AccessMethodLabel;
        private ComboBox u_AccesMethod;
        private IContainer components = null;

        /// <summary>
        /// The default constructor
        /// </summary>
        public EditDefaultRouteForm()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public EditDefaultRouteForm(ClientRuleListViewItem lvi)
            : this()
        {
            // The item is kept by reference, so edits made on close appear directly in the
            // caller's list.
            m_Item = lvi;

            // Add the items to the combo box
            u_AccesMethod.Items.Add(AccessMethod.Direct);
            // Direct, alternate and translated methods, each with and without the gateway (SG)
            // variant, in that order; the combo uses a drop-down list style, so only these six
            // values can be picked.
            u_AccesMethod.Items.Add(AccessMethod.Alternate);
            u_AccesMethod.Items.Add(AccessMethod.Translated);
            u_AccesMethod.Items.Add(AccessMethod.SGDirect);
            u_AccesMethod.Items.Add(AccessMethod.SGAlternate);
            u_AccesMethod.Items.Add(AccessMethod.SGTranslated);

            // Must run after the items are added, since selecting the item's method only works if
            // the combo already holds it.
            PopulateFromData();
        }

        // -------------------------------------------------------------------
        // >>>>>>>>>>>>>>>>>>>>>>>>     BaseForm Methods   <<<<<<<<<<<<<<<<<<<<
        // -------------------------------------------------------------------  

        /// <summary>
        /// Validate Input and update the data
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancel and other results close without validating or touching the item.
            if (DialogResult == DialogResult.OK)
            {
                // Validate all the inputs first
                bool valid = ValidateInput();
                if (!valid)
                {
                    // Keeps the dialog open so the user can correct the input.
                    e.Cancel = true;
                }
                else
                {
                    UpdateConfiguration();
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// This method maintains the accessibility settings
        /// </summary>
        private void MaintainAccessibility()
        {
            // Create accessibility info for role fo Ria
            u_AccesMethod.AccessibleName = UIStringsHelper.TrimAccessibleName(u_AccessMethodLabel.Text);
        }

        /// <summary>
        /// Populate the controls from data
        /// </summary>
        protected void PopulateFromData()
        {
            // Access method combobox contains right items
            u_AccesMethod.SelectedItem = m_Item.Method;
        }

        /// <summary>
        /// Validate the user input
        /// </summary>
        private bool ValidateInput()
        {
            // There is nothing to check yet; every OK close is accepted.
            bool valid = true;
            
            return valid;
        }

        /// <summary>
        /// Update the configuration with the data
        /// </summary>
        private void UpdateConfiguration()
        {
            // The cast relies on the combo holding only AccessMethod values.
            m_Item.Method = (AccessMethod)u_AccesMethod.SelectedItem;
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDefaultRouteForm));
            this.u_AccesMethod = new System.Windows.Forms.ComboBox();
            this.u_AccessMethodLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AccesMethod
            // 
            this.u_AccesMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_AccesMethod, "u_AccesMethod");
            this.u_AccesMethod.Name = "u_AccesMethod";
            // 
            // u_AccessMethodLabel
            // 
            resources.ApplyResources(this.u_AccessMethodLabel, "u_AccessMethodLabel");
            this.u_AccessMethodLabel.Name = "u_AccessMethodLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AccesMethod);
            this.Controls.Add(this.u_AccessMethodLabel);
            u_helpExtender.SetHelpTopic(this, HelpTopic.dmzSettings);
            this.Name = "EditDefaultRouteForm";

            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_AccessMethodLabel, 0);
            this.Controls.SetChildIndex(this.u_AccesMethod, 0);

            this.ResumeLayout(false);
        }
        #endregion
    }
}

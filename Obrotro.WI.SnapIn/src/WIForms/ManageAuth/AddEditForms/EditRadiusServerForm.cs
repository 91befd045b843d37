using System;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// Summary description for EditRadiusServerForm.
    /// </summary>
    public class EditRadiusServerForm : AddRadiusServerForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public EditRadiusServerForm() : base ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the other edit forms, this takes the ListView itself and the selected item rather
        /// than strings; AddRadiusServerForm fills the form from them.
        /// </summary>
        public EditRadiusServerForm(ListView allServers,
                                                       RadiusServerListViewItem server)
        : base(allServers, server)
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; the base Dispose still runs in both
            // cases.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();

                // We do not no need to and must not dispose controls since it may confict with the main form.
                // And it does no harm not to dispose controls, because GC will recycle the memory.
            }
            base.Dispose( disposing );
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRadiusServerForm));

            SuspendLayout();

            resources.ApplyResources(this, "$this");
            u_helpExtender.SetHelpTopic(this,HelpTopic.defaultPage);

            Name = "EditRadiusServerForm"; // may not be required but it was in previous code
            ResumeLayout(false);
        }
        #endregion
    }
}

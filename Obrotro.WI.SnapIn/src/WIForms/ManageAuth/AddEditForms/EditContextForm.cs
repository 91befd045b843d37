using System;
using System.Collections.Specialized;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// Summary description for EditContextForm.
    /// </summary>
    public class EditContextForm : AddContextForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public EditContextForm() : base ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both values go to AddContextForm, which fills the form; this class only reapplies its
        /// own resources, name and help topic on top.
        /// </summary>
        public EditContextForm(StringCollection  allContexts,
                                               String            context)
        : base (allContexts, context)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditContextForm));

            SuspendLayout();

            resources.ApplyResources(u_bottomPanel, "u_bottomPanel");

            resources.ApplyResources(this, "$this");

            u_helpExtender.SetHelpTopic(this,HelpTopic.defaultPage);

            Name = "EditContextForm";  // may not be required but it was in previous code
            ResumeLayout(false);
        }
        #endregion
    }
}

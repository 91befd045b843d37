using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.WI.SnapIn.Forms;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings
{
    /// <summary>
    /// Edit variant of the add dialog; it reuses all the validation and closing logic and only
    /// changes resources and help topic.
    /// </summary>
    public class EditSTAForm : AddSTAForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// The default constructor
        /// </summary>
        public EditSTAForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor has already built and filled the controls; this call only applies
        /// the edit form's own title and layout resources on top.
        /// </summary>
        public EditSTAForm(StringCollection otherSTAs, ListViewItem lvi)
            : base(otherSTAs, lvi)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSTAForm));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            u_helpExtender.SetHelpTopic(this, HelpTopic.gatewaySettings);
            this.Name = "EditSTAForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
    /// <summary>
    /// The edit mapping form is used to edit an
    /// individual site mapping for client proxy configuration.
    /// This derives from the AddMappingForm, since the 
    /// functionality is exactly the same.
    /// </summary>
    [UITestsIgnoreMember("$this.AcceptButton", IgnoreCategory.TabOrder)]
    public class EditMappingForm : AddMappingForm
    {
        /// <summary>
        /// Adds no controls of its own; the behaviour comes from the base mapping form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EditMappingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an edit mapping form.
        /// </summary>
        /// <param name="view">The client proxy list view that contains the list view item</param>
        /// <param name="lvi">The list view item to initialize the form with</param>
        /// <param name="config">The configuration store that should be modified</param>
        public EditMappingForm(ListView view, ClientProxyListViewItem lvi, Obrotro.WI.ConfigModel.Configuration config) : base(view, lvi, config)
        {
            // Runs after the base constructor, so this form's resources and help topic apply over
            // the base layout.
            InitializeComponent();
            
            // Fills the inherited controls from the item passed to the base constructor so the
            // dialog opens with the current rule.
            PopulateFromData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMappingForm));
            this.SuspendLayout();
            // 
            // EditMappingForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.clientSideProxy);
            this.Name = "EditMappingForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

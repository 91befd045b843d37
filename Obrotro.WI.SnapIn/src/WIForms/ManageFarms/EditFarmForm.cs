using System.ComponentModel;
using UITests.Support;

using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// A <see cref="Form"/> for editing farm settings.
	/// </summary>
	[UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
	public class EditFarmForm : AddFarmForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors

        /// <summary>
        /// Default constructor for Form designer support
        /// </summary>
        public EditFarmForm()
        {
            // Only the resources and help topic differ from AddFarmForm. The base class supplies
            // all editing behaviour.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for UI.
        /// </summary>
        public EditFarmForm(ListView view, FarmListViewItem item)
            : base (view, item)
        {
            // The base constructor runs first with the list view and the item being edited. This
            // InitializeComponent then applies this form's own resources and help topic over the
            // base ones.
            InitializeComponent();
        }
        #endregion
		
		#region Clean up code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFarmForm));
			this.SuspendLayout();
			// 
			// EditFarmForm
			// 
			resources.ApplyResources(this, "$this");
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageFarms);
			this.Name = "EditFarmForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

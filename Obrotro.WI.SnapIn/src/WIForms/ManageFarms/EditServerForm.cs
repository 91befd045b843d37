using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
    /// <summary>
    /// A form for editing the properties of a Web Interface Server.
    /// </summary>
    public class EditServerForm : AddServerForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        #region constructors
        /// <summary>
        /// Constructs a new instance of the <see cref="EditServerForm"/> class.
        /// </summary>
        public EditServerForm()
        {
            // The parameterless form exists for the designer and does not load a server.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="EditServerForm"/> class for the supplied server.
        /// </summary>
        /// <param name="otherServers">The farm's servers other than the one being edited.</param>
        /// <param name="address">the address of the server to edit.</param>
        public EditServerForm(StringCollection otherServers, string address)
            : base(otherServers, address)
        {
            // The base form receives the address being edited and the other servers, so the edited
            // server is not compared against itself. This call then overlays this form's resources
            // and help topic.
            InitializeComponent();
        }
        #endregion

        #region Clean up code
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
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditServerForm));
			this.SuspendLayout();
			// 
			// EditServerForm
			// 
			resources.ApplyResources(this, "$this");
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.manageFarms);
			this.Name = "EditServerForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

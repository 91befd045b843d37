namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.View
{
	partial class SingleRouteCtrl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleRouteCtrl));
			this.u_RouteDescLabel = new System.Windows.Forms.Label();
			this.u_DefaultPicture = new System.Windows.Forms.PictureBox();
			this.u_Route = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.u_DefaultPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_Route)).BeginInit();
			this.SuspendLayout();
			// 
			// u_RouteDescLabel
			// 
			this.u_RouteDescLabel.AccessibleDescription = null;
			this.u_RouteDescLabel.AccessibleName = null;
			resources.ApplyResources(this.u_RouteDescLabel, "u_RouteDescLabel");
			this.u_RouteDescLabel.Font = null;
			this.u_RouteDescLabel.Name = "u_RouteDescLabel";
			// 
			// u_DefaultPicture
			// 
			this.u_DefaultPicture.AccessibleDescription = null;
			this.u_DefaultPicture.AccessibleName = null;
			resources.ApplyResources(this.u_DefaultPicture, "u_DefaultPicture");
			this.u_DefaultPicture.BackgroundImage = null;
			this.u_DefaultPicture.Font = null;
			this.u_DefaultPicture.ImageLocation = null;
			this.u_DefaultPicture.Name = "u_DefaultPicture";
			this.u_DefaultPicture.TabStop = false;
			// 
			// u_Route
			// 
			this.u_Route.AccessibleDescription = null;
			this.u_Route.AccessibleName = null;
			resources.ApplyResources(this.u_Route, "u_Route");
			this.u_Route.BackgroundImage = null;
			this.u_Route.Font = null;
			this.u_Route.ImageLocation = null;
			this.u_Route.Name = "u_Route";
			this.u_Route.TabStop = false;
			// 
			// SingleRouteCtrl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.u_RouteDescLabel);
			this.Controls.Add(this.u_DefaultPicture);
			this.Controls.Add(this.u_Route);
			this.Font = null;
			this.Name = "SingleRouteCtrl";
			((System.ComponentModel.ISupportInitialize)(this.u_DefaultPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_Route)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Label u_RouteDescLabel;
		private System.Windows.Forms.PictureBox u_DefaultPicture;
		private System.Windows.Forms.PictureBox u_Route;
	}
}

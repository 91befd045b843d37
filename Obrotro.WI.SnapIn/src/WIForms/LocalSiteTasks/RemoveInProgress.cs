/*
 * A progress dialog built on InProgress that only restyles it: the inherited u_label's text and
 * most of the form's settings, such as caption, size, icon and start position, are read from this
 * class's resources.
 */
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks
{
	/// <summary>
	/// Describes a modal dialog that displays a full-sized, indeterminate progress.
	/// </summary>
	[UITestsIgnoreClass(IgnoreCategory.CloseButton)]
	public class RemoveInProgress : InProgress
	{
		private System.ComponentModel.IContainer components;

		#region Construction
        
		/// <summary>
		/// Constructs a <see cref="RemoveInProgress"/> object.
		/// </summary>
		public RemoveInProgress()
		{
			InitializeComponent();
		}
        
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
				{
					components.Dispose();
				}
			base.Dispose( disposing );
		}

		#endregion

		#region Visual Inheritance Designer Code

		/// <summary>
		/// Every value here except DockPadding and the names comes from the resource file.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoveInProgress));
			this.SuspendLayout();
			// 
			// u_label
			// 
			u_label.Name = "u_label";
			u_label.Text = resources.GetString("u_label.Text");
			// 
			// RemoveInProgress
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.DockPadding.All = 11;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "RemoveInProgress";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion
	}
}

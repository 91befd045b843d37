/*
 * Draws a two-row, four-column grid of small window icons as a preview, where Columns sets how
 * many columns are visible. Each column has a top and a bottom icon, and setting Columns shows
 * columns 1 through Columns and hides the rest.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    [UITestsIgnoreClass( IgnoreCategory.TabOrder )]
    public class SmallAppIcons : System.Windows.Forms.UserControl
	{
		private SmallAppIcon u_col1Top;
		private SmallAppIcon u_col3Top;
		private SmallAppIcon u_col4Top;
		private SmallAppIcon u_col2Top;
		private SmallAppIcon u_col2Bottom;
		private SmallAppIcon u_col4Bottom;
		private SmallAppIcon u_col3Bottom;
		private SmallAppIcon u_col1Bottom;

		private int m_columns;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SmallAppIcons()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		internal int Columns
		{
			get { return m_columns; }
			set
			{
				m_columns = value;
				// Refreshes the icons on every set, even when the value is unchanged.
				UpdateControlStates();
			}
		}

		private void UpdateControlStates()
		{
            // Example: Columns = 2 shows the first two columns' icons and hides columns 3 and 4;
            // any value of 4 or more shows all eight, and 0 or less hides all.
            u_col1Top.Visible = m_columns >= 1;
            u_col1Bottom.Visible = m_columns >= 1;

            u_col2Top.Visible = m_columns >= 2;
            u_col2Bottom.Visible = m_columns >= 2;

            u_col3Top.Visible = m_columns >= 3;
            u_col3Bottom.Visible = m_columns >= 3;

            u_col4Top.Visible = m_columns > 3;
            u_col4Bottom.Visible = m_columns > 3;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.u_col1Top = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col3Top = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col4Top = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col2Top = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col2Bottom = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col4Bottom = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col3Bottom = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.u_col1Bottom = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.SmallAppIcon();
            this.SuspendLayout();
            // 
            // u_col1Top
            // 
            this.u_col1Top.Location = new System.Drawing.Point(0, 0);
            this.u_col1Top.Name = "u_col1Top";
            this.u_col1Top.Size = new System.Drawing.Size(19, 15);
            this.u_col1Top.TabIndex = 0;
            this.u_col1Top.TabStop = false;
            // 
            // u_col3Top
            // 
            this.u_col3Top.Location = new System.Drawing.Point(56, 0);
            this.u_col3Top.Name = "u_col3Top";
            this.u_col3Top.Size = new System.Drawing.Size(19, 15);
            this.u_col3Top.TabIndex = 2;
            this.u_col3Top.TabStop = false;
            // 
            // u_col4Top
            // 
            this.u_col4Top.Location = new System.Drawing.Point(84, 0);
            this.u_col4Top.Name = "u_col4Top";
            this.u_col4Top.Size = new System.Drawing.Size(19, 15);
            this.u_col4Top.TabIndex = 3;
            this.u_col4Top.TabStop = false;
            // 
            // u_col2Top
            // 
            this.u_col2Top.Location = new System.Drawing.Point(28, 0);
            this.u_col2Top.Name = "u_col2Top";
            this.u_col2Top.Size = new System.Drawing.Size(19, 15);
            this.u_col2Top.TabIndex = 1;
            this.u_col2Top.TabStop = false;
            // 
            // u_col2Bottom
            // 
            this.u_col2Bottom.Location = new System.Drawing.Point(28, 26);
            this.u_col2Bottom.Name = "u_col2Bottom";
            this.u_col2Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col2Bottom.TabIndex = 5;
            this.u_col2Bottom.TabStop = false;
            // 
            // u_col4Bottom
            // 
            this.u_col4Bottom.Location = new System.Drawing.Point(84, 26);
            this.u_col4Bottom.Name = "u_col4Bottom";
            this.u_col4Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col4Bottom.TabIndex = 7;
            this.u_col4Bottom.TabStop = false;
            // 
            // u_col3Bottom
            // 
            this.u_col3Bottom.Location = new System.Drawing.Point(56, 26);
            this.u_col3Bottom.Name = "u_col3Bottom";
            this.u_col3Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col3Bottom.TabIndex = 6;
            this.u_col3Bottom.TabStop = false;
            // 
            // u_col1Bottom
            // 
            this.u_col1Bottom.Location = new System.Drawing.Point(0, 26);
            this.u_col1Bottom.Name = "u_col1Bottom";
            this.u_col1Bottom.Size = new System.Drawing.Size(19, 15);
            this.u_col1Bottom.TabIndex = 4;
            this.u_col1Bottom.TabStop = false;
            // 
            // SmallAppIcons
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.u_col2Bottom);
            this.Controls.Add(this.u_col4Bottom);
            this.Controls.Add(this.u_col3Bottom);
            this.Controls.Add(this.u_col1Bottom);
            this.Controls.Add(this.u_col2Top);
            this.Controls.Add(this.u_col4Top);
            this.Controls.Add(this.u_col3Top);
            this.Controls.Add(this.u_col1Top);
            this.Name = "SmallAppIcons";
            this.Size = new System.Drawing.Size(110, 62);
            this.ResumeLayout(false);

        }
		#endregion
	}
}

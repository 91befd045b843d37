/*
 * Draws a horizontal separator: a thin etched line stretched across the control, with a text label
 * docked at the left edge whose text is read and set through LabelText. The control sets its own
 * TabStop to false, so tabbing skips it.
 */
namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for SeparatorBar.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class SeparatorBar : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Two pixels high with a Fixed3D border, so it shows as an etched line. It is anchored
        /// left and right at y 8, so it stays near the middle of the 16-pixel control and stretches
        /// with its width.
        /// </summary>
        private System.Windows.Forms.Label u_Bar;
        private System.Windows.Forms.Label u_TextLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SeparatorBar()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Set after InitializeComponent has built the child labels, so that tabbing skips the
            // whole control.
            this.TabStop = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Sets the text within the label portion of the SeparatorBar control.
        /// </summary>
        [Localizable(true),
        Description("Text to display in the label portion of the bar"),
        Category("Appearance")]
        public string LabelText
        {
            get
            {
                return this.u_TextLabel.Text;
            }
            set
            {
                this.u_TextLabel.Text= value;
            }
        }

        private void InitializeComponent()
        {
            this.u_Bar = new System.Windows.Forms.Label();
            this.u_TextLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_Bar
            // 
            this.u_Bar.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.u_Bar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.u_Bar.Location = new System.Drawing.Point(0, 8);
            this.u_Bar.Name = "u_Bar";
            this.u_Bar.Size = new System.Drawing.Size(300, 2);
            this.u_Bar.TabIndex = 0;

            // 
            // u_TextLabel
            // 
            this.u_TextLabel.AutoSize = true;
            this.u_TextLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.u_TextLabel.Location = new System.Drawing.Point(0, 0);
            this.u_TextLabel.Name = "u_TextLabel";
            this.u_TextLabel.Size = new System.Drawing.Size(28, 13);
            this.u_TextLabel.TabIndex = 0;
            this.u_TextLabel.Text = "Text";
            this.u_TextLabel.TextAlign = ContentAlignment.MiddleLeft;

            // 
            // SeparatorBar
            // 
            this.Controls.Add(this.u_TextLabel);
            this.Controls.Add(this.u_Bar);
            this.Name = "SeparatorBar";
            this.Size = new System.Drawing.Size(300, 16);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

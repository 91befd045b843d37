/*
 * A modal "please wait" dialog shown while the IIS hosting change runs on a worker thread.
 * ManageIISHostingForm closes it when the work is done. It only sets the inherited label's text
 * and the form's properties from resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks
{
    [UITestsIgnoreClass(IgnoreCategory.CloseButton)]
    public class IISHostInProgress : InProgress
    {
        #region Fields
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors
        public IISHostInProgress() : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        #region Protected
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Private
        /// <summary>
        /// The label is inherited from InProgress, so only its name and text are set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IISHostInProgress));
            this.SuspendLayout();
            // 
            // u_label
            // 
            this.u_label.Name = "u_label";
            this.u_label.Text = resources.GetString("u_label.Text");
            // 
            // IISHostInProgress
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
            this.Name = "IISHostInProgress";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Resources;


namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// Summary description for EditDomainForm.
    /// </summary>
    public class EditDomainForm : AddDomainForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public EditDomainForm() : base ()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor runs first with the domain list and the domain being edited.
        /// InitializeComponent then overrides the inherited layout, including an 11-pixel padding
        /// on every side of the form and above the bottom panel.
        /// </summary>
        public EditDomainForm(StringCollection  allDomains,
                                               String            domain)
        : base (allDomains, domain)
        {
            // This call is required by the Windows.Forms Designer.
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

        #region Code quality exemption - 43% code complexity is due to auto-generated code
        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditDomainForm));

            SuspendLayout();

            // override for consitency in spacing
            u_bottomPanel.DockPadding.Top = 11;
            u_bottomPanel.Name = "u_bottomPanel";

            AccessibleDescription = ( (string)(resources.GetObject("$this.AccessibleDescription")));
            AccessibleName = ((string) (resources.GetObject("$this.AccessibleName")));

            AutoScaleBaseSize = ((Size) (resources.GetObject("$this.AutoScaleBaseSize")));
            AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = ((Size) (resources.GetObject("$this.AutoScrollMargin")));
            AutoScrollMinSize = ((Size) (resources.GetObject("$this.AutoScrollMinSize")));
            BackgroundImage = ((Image) (resources.GetObject("$this.BackgroundImage")));
            ClientSize = ((Size) (resources.GetObject("$this.ClientSize")));
            DockPadding.Bottom = 11;
            DockPadding.Left = 11;
            DockPadding.Right = 11;
            DockPadding.Top = 11;
            Enabled = ((bool) (resources.GetObject("$this.Enabled")));
            Font = ((Font) (resources.GetObject("$this.Font")));
            FormDescription = ((string) (resources.GetObject("$this.FormDescription")));
            FormTitle = ((string) (resources.GetObject("$this.FormTitle")));
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("$this.ImeMode")));
            Location = ((Point) (resources.GetObject("$this.Location")));
            MaximumSize = ((Size) (resources.GetObject("$this.MaximumSize")));
            MinimumSize = ((Size) (resources.GetObject("$this.MinimumSize")));
            Name = "EditDomainForm";
            RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("$this.RightToLeft")));
            StartPosition = ((System.Windows.Forms.FormStartPosition) (resources.GetObject("$this.StartPosition")));
            Text = (string) resources.GetObject("$this.Text");

            ResumeLayout(false);
        }
        #endregion
    #endregion
    }
}

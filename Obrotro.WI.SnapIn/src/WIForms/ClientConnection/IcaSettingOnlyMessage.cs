using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    /// <summary>
    /// Displays text indicating that the following settings
    /// MUST be set as Obrotro ICA Client settings
    /// </summary>
    public class IcaSettingOnlyMessage : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the information icon and the singular or plural message text.
        /// </summary>
        private IconMessage iconMessage1;

        public IcaSettingOnlyMessage()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Updated the control to use a singular or plural message accordingly
        /// </summary>
        [Localizable(false)]
        [Category("Appearance")]
        [Description("Updates the control to use a singular or plural message accordingly")]
        [DefaultValue("false")]
        public bool UseSingular
        {
            // Defaults to false, yet the plural message shows only once the setter has run; the
            // page sets it to false in its designer code.
            get { return useSingular; }
            set
            {
                useSingular = value;
                // The message is set here rather than by the designer, so the text always matches
                // the flag; the field keeps only the flag and never the text.
                iconMessage1.Message = useSingular ?
                    Strings.WIForms_IcaSettingOnlyMessage_Singular : Strings.WIForms_IcaSettingOnlyMessage_Plural;
            }
        }
        private bool useSingular;
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container stays null unless the designer adds a component that needs
            // it, so the null check is required.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IcaSettingOnlyMessage));
            this.iconMessage1 = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.SuspendLayout();
            // 
            // iconMessage1
            // 
            resources.ApplyResources(this.iconMessage1, "iconMessage1");
            this.iconMessage1.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.iconMessage1.Name = "iconMessage1";
            // 
            // IcaSettingOnlyMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.iconMessage1);
            this.Name = "IcaSettingOnlyMessage";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

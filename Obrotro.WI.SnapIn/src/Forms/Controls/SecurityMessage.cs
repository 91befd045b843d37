namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Resources;

    /// <summary>
    /// A user control to display the Security warning message.
    /// </summary>
    public class SecurityMessage : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Label whose UText feeds Message; its AccessibleName is rebuilt on every Message set so a
        /// screen reader hears the prefixed text.
        /// </summary>
        protected TLabel u_InfoLabel;
        protected System.Windows.Forms.PictureBox u_Icon;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityMessage"/> class.
        /// </summary>
        public SecurityMessage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the security message.
        /// </summary>
        /// <value>The message.</value>
        [DefaultValue("Message"),
        Localizable(true),
        Category("Appearance"),
        Description("Message text"),
        Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        public string Message
        {
            get
            {
                return u_InfoLabel.UText;
            }
            set
            {
                u_InfoLabel.UText = value;
                // Done after the text is stored, because the accessible name is formatted from the
                // Message getter and would otherwise lag one value behind.
                this.MaintainAccessibility();
            }
        }

        /// <summary>
        /// Raises the EnabledChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Base runs first so EnabledChanged subscribers fire before the visibility change
            // below.
            base.OnEnabledChanged(e);
            // Disabling the control hides it and enabling shows it, so Visible can't be set
            // independently while Enabled is false.
            this.Visible = this.Enabled;
        }

        /// <summary>
        /// Builds the screen reader name from the localized prefix format, with the current message
        /// as argument {0}.
        /// </summary>
        private void MaintainAccessibility()
        {
            this.u_InfoLabel.AccessibleName = String.Format(Resources.Strings.SecurityMessage_ScreenReader_Prefix, this.Message);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityMessage));
            this.u_InfoLabel = new TLabel();
            this.u_Icon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.u_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // u_InfoLabel
            // 
            this.u_InfoLabel.AccessibleName = null;
            resources.ApplyResources(this.u_InfoLabel, "u_InfoLabel");
            this.u_InfoLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_InfoLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_InfoLabel.Multiline = true;
            this.u_InfoLabel.Name = "u_InfoLabel";
            this.u_InfoLabel.TruncatedToolTipText = null;
            this.u_InfoLabel.UntruncatedToolTipText = null;
            // 
            // u_Icon
            // 
            resources.ApplyResources(this.u_Icon, "u_Icon");
            this.u_Icon.Name = "u_Icon";
            this.u_Icon.TabStop = false;
            // 
            // SecurityMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_InfoLabel);
            this.Controls.Add(this.u_Icon);
            this.Name = "SecurityMessage";
            ((System.ComponentModel.ISupportInitialize)(this.u_Icon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }//~SecurityMessage

}//~namespace

/*
 * Shows two check boxes inside a titled group box and exposes their captions and checked states as
 * designer properties. The CheckedChanged events of both boxes go to one handler, which re-raises
 * OnBooleanStateChanged with this control as sender. A listener therefore reads EnableBoolean and
 * EnableCustomizeBoolean to learn which state changed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// User control that has a groupbox, containing two boolean controls.
    /// </summary>
    [
    UITestsIgnoreMember("u_customizeBooleanCB", IgnoreCategory.HotKey),
    UITestsIgnoreMember("u_booleanCB", IgnoreCategory.HotKey)
    ]
    public class BooleanSettingsControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox u_groupBox;
        private System.Windows.Forms.CheckBox u_customizeBooleanCB;
        private System.Windows.Forms.CheckBox u_booleanCB;

        /// <summary>
        /// Initialise the generated code for the UserControl
        /// </summary>
        public BooleanSettingsControl()
        {
            InitializeComponent();
        }

        [Description("Handles event when the checked state is changed for either the boolean or customize boolean checkboxes")]
        [Category("Property Changed")]
        public event EventHandler OnBooleanStateChanged;

        [Description("The title of the groupbox for the boolean variable to customize")]
        [Category("Appearance")]
        [Localizable(true)]
        public string BooleanTitle
        {
            get
            {
                return u_groupBox.Text;
            }
            set
            {
                // Trims the value, so setting " Options " makes the getter return "Options"; the
                // same holds for the two caption setters below.
                u_groupBox.Text = value.Trim();
            }
        }

        [Description("The description for the boolean variable")]
        [Category("Appearance")]
        [Localizable(true)]
        public string BooleanText
        {
            get
            {
                return u_booleanCB.Text;
            }
            set
            {
                u_booleanCB.Text = value.Trim();
            }
        }

        [Description("The description for the customize boolean variable")]
        [Category("Appearance")]
        [Localizable(true)]       
        public string CustomizeBooleanText
        {
            get
            {
                return u_customizeBooleanCB.Text;
            }
            set
            {
                u_customizeBooleanCB.Text = value.Trim();
            }
        }

        [Description("Enable/disable the boolean varaiable")]
        [Category("Appearance")]
        public bool EnableBoolean
        {
            get
            {
                return u_booleanCB.Checked;
            }
            set
            {
                // Setting the current value raises no CheckedChanged, so no OnBooleanStateChanged
                // either.
                u_booleanCB.Checked = value;
            }
        }

        [Description("Enable/disbale the customize boolean varaiable")]
        [Category("Appearance")]
        public bool EnableCustomizeBoolean
        {
            get
            {
                return u_customizeBooleanCB.Checked;
            }
            set
            {
                u_customizeBooleanCB.Checked = value;
            }
        }


        /// <summary>
        /// Keeps the original EventArgs but passes this user control as sender rather than the
        /// check box that changed.
        /// </summary>
        private void u_checkboxStateChanged(object sender, EventArgs e)
        {
            if (OnBooleanStateChanged != null)
            {
                OnBooleanStateChanged(this, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BooleanSettingsControl));
            this.u_groupBox = new System.Windows.Forms.GroupBox();
            this.u_customizeBooleanCB = new System.Windows.Forms.CheckBox();
            this.u_booleanCB = new System.Windows.Forms.CheckBox();
            this.u_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_groupBox
            // 
            resources.ApplyResources(this.u_groupBox, "u_groupBox");
            this.u_groupBox.Controls.Add(this.u_customizeBooleanCB);
            this.u_groupBox.Controls.Add(this.u_booleanCB);
            this.u_groupBox.Name = "u_groupBox";
            this.u_groupBox.TabStop = false;
            // 
            // u_customizeBooleanCB
            // 
            resources.ApplyResources(this.u_customizeBooleanCB, "u_customizeBooleanCB");
            this.u_customizeBooleanCB.Name = "u_customizeBooleanCB";
            this.u_customizeBooleanCB.UseVisualStyleBackColor = true;
            this.u_customizeBooleanCB.CheckedChanged += new System.EventHandler(this.u_checkboxStateChanged);
            // 
            // u_booleanCB
            // 
            resources.ApplyResources(this.u_booleanCB, "u_booleanCB");
            this.u_booleanCB.Name = "u_booleanCB";
            this.u_booleanCB.UseVisualStyleBackColor = true;
            this.u_booleanCB.CheckedChanged += new System.EventHandler(this.u_checkboxStateChanged);
            // 
            // BooleanSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_groupBox);
            this.Name = "BooleanSettingsControl";
            this.u_groupBox.ResumeLayout(false);
            this.u_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

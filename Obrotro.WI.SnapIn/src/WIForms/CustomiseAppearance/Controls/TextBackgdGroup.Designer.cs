namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    partial class TextBackgdGroup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextBackgdGroup));
            this.u_backgdImageVal = new System.Windows.Forms.TextBox();
            this.u_backgdColorRadio = new System.Windows.Forms.RadioButton();
            this.u_backgdImageRadio = new System.Windows.Forms.RadioButton();
            this.u_groupbox = new System.Windows.Forms.GroupBox();
            this.u_backgdLabel = new System.Windows.Forms.Label();
            this.u_textColor = new Obrotro.WI.SnapIn.Forms.Controls.ColorButton();
            this.u_textLabel = new System.Windows.Forms.Label();
            this.u_backgdColor = new Obrotro.WI.SnapIn.Forms.Controls.ColorButton();
            this.u_groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_backgdImageVal
            // 
            resources.ApplyResources(this.u_backgdImageVal, "u_backgdImageVal");
            this.u_backgdImageVal.Name = "u_backgdImageVal";
            this.u_backgdImageVal.TextChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_backgdColorRadio
            // 
            resources.ApplyResources(this.u_backgdColorRadio, "u_backgdColorRadio");
            this.u_backgdColorRadio.Name = "u_backgdColorRadio";
            this.u_backgdColorRadio.UseVisualStyleBackColor = true;
            this.u_backgdColorRadio.CheckedChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_backgdImageRadio
            // 
            resources.ApplyResources(this.u_backgdImageRadio, "u_backgdImageRadio");
            this.u_backgdImageRadio.Checked = true;
            this.u_backgdImageRadio.Name = "u_backgdImageRadio";
            this.u_backgdImageRadio.TabStop = true;
            this.u_backgdImageRadio.UseVisualStyleBackColor = true;
            this.u_backgdImageRadio.CheckedChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_groupbox
            // 
            this.u_groupbox.Controls.Add(this.u_backgdLabel);
            this.u_groupbox.Controls.Add(this.u_textColor);
            this.u_groupbox.Controls.Add(this.u_textLabel);
            this.u_groupbox.Controls.Add(this.u_backgdImageVal);
            this.u_groupbox.Controls.Add(this.u_backgdColor);
            this.u_groupbox.Controls.Add(this.u_backgdImageRadio);
            this.u_groupbox.Controls.Add(this.u_backgdColorRadio);
            resources.ApplyResources(this.u_groupbox, "u_groupbox");
            this.u_groupbox.Name = "u_groupbox";
            this.u_groupbox.TabStop = false;
            // 
            // u_backgdLabel
            // 
            resources.ApplyResources(this.u_backgdLabel, "u_backgdLabel");
            this.u_backgdLabel.Name = "u_backgdLabel";
            // 
            // u_textColor
            // 
            this.u_textColor.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_textColor.CtxAccessibleName = "";
            this.u_textColor.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_textColor, "u_textColor");
            this.u_textColor.Name = "u_textColor";
            this.u_textColor.ColorChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_textLabel
            // 
            resources.ApplyResources(this.u_textLabel, "u_textLabel");
            this.u_textLabel.Name = "u_textLabel";
            // 
            // u_backgdColor
            // 
            this.u_backgdColor.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_backgdColor.CtxAccessibleName = resources.GetString("u_backgdColor.CtxAccessibleName");
            this.u_backgdColor.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_backgdColor, "u_backgdColor");
            this.u_backgdColor.Name = "u_backgdColor";
            this.u_backgdColor.ColorChanged += new System.EventHandler(this.DataChanged);
            // 
            // TextBackgdGroup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_groupbox);
            this.Name = "TextBackgdGroup";
            this.u_groupbox.ResumeLayout(false);
            this.u_groupbox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Obrotro.WI.SnapIn.Forms.Controls.ColorButton u_backgdColor;
        private System.Windows.Forms.TextBox u_backgdImageVal;
        private System.Windows.Forms.RadioButton u_backgdColorRadio;
        private System.Windows.Forms.RadioButton u_backgdImageRadio;
        private System.Windows.Forms.GroupBox u_groupbox;
        private System.Windows.Forms.Label u_backgdLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.ColorButton u_textColor;
        private System.Windows.Forms.Label u_textLabel;
    }
}

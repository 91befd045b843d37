/*
 * Shows help text in a read-only window whose title, font family and font size come from localized
 * strings of the action environment.
 */
namespace com.obrotro.wi.install.gui
{
    public class HelpBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// A plain TextBox, made read-only and borderless in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TextBox richTextBox1;
        private System.ComponentModel.Container components;

        public HelpBox(com.obrotro.wi.install.ActionEnvironment actEnv, string helpText)
        {
            components = null;
            InitializeComponent();
            this.Text = actEnv.getLocalizedString("WindowTitle");
            this.richTextBox1.Text = helpText;
            // The size string is parsed as a double and narrowed to float; a non-numeric string
            // makes the parse throw, and so does the constructor.
            this.richTextBox1.Font = new System.Drawing.Font(new System.Drawing.FontFamily(actEnv.getLocalizedString("NTHelpOptionFont")),
                    (float)java.lang.Double.parseDouble(actEnv.getLocalizedString("NTHelpOptionFontSize")));
            // Puts the caret at the start with nothing selected, so the text doesn't appear
            // highlighted.
            this.richTextBox1.SelectionStart = 0;
            this.richTextBox1.SelectionLength = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Position, size and other layout values are applied from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpBox));
            this.richTextBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.CausesValidation = false;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.richTextBox1);
            this.Name = "HelpBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * A UserControl that pairs a text box holding a file path with a Browse button that opens an
 * OpenFileDialog. Browse seeds the dialog with the typed path and, on OK, writes the chosen path
 * back into the text box. Every change to the text box, whether typed, browsed or set through
 * Text, raises DataChanged. The remaining properties pass straight through to the dialog's title
 * and filter, the button caption and the text box's accessible name.
 */
using System;
using System.ComponentModel;
using UITests.Support;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class FilePicker : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button u_Browse;
        private System.Windows.Forms.TextBox u_Filename;
        private System.Windows.Forms.OpenFileDialog u_OpenFileDialog;

        public FilePicker()
        {
            InitializeComponent();
        }

        [
            Category("Appearance"),
            Description("The title for the open file dialog"),
            Localizable(true)
        ]
        public string OpenFileTitle
        {
            get { return u_OpenFileDialog.Title; }
            set { u_OpenFileDialog.Title = value; }
        }

        [
            Category("Appearance"),
            Description(
                "The file filter to display in the Open file dialog after selecting Browse. For example C# (*.cs) | All Files (*.*)|*.*"
                ),
            Localizable(true),
            Editor(typeof (System.ComponentModel.Design.MultilineStringEditor),
                   typeof (System.Drawing.Design.UITypeEditor))
        ]
        public string OpenFileFilter
        {
            // OpenFileDialog rejects a filter whose description and pattern parts are not paired
            // by '|' with an ArgumentException, so a malformed value throws here.
            get { return u_OpenFileDialog.Filter; }
            set { u_OpenFileDialog.Filter = value; }
        }


        [
            Category("Appearance"),
            Description("Browse button text.  Use this to ensure the button has a unique shortcut key on the parent control/form"),
            Localizable(true)
        ]
        public string UText
        {
            get { return u_Browse.Text; }
            set { u_Browse.Text = value; }
        }

        public string CtxAccessibilityName
        {
            get { return u_Filename.AccessibleName; }
            set { u_Filename.AccessibleName = value; }
        }

        public override string Text
        {
            // Reads back with leading and trailing whitespace removed, while the setter stores the
            // value as given, so "  a.txt " is read back as "a.txt".
            get { return u_Filename.Text.Trim(); }
            set { u_Filename.Text = value; }
        }

        [Category("Action"),
         Description("Fires an event when a UI control value has changed by the user"),
         Localizable(true)]
        public event EventHandler DataChanged;

        private void u_Browse_Click(object sender, EventArgs e)
        {
            // Seeding the dialog with the current text lets it open on the file already typed.
            u_OpenFileDialog.FileName = u_Filename.Text;
            DialogResult r = u_OpenFileDialog.ShowDialog();
            if (r == DialogResult.OK)
            {
                // Writing the path raises TextChanged, which is how a browsed file reaches
                // DataChanged; Cancel leaves the text and the event untouched.
                u_Filename.Text = u_OpenFileDialog.FileName;
            }
        }

        private void u_Filename_TextChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                // Raised with the text box as sender, for programmatic changes through Text as
                // well as typing.
                DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (FilePicker));
            this.u_Browse = new System.Windows.Forms.Button();
            this.u_Filename = new System.Windows.Forms.TextBox();
            this.u_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // u_Browse
            // 
            resources.ApplyResources(this.u_Browse, "u_Browse");
            this.u_Browse.Name = "u_Browse";
            this.u_Browse.UseVisualStyleBackColor = true;
            this.u_Browse.Click += new System.EventHandler(this.u_Browse_Click);
            // 
            // u_Filename
            // 
            resources.ApplyResources(this.u_Filename, "u_Filename");
            this.u_Filename.Name = "u_Filename";
            this.u_Filename.TextChanged += new System.EventHandler(this.u_Filename_TextChanged);
            // 
            // u_OpenFileDialog
            // 
            resources.ApplyResources(this.u_OpenFileDialog, "u_OpenFileDialog");
            // 
            // FilePicker
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_Browse);
            this.Controls.Add(this.u_Filename);
            this.Name = "FilePicker";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

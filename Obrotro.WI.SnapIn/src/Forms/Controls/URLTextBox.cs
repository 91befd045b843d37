/*
 * A user control that edits a URL as a typed prefix followed by a fixed path label, with an
 * example-format label spanning both columns beneath. FullURL joins the trimmed prefix and path
 * when read; when written, it recovers the prefix by finding the path text inside the given
 * string. Each edit to the prefix box raises UpdatePrefix and then DataChanged, so a listener sees
 * the narrow notification before the general one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UITests.Support;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder), UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class URLTextBox : UserControl
    {
        private System.Windows.Forms.TextBox u_Prefix;
        private System.Windows.Forms.Label u_Path;
        private TLabel u_Example;
        private System.Windows.Forms.TableLayoutPanel u_layoutPanel;
        private System.ComponentModel.Container components;

        public URLTextBox()
        {
            InitializeComponent();
        }

        public string FullURL
        {
            get
            {
                return Prefix + u_Path.Text.Trim();
            }
            set
            {
                if (u_Path.Text.Length > 0)
                {
                    int index = value.LastIndexOf(u_Path.Text);
                    if (index > -1)
                    {
                        Prefix = value.Substring(0, index);
                    }
                }
                else
                {
                    // With no path text, the whole value becomes the prefix.
                    Prefix = value;
                }
            }
        }

        [
        Category("Appearance"),
        Localizable(true),
        Description("Text of a sample format of the URL")
        ]
        public string URLFormat
        {
            get
            {
                return u_Example.UText;
            }
            set
            {
                u_Example.UText = value;
            }
        }

        [
        Category("Appearance"),
        Localizable(true),
        Description("Text of path part of the URL")
        ]
        public string Path
        {
            get
            {
                return u_Path.Text.Trim();
            }
            set
            {
                u_Path.Text = value;
            }
        }

        /// <summary>
        /// Reads are trimmed but writes are stored as given, so reading back can differ from what
        /// was set.
        /// </summary>
        public string Prefix
        {
            get
            {
                return u_Prefix.Text.Trim();
            }
            set
            {
                u_Prefix.Text = value;
            }
        }

        /// <summary>
        /// Only the prefix box gets this accessible name; the path and example labels are not
        /// touched.
        /// </summary>
        public string CtxAccessibilityName
        {
            get
            {
                return u_Prefix.AccessibleName;
            }
            set
            {
                u_Prefix.AccessibleName = value ;
            }
        }

        public void UpdateExampleEnabledState(bool enabled)
        {
            UIControlsHelper.UpdateEnabledState(u_Example, enabled);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URLTextBox));
            this.u_Prefix = new System.Windows.Forms.TextBox();
            this.u_Path = new System.Windows.Forms.Label();
            this.u_Example = new TLabel();
            this.u_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.u_layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_Prefix
            // 
            resources.ApplyResources(this.u_Prefix, "u_Prefix");
            this.u_Prefix.Name = "u_Prefix";
            this.u_Prefix.TextChanged += new System.EventHandler(this.u_Prefix_TextChanged);
            // 
            // u_Path
            // 
            resources.ApplyResources(this.u_Path, "u_Path");
            this.u_Path.Name = "u_Path";
            // 
            // u_Example
            // 
            this.u_Example.AccessibleName = null;
            resources.ApplyResources(this.u_Example, "u_Example");
            this.u_Example.BackColor = System.Drawing.SystemColors.Control;
            this.u_layoutPanel.SetColumnSpan(this.u_Example, 2);
            this.u_Example.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Example.Name = "u_Example";
            this.u_Example.TabStop = false;
            this.u_Example.TruncatedToolTipText = null;
            this.u_Example.UntruncatedToolTipText = null;
            // 
            // u_layoutPanel
            // 
            resources.ApplyResources(this.u_layoutPanel, "u_layoutPanel");
            this.u_layoutPanel.Controls.Add(this.u_Prefix, 0, 0);
            this.u_layoutPanel.Controls.Add(this.u_Example, 0, 1);
            this.u_layoutPanel.Controls.Add(this.u_Path, 1, 0);
            this.u_layoutPanel.Name = "u_layoutPanel";
            // 
            // URLTextBox
            // 
            this.Controls.Add(this.u_layoutPanel);
            this.Name = "URLTextBox";
            resources.ApplyResources(this, "$this");
            this.u_layoutPanel.ResumeLayout(false);
            this.u_layoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Events

        [
        Category("Action"),
        Description("Occurs when the UI control value is changed by the user"),
        Localizable(true)
        ]
        public event System.EventHandler DataChanged;

        public delegate void PrefixChanged();

        public event PrefixChanged UpdatePrefix;
        #endregion

        /// <summary>
        /// UpdatePrefix fires before DataChanged on every text change, including changes made
        /// through the Prefix or FullURL setters.
        /// </summary>
        private void u_Prefix_TextChanged(object sender, EventArgs e)
        {
            if (UpdatePrefix != null)
            {
                UpdatePrefix();
            }
            PageDataChanged(sender, e);
        }

        private void PageDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null) {
                DataChanged(sender, e);
            }
        }
    }
}

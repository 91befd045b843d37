/*
 * Holds three buttons (add, edit, remove) whose layout, captions and look are read from the
 * class's resource file, and forwards each button's click to a public event so a host can react
 * without wiring the buttons itself. Two sets of alternative captions are kept as localizable
 * properties; writing UseShortcutKeySet copies one set onto the button texts at that moment. The
 * alternative texts therefore have to be assigned before UseShortcutKeySet is written, because
 * later changes to them are not pushed to the buttons until the setter runs again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
    public class AERButtonPanel : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Button u_EditButton;
        private System.Windows.Forms.Button u_AddButton;
        private System.Windows.Forms.Button u_RemoveButton;

        /// <summary>
        /// First caption set, applied when UseShortcutKeySet is written with zero or a negative
        /// value; it stays null until assigned.
        /// </summary>
        private string m_AddButtonAlternativeText0;
        private string m_EditButtonAlternativeText0;
        private string m_RemoveButtonAlternativeText0;

        /// <summary>
        /// Second caption set, applied when UseShortcutKeySet is written with a positive value.
        /// </summary>
        private string m_AddButtonAlternativeText1;
        private string m_EditButtonAlternativeText1;
        private string m_RemoveButtonAlternativeText1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public AERButtonPanel()
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
        }

        // raise *value* of zero or less for "Add, Edit, Remove", positive for alternative
        internal int UseShortcutKeySet
        {
            // Write-only: it copies the chosen set once and keeps no record of which set is
            // active. For example, writing 0 or -3 applies the ...Text0 captions, and writing 1 or
            // 7 applies the ...Text1 captions. Whatever the chosen fields hold at that moment is
            // written, including captions that were never assigned.
            set
            {
                if (value <= 0)
                {
                    u_AddButton.Text = m_AddButtonAlternativeText0;
                    u_EditButton.Text = m_EditButtonAlternativeText0;
                    u_RemoveButton.Text = m_RemoveButtonAlternativeText0;
                }
                else
                {
                    u_AddButton.Text = m_AddButtonAlternativeText1;
                    u_EditButton.Text = m_EditButtonAlternativeText1;
                    u_RemoveButton.Text = m_RemoveButtonAlternativeText1;
                }
            }
        }



        /// <summary>
        /// Localizable lets the designer keep one value per culture in the resource file; assigning
        /// it does not change the button until UseShortcutKeySet is written again.
        /// </summary>
        [Localizable(true),
        Category("Appearance"),
        Description("first alternative shortcut text for Add button text")]
        public string AddButtonAlternativeText0
        {
            get
            {
                return m_AddButtonAlternativeText0;
            }

            set
            {
                m_AddButtonAlternativeText0 = value;
            }
        }


        [Localizable(true),
        Category("Appearance"),
        Description("first alternative shortcut text for Edit button text")]
        public string EditButtonAlternativeText0
        {
            get
            {
                return m_EditButtonAlternativeText0;
            }

            set
            {
                m_EditButtonAlternativeText0 = value;
            }
        }



        [Localizable(true),
        Category("Appearance"),
        Description("first alternative shortcut text for Remove button text")]
        public string RemoveButtonAlternativeText0
        {
            get
            {
                return m_RemoveButtonAlternativeText0;
            }

            set
            {
                m_RemoveButtonAlternativeText0 = value;
            }
        }


        [Localizable(true),
        Category("Appearance"),
        Description("Second alternative shortcut text for Add button text")]
        public string AddButtonAlternativeText1
        {
            get
            {
                return m_AddButtonAlternativeText1;
            }

            set
            {
                m_AddButtonAlternativeText1 = value;
            }
        }


        [Localizable(true),
        Category("Appearance"),
        Description("Second alternative shortcut text for Edit button text")]
        public string EditButtonAlternativeText1
        {
            get
            {
                return m_EditButtonAlternativeText1;
            }

            set
            {
                m_EditButtonAlternativeText1 = value;
            }
        }



        [Localizable(true),
        Category("Appearance"),
        Description("Second alternative shortcut text for Remove button text")]
        public string RemoveButtonAlternativeText1
        {
            get
            {
                return m_RemoveButtonAlternativeText1;
            }

            set
            {
                m_RemoveButtonAlternativeText1 = value;
            }
        }

        /// <summary>
        /// Returns the live Button, so callers can change its state or attach their own Click
        /// handlers in addition to the forwarded AddClick event.
        /// </summary>
        public System.Windows.Forms.Button AddButton
        {
            get
            {
                return this.u_AddButton;
            }
        }

        public System.Windows.Forms.Button EditButton
        {
            get
            {
                return this.u_EditButton;
            }
        }

        public System.Windows.Forms.Button RemoveButton
        {
            get
            {
                return this.u_RemoveButton;
            }
        }

        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the three buttons are children in
            // Controls and are released by the base Control disposal.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AERButtonPanel));
            this.u_EditButton = new System.Windows.Forms.Button();
            this.u_AddButton = new System.Windows.Forms.Button();
            this.u_RemoveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_EditButton
            // 
            this.u_EditButton.AccessibleDescription = resources.GetString("u_EditButton.AccessibleDescription");
            this.u_EditButton.AccessibleName = resources.GetString("u_EditButton.AccessibleName");
            this.u_EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_EditButton.Anchor")));
            this.u_EditButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_EditButton.BackgroundImage")));
            this.u_EditButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_EditButton.Dock")));
            this.u_EditButton.Enabled = ((bool)(resources.GetObject("u_EditButton.Enabled")));
            this.u_EditButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_EditButton.FlatStyle")));
            this.u_EditButton.Font = ((System.Drawing.Font)(resources.GetObject("u_EditButton.Font")));
            this.u_EditButton.Image = ((System.Drawing.Image)(resources.GetObject("u_EditButton.Image")));
            this.u_EditButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_EditButton.ImageAlign")));
            this.u_EditButton.ImageIndex = ((int)(resources.GetObject("u_EditButton.ImageIndex")));
            this.u_EditButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_EditButton.ImeMode")));
            this.u_EditButton.Location = ((System.Drawing.Point)(resources.GetObject("u_EditButton.Location")));
            this.u_EditButton.Name = "u_EditButton";
            this.u_EditButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_EditButton.RightToLeft")));
            this.u_EditButton.Size = ((System.Drawing.Size)(resources.GetObject("u_EditButton.Size")));
            this.u_EditButton.TabIndex = ((int)(resources.GetObject("u_EditButton.TabIndex")));
            this.u_EditButton.Text = resources.GetString("u_EditButton.Text");
            this.u_EditButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_EditButton.TextAlign")));
            this.u_EditButton.Visible = ((bool)(resources.GetObject("u_EditButton.Visible")));
            this.u_EditButton.Click += new System.EventHandler(this.u_EditButton_Click);
            // 
            // u_AddButton
            // 
            this.u_AddButton.AccessibleDescription = resources.GetString("u_AddButton.AccessibleDescription");
            this.u_AddButton.AccessibleName = resources.GetString("u_AddButton.AccessibleName");
            this.u_AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_AddButton.Anchor")));
            this.u_AddButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_AddButton.BackgroundImage")));
            this.u_AddButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_AddButton.Dock")));
            this.u_AddButton.Enabled = ((bool)(resources.GetObject("u_AddButton.Enabled")));
            this.u_AddButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_AddButton.FlatStyle")));
            this.u_AddButton.Font = ((System.Drawing.Font)(resources.GetObject("u_AddButton.Font")));
            this.u_AddButton.Image = ((System.Drawing.Image)(resources.GetObject("u_AddButton.Image")));
            this.u_AddButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_AddButton.ImageAlign")));
            this.u_AddButton.ImageIndex = ((int)(resources.GetObject("u_AddButton.ImageIndex")));
            this.u_AddButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_AddButton.ImeMode")));
            this.u_AddButton.Location = ((System.Drawing.Point)(resources.GetObject("u_AddButton.Location")));
            this.u_AddButton.Name = "u_AddButton";
            this.u_AddButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_AddButton.RightToLeft")));
            this.u_AddButton.Size = ((System.Drawing.Size)(resources.GetObject("u_AddButton.Size")));
            this.u_AddButton.TabIndex = ((int)(resources.GetObject("u_AddButton.TabIndex")));
            this.u_AddButton.Text = resources.GetString("u_AddButton.Text");
            this.u_AddButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_AddButton.TextAlign")));
            this.u_AddButton.Visible = ((bool)(resources.GetObject("u_AddButton.Visible")));
            this.u_AddButton.Click += new System.EventHandler(this.u_AddButton_Click);
            // 
            // u_RemoveButton
            // 
            this.u_RemoveButton.AccessibleDescription = resources.GetString("u_RemoveButton.AccessibleDescription");
            this.u_RemoveButton.AccessibleName = resources.GetString("u_RemoveButton.AccessibleName");
            this.u_RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_RemoveButton.Anchor")));
            this.u_RemoveButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_RemoveButton.BackgroundImage")));
            this.u_RemoveButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_RemoveButton.Dock")));
            this.u_RemoveButton.Enabled = ((bool)(resources.GetObject("u_RemoveButton.Enabled")));
            this.u_RemoveButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_RemoveButton.FlatStyle")));
            this.u_RemoveButton.Font = ((System.Drawing.Font)(resources.GetObject("u_RemoveButton.Font")));
            this.u_RemoveButton.Image = ((System.Drawing.Image)(resources.GetObject("u_RemoveButton.Image")));
            this.u_RemoveButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_RemoveButton.ImageAlign")));
            this.u_RemoveButton.ImageIndex = ((int)(resources.GetObject("u_RemoveButton.ImageIndex")));
            this.u_RemoveButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_RemoveButton.ImeMode")));
            this.u_RemoveButton.Location = ((System.Drawing.Point)(resources.GetObject("u_RemoveButton.Location")));
            this.u_RemoveButton.Name = "u_RemoveButton";
            this.u_RemoveButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_RemoveButton.RightToLeft")));
            this.u_RemoveButton.Size = ((System.Drawing.Size)(resources.GetObject("u_RemoveButton.Size")));
            this.u_RemoveButton.TabIndex = ((int)(resources.GetObject("u_RemoveButton.TabIndex")));
            this.u_RemoveButton.Text = resources.GetString("u_RemoveButton.Text");
            this.u_RemoveButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_RemoveButton.TextAlign")));
            this.u_RemoveButton.Visible = ((bool)(resources.GetObject("u_RemoveButton.Visible")));
            this.u_RemoveButton.Click += new System.EventHandler(this.u_RemoveButton_Click);
            // 
            // AERButtonPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_EditButton);
            this.Controls.Add(this.u_AddButton);
            this.Controls.Add(this.u_RemoveButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "AERButtonPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Event handlers
        /// </summary>
        public event EventHandler AddClick;
        public event EventHandler EditClick;
        public event EventHandler RemoveClick;

        /// <summary>
        /// Forwards the original sender, which is the inner Button and not this panel, so handlers
        /// that cast sender get a Button; with no subscriber the click does nothing.
        /// </summary>
        private void u_AddButton_Click(object sender, System.EventArgs e)
        {
            if (this.AddClick != null)
                this.AddClick(sender, e);
        }

        private void u_EditButton_Click(object sender, System.EventArgs e)
        {
            if (this.EditClick != null)
                this.EditClick(sender, e);
        }

        private void u_RemoveButton_Click(object sender, System.EventArgs e)
        {
            if (this.RemoveClick != null)
                this.RemoveClick(sender, e);
        }

    }
}

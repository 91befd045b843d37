/*
 * A user control holding Move up and Move down buttons whose layout, text and state are all read
 * from resources in InitializeComponent. Button clicks are re-raised as MoveUpClick and
 * MoveDownClick, with the clicked button as sender. The panel takes a tab stop only while at least
 * one button is enabled. Two stored text sets can be copied onto the buttons through
 * UseShortcutKeySet. The texts must be assigned before that setter runs, because it copies their
 * current values and later changes are not pushed to the buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
	/// <summary>
	/// Panel holding the Move up and Move down buttons.
	/// </summary>
	public class UpDownButtonPanel : System.Windows.Forms.UserControl
	{
		#region Member Variables
		/// <summary>
		/// Text sets 0 and 1 for the two buttons. They stay null until assigned and reach the
		/// buttons only through UseShortcutKeySet.
		/// </summary>
		private string m_UpButtonAlternativeText0;
        private string m_DownButtonAlternativeText0;

        private string m_UpButtonAlternativeText1;
        private string m_DownButtonAlternativeText1;
        private System.Windows.Forms.Button u_MoveDownButton;
        private System.Windows.Forms.Button u_MoveUpButton;
        private System.ComponentModel.Container components;
		#endregion

		#region Construction
		public UpDownButtonPanel()
		{
			InitializeComponent();
		}
		#endregion

		#region Events
		public event EventHandler MoveUpClick;
		public event EventHandler MoveDownClick;
		#endregion

		#region Event Handlers
		/// <summary>
		/// Re-raises the click only when there is at least one subscriber. The sender is passed
		/// through, so handlers receive the button rather than the panel.
		/// </summary>
		private void u_MoveUpButton_Click(object sender, System.EventArgs e)
		{
			if( MoveUpClick != null )
				MoveUpClick( sender, e );
		}

		private void u_MoveDownButton_Click(object sender, System.EventArgs e)
		{
			if( MoveDownClick != null )
				MoveDownClick( sender, e );
		}
		#endregion		
		#region Properties	

		/// <summary>
		/// sets the button text from the first alternative set for 0,
		/// else from the second alternative set
		/// </summary>
		internal int UseShortcutKeySet
		{
			set
			{
				// 0 selects set 0; every other value, such as 1 or -1, selects set 1. A set left
				// unassigned writes null text to the buttons.
				if(value == 0)
				{
                    u_MoveUpButton.Text = m_UpButtonAlternativeText0;	
                    u_MoveDownButton.Text = m_DownButtonAlternativeText0;	
				}
				else
				{
                    u_MoveUpButton.Text = m_UpButtonAlternativeText1;	
                    u_MoveDownButton.Text = m_DownButtonAlternativeText1;	
				}
			}
		}

        /// <summary>
        /// Sets Move UP button text
        /// </summary>
        [Description("first alternative shortcut text for up button text"), Localizable(true)]
        [Category("Appearance")]
        public string UpButtonAlternativeText0
        {
            get { return m_UpButtonAlternativeText0; }
            set { m_UpButtonAlternativeText0 = value; }
        }

        /// <summary>
        /// Sets Move down button text
        /// </summary>
        [Description("first alternative shortcut text for Down button text"), Localizable(true)]
        [Category("Appearance")]
        public string DownButtonAlternativeText0
        {
            get { return m_DownButtonAlternativeText0; }
            set { m_DownButtonAlternativeText0 = value; }
        }

        /// <summary>
        /// Sets Move up button text
        /// </summary>
        [Description("Second alternative shortcut text for Move up button text"), Localizable(true)]
        [Category("Appearance")]
        public string UpButtonAlternativeText1
        {
            get { return m_UpButtonAlternativeText1; }
            set { m_UpButtonAlternativeText1 = value; }
        }

        /// <summary>
        /// Sets Move down button text
        /// </summary>
        [Description("Second alternative shortcut text for down button text"), Localizable(true)]
        [Category("Appearance")]
        public string DownButtonAlternativeText1
        {
            get { return m_DownButtonAlternativeText1; }
            set { m_DownButtonAlternativeText1 = value; }
        }

		/// <summary>
		/// Exposes the inner buttons so the list views can hand them to their base class.
		/// </summary>
		public Button	MoveUpButton
		{
			get { return this.u_MoveUpButton; }
		}

		public Button	MoveDownButton
		{
			get { return this.u_MoveDownButton; }
		}

		#endregion


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpDownButtonPanel));
			this.u_MoveDownButton = new System.Windows.Forms.Button();
			this.u_MoveUpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_MoveDownButton
			// 
			this.u_MoveDownButton.AccessibleDescription = resources.GetString("u_MoveDownButton.AccessibleDescription");
			this.u_MoveDownButton.AccessibleName = resources.GetString("u_MoveDownButton.AccessibleName");
			this.u_MoveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_MoveDownButton.Anchor")));
			this.u_MoveDownButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MoveDownButton.BackgroundImage")));
			this.u_MoveDownButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_MoveDownButton.Dock")));
			this.u_MoveDownButton.Enabled = ((bool)(resources.GetObject("u_MoveDownButton.Enabled")));
			this.u_MoveDownButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_MoveDownButton.FlatStyle")));
			this.u_MoveDownButton.Font = ((System.Drawing.Font)(resources.GetObject("u_MoveDownButton.Font")));
			this.u_MoveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("u_MoveDownButton.Image")));
			this.u_MoveDownButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveDownButton.ImageAlign")));
			this.u_MoveDownButton.ImageIndex = ((int)(resources.GetObject("u_MoveDownButton.ImageIndex")));
			this.u_MoveDownButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_MoveDownButton.ImeMode")));
			this.u_MoveDownButton.Location = ((System.Drawing.Point)(resources.GetObject("u_MoveDownButton.Location")));
			this.u_MoveDownButton.Name = "u_MoveDownButton";
			this.u_MoveDownButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_MoveDownButton.RightToLeft")));
			this.u_MoveDownButton.Size = ((System.Drawing.Size)(resources.GetObject("u_MoveDownButton.Size")));
			this.u_MoveDownButton.TabIndex = ((int)(resources.GetObject("u_MoveDownButton.TabIndex")));
			this.u_MoveDownButton.Text = resources.GetString("u_MoveDownButton.Text");
			this.u_MoveDownButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveDownButton.TextAlign")));
			this.u_MoveDownButton.Visible = ((bool)(resources.GetObject("u_MoveDownButton.Visible")));
			this.u_MoveDownButton.Click += new System.EventHandler(this.u_MoveDownButton_Click);
			this.u_MoveDownButton.EnabledChanged += new System.EventHandler(this.u_AnyButton_EnabledChanged);
			// 
			// u_MoveUpButton
			// 
			this.u_MoveUpButton.AccessibleDescription = resources.GetString("u_MoveUpButton.AccessibleDescription");
			this.u_MoveUpButton.AccessibleName = resources.GetString("u_MoveUpButton.AccessibleName");
			this.u_MoveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_MoveUpButton.Anchor")));
			this.u_MoveUpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MoveUpButton.BackgroundImage")));
			this.u_MoveUpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_MoveUpButton.Dock")));
			this.u_MoveUpButton.Enabled = ((bool)(resources.GetObject("u_MoveUpButton.Enabled")));
			this.u_MoveUpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_MoveUpButton.FlatStyle")));
			this.u_MoveUpButton.Font = ((System.Drawing.Font)(resources.GetObject("u_MoveUpButton.Font")));
			this.u_MoveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("u_MoveUpButton.Image")));
			this.u_MoveUpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveUpButton.ImageAlign")));
			this.u_MoveUpButton.ImageIndex = ((int)(resources.GetObject("u_MoveUpButton.ImageIndex")));
			this.u_MoveUpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_MoveUpButton.ImeMode")));
			this.u_MoveUpButton.Location = ((System.Drawing.Point)(resources.GetObject("u_MoveUpButton.Location")));
			this.u_MoveUpButton.Name = "u_MoveUpButton";
			this.u_MoveUpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_MoveUpButton.RightToLeft")));
			this.u_MoveUpButton.Size = ((System.Drawing.Size)(resources.GetObject("u_MoveUpButton.Size")));
			this.u_MoveUpButton.TabIndex = ((int)(resources.GetObject("u_MoveUpButton.TabIndex")));
			this.u_MoveUpButton.Text = resources.GetString("u_MoveUpButton.Text");
			this.u_MoveUpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveUpButton.TextAlign")));
			this.u_MoveUpButton.Visible = ((bool)(resources.GetObject("u_MoveUpButton.Visible")));
			this.u_MoveUpButton.Click += new System.EventHandler(this.u_MoveUpButton_Click);
			this.u_MoveUpButton.EnabledChanged += new System.EventHandler(this.u_AnyButton_EnabledChanged);
			// 
			// UpDownButtonPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_MoveDownButton);
			this.Controls.Add(this.u_MoveUpButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "UpDownButtonPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
		#endregion
		

		#endregion

        #region Event Handlers

        /// <summary>
        /// Runs when either button's Enabled changes. With both buttons disabled the panel drops
        /// out of the tab order, and enabling either one restores it.
        /// </summary>
        private void u_AnyButton_EnabledChanged(object sender, System.EventArgs e)
        {
            this.TabStop = (this.u_MoveDownButton.Enabled || this.u_MoveUpButton.Enabled);
        }

        #endregion //Event Handlers
    }
}

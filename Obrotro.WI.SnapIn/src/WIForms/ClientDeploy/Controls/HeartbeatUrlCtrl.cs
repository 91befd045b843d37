/*
 * A UserControl for choosing a RADEClient heartbeat URL. The choice is either automatic, stored as
 * the literal "auto", or a manual URL typed into a URLTextBox. PopulateFromData selects the radio
 * and loads the URL. ValidateInput checks the manual URL only. UpdateConfiguration writes the
 * choice back. Radio changes re-evaluate whether the text box is enabled and raise OnChange. Text
 * edits raise OnChange directly, so a host can track dirtiness from one event.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls
{
	using System;
	using System.Windows.Forms;
	using Obrotro.WI.ConfigModel.Client;
	using Obrotro.WI.SnapIn.Util;
    using Obrotro.WI.SnapIn.Forms.Controls;

    public class HeartbeatUrlCtrl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Backing delegate for OnChange, which uses explicit add and remove accessors; it stays
        /// null until someone subscribes.
        /// </summary>
        private EventHandler OnChangeHelper;
        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Fired when the checkbox changes")]
        public event EventHandler OnChange
        {
            add { OnChangeHelper += value; }
            remove { OnChangeHelper -= value; }
        }

		public HeartbeatUrlCtrl()
		{
			InitializeComponent();
			MaintainAccessibility();

			u_URLTextbox.UpdateExampleEnabledState(true);
			// The designer checks the Auto radio, so the text box starts out disabled.
			UpdateControlStates();
		}

        private void MaintainAccessibility()
        {
            u_URLTextbox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_ManualRadio.Text);
        }

        public void PopulateFromData(RADEClient config)
        {
            string defaultExt = "aspx";
            // Fills the URL format's placeholder with the aspx extension before any URL is loaded.
            u_URLTextbox.URLFormat = string.Format(u_URLTextbox.URLFormat, defaultExt);

			// The comparison is exact and case-sensitive; any other value, including an empty
			// string, selects manual and is loaded as the full URL.
			if (config.HeartbeatURL == "auto")
			{
				u_AutoRadio.Checked = true;
			}
			else 
			{
				u_ManualRadio.Checked = true;
				u_URLTextbox.FullURL = config.HeartbeatURL;
			}

            UpdateControlStates();
        }

        public bool ValidateInput()
        {
            bool valid = true;

            // With automatic selected the text box content is ignored, so validation passes
            // whatever it holds.
            if (!u_AutoRadio.Checked)
            {
                valid = Validator.IsValidBaseURL(u_URLTextbox.FullURL);
            }
            return valid;
        }

		public void UpdateConfiguration(RADEClient config)
		{
			if (u_AutoRadio.Checked)
			{
				config.HeartbeatURL = "auto";
			}
			else
			{
				config.HeartbeatURL = u_URLTextbox.FullURL;
			}
		}

		/// <summary>
		/// If neither radio is checked, the text box keeps its current enabled state.
		/// </summary>
		protected void UpdateControlStates()
		{
			if (u_AutoRadio.Checked)
			{
				u_URLTextbox.Enabled = false;
			}
			else if (u_ManualRadio.Checked)
			{
				u_URLTextbox.Enabled = true;
			}
		}

		/// <summary>
		/// Both radios share this handler; switching selection fires it for the radio being
		/// unchecked and for the one being checked, so OnChange is raised twice.
		/// </summary>
		private void CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
			// The null check covers the case where nothing has subscribed to OnChange.
			if (OnChangeHelper != null)
			{
				OnChangeHelper(sender, e);
			}
		}

        private void DataChanged(object sender, System.EventArgs e)
        {
            if (OnChangeHelper != null)
            {
                OnChangeHelper(sender, e);
            }
        }

		#region Component Designer generated code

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeartbeatUrlCtrl));
			this.u_ManualRadio = new System.Windows.Forms.RadioButton();
			this.u_AutoRadio = new System.Windows.Forms.RadioButton();
			this.u_URLTextbox = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
			this.SuspendLayout();
			// 
			// u_ManualRadio
			// 
			resources.ApplyResources(this.u_ManualRadio, "u_ManualRadio");
			this.u_ManualRadio.Name = "u_ManualRadio";
			this.u_ManualRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// u_AutoRadio
			// 
			this.u_AutoRadio.Checked = true;
			resources.ApplyResources(this.u_AutoRadio, "u_AutoRadio");
			this.u_AutoRadio.Name = "u_AutoRadio";
			this.u_AutoRadio.TabStop = true;
			this.u_AutoRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// u_URLTextbox
			// 
			this.u_URLTextbox.CtxAccessibilityName = null;
			this.u_URLTextbox.FullURL = "";
			resources.ApplyResources(this.u_URLTextbox, "u_URLTextbox");
			this.u_URLTextbox.Name = "u_URLTextbox";
			this.u_URLTextbox.Prefix = "";
			this.u_URLTextbox.DataChanged += new System.EventHandler(this.DataChanged);
			// 
			// HeartbeatUrlCtrl
			// 
			this.Controls.Add(this.u_ManualRadio);
			this.Controls.Add(this.u_AutoRadio);
			this.Controls.Add(this.u_URLTextbox);
			this.Name = "HeartbeatUrlCtrl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.RadioButton u_ManualRadio;
		private System.Windows.Forms.RadioButton u_AutoRadio;
		private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_URLTextbox;
		private System.ComponentModel.Container components = null;
    }
}

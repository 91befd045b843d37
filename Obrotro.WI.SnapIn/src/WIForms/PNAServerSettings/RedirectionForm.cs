/*
 * Chooses whether the PNA client configuration points to config.xml or is redirected to another
 * server URL, either now or the next time. The constructor reads the configuration source into
 * m_Time and m_RedirectURL. The caller then calls PopulateFromData to set the radio buttons, and
 * after an OK close calls UpdateConfiguration(config) to write the choice back. The URL box is
 * enabled and validated only while a redirect option is selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
	public class RedirectionForm : Obrotro.WI.SnapIn.WIForms.BasicForm
	{
		private enum RedirectTime
		{
			Never,
			Now,
			NextTime,
		}

		private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_URLBox;
		private System.Windows.Forms.Panel u_BodyPanel;
		private System.Windows.Forms.Label u_URLLabel;
		private System.Windows.Forms.RadioButton u_NoRedirect;
		private System.Windows.Forms.RadioButton u_Immediate;
		private System.Windows.Forms.RadioButton u_NextTime;

		private RedirectTime m_Time;
        private string m_RedirectURL;

		private System.ComponentModel.IContainer components = null;

		public RedirectionForm()
		{
			InitializeComponent();
			MaintainAccessibility();
			Obrotro.WI.SnapIn.Util.ButtonHandler.CreateButtonGroup(
				new ButtonBase[] {u_NoRedirect, u_Immediate, u_NextTime});
		}

		public RedirectionForm(Obrotro.WI.ConfigModel.PNAClientConfiguration config)
			: this()
		{
			// A relative source whose file name is not config.xml also ends as Never, because
			// m_Time keeps its default, the first enum member.
			if (config.ConfigSource.Source.IsRelative)
			{
				// relative path no redirect
				if (config.ConfigSource.Source.FileName == "config.xml")
				{
					m_Time = RedirectTime.Never;
				}
			}
			else
			{
				m_Time = config.ConfigSource.Source.RedirectNow ? RedirectTime.Now : RedirectTime.NextTime;
			}
			
			// Read in every case, though PopulateFromData shows it only for Now or NextTime.
			m_RedirectURL = config.ConfigSource.Source.FullUrl;
		}

		internal void PopulateFromData()
		{
			u_NoRedirect.Checked = (m_Time == RedirectTime.Never);
            u_Immediate.Checked = (m_Time == RedirectTime.Now);
            u_NextTime.Checked = (m_Time == RedirectTime.NextTime);
			if (u_Immediate.Checked || u_NextTime.Checked)
			{
				u_URLBox.FullURL = m_RedirectURL;
			}

			UpdateControlStates();
		}

        internal void UpdateConfiguration(Obrotro.WI.ConfigModel.PNAClientConfiguration config)
        {
            if (m_Time == RedirectTime.Never)
            {
                // Choosing no redirect resets the source to the relative config.xml; the URL and
                // RedirectNow are written only for Now or NextTime.
                config.ConfigSource.Source.FileName = "config.xml";
            }
            else
            {
                config.ConfigSource.Source.FullUrl = m_RedirectURL;
                config.ConfigSource.Source.RedirectNow = (m_Time == RedirectTime.Now);
            }
        }

        private void MaintainAccessibility()
        {
            // The accessible name combines the label text with the URL box's format hint.
            u_URLBox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_URLLabel.Text + " (" + u_URLBox.URLFormat + ")");
        }

		private bool RedirectChecked()
		{
			return u_Immediate.Checked || u_NextTime.Checked;
		}

        private void UpdateConfiguration()
        {
            if (u_Immediate.Checked)
            {
                m_Time = RedirectTime.Now;
            }
            else if (u_NextTime.Checked)
            {
                m_Time = RedirectTime.NextTime;
            }
            else
            {
                m_Time = RedirectTime.Never;
            }

            // Choosing Never keeps the previous m_RedirectURL instead of reading the disabled box.
            if (RedirectChecked())
            {
                m_RedirectURL = u_URLBox.FullURL;
            }
        }

        private bool ValidateInput()
		{
            bool ret = true;

			// With no redirect selected the URL box is not checked at all, so any leftover text is
			// accepted.
			if (RedirectChecked())
			{
				// invalid URL check
				if (!Validator.IsValidBaseURL(u_URLBox.FullURL))
				{
					MessageBoxHelper.WarningBox(Obrotro.WI.SnapIn.Resources.Strings.MessageBox_PNAServer_InvalidRedirectServerURL_Message);
					ret = false;
				}
			}

            return ret;
		}

		private void UpdateControlStates()
		{
			u_URLLabel.Enabled = RedirectChecked();
			u_URLBox.Enabled = RedirectChecked();
			// All three follow the same condition, so the label, box and example text are enabled
			// together.
			u_URLBox.UpdateExampleEnabledState(RedirectChecked());
		}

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedirectionForm));
            this.u_NoRedirect = new System.Windows.Forms.RadioButton();
            this.u_Immediate = new System.Windows.Forms.RadioButton();
            this.u_NextTime = new System.Windows.Forms.RadioButton();
            this.u_URLLabel = new System.Windows.Forms.Label();
            this.u_BodyPanel = new System.Windows.Forms.Panel();
            this.u_URLBox = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
            this.u_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_NoRedirect
            // 
            this.u_NoRedirect.Checked = true;
            resources.ApplyResources(this.u_NoRedirect, "u_NoRedirect");
            this.u_NoRedirect.Name = "u_NoRedirect";
            this.u_NoRedirect.TabStop = true;
            this.u_NoRedirect.CheckedChanged += new System.EventHandler(this.u_NoRedirect_CheckedChanged);
            // 
            // u_Immediate
            // 
            resources.ApplyResources(this.u_Immediate, "u_Immediate");
            this.u_Immediate.Name = "u_Immediate";
            this.u_Immediate.CheckedChanged += new System.EventHandler(this.u_Immediate_CheckedChanged);
            // 
            // u_NextTime
            // 
            resources.ApplyResources(this.u_NextTime, "u_NextTime");
            this.u_NextTime.Name = "u_NextTime";
            this.u_NextTime.CheckedChanged += new System.EventHandler(this.u_NextTime_CheckedChanged);
            // 
            // u_URLLabel
            // 
            resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
            this.u_URLLabel.Name = "u_URLLabel";
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_URLBox);
            this.u_BodyPanel.Controls.Add(this.u_Immediate);
            this.u_BodyPanel.Controls.Add(this.u_NextTime);
            this.u_BodyPanel.Controls.Add(this.u_URLLabel);
            this.u_BodyPanel.Controls.Add(this.u_NoRedirect);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_URLBox
            // 
            this.u_URLBox.CtxAccessibilityName = null;
            this.u_URLBox.FullURL = "";
            resources.ApplyResources(this.u_URLBox, "u_URLBox");
            this.u_URLBox.Name = "u_URLBox";
            this.u_URLBox.Prefix = "";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "RedirectionForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0); this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (ValidateInput())
				{
					UpdateConfiguration();
				}
				else
				{
					e.Cancel = true;
				}
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Each radio button raises CheckedChanged when cleared as well as when set, so one switch
		/// refreshes the states twice with the same result.
		/// </summary>
		private void u_NoRedirect_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}

		private void u_Immediate_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}

		private void u_NextTime_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates();
		}
	}
}

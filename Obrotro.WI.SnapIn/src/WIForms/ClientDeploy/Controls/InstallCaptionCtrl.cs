/*
 * A UserControl with three radios for the install caption setting. The radios map to the
 * ShowInstallCaption strings "Off" and "Quiet", with automatic as the fallback. PopulateFromData
 * selects a radio from the configuration. UpdateConfiguration writes the matching string back.
 * Every radio change is forwarded to OnChange subscribers. The designer leaves all radios
 * unchecked until PopulateFromData runs.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls
{
    using UITests.Support;
	using System;
	using System.Windows.Forms;
    using Obrotro.WI.ConfigModel.Client;

    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	public class InstallCaptionCtrl : System.Windows.Forms.UserControl
    {
        private EventHandler OnChangeHelper;
        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Fired when the selection changes")]
        public event EventHandler OnChange
        {
            add { OnChangeHelper += value; }
            remove { OnChangeHelper -= value; }
        }

		public InstallCaptionCtrl()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

        internal void PopulateFromData(InstallCaptionConfiguration config)
		{
            // Comparisons are exact and case-sensitive; null, "Auto" or any unmatched value such
            // as "off" selects the automatic radio.
            if (config.ShowInstallCaption == "Off")
            {
                u_NeverRadio.Checked = true;
            }
            else if (config.ShowInstallCaption == "Quiet")
            {
                u_QuietRadio.Checked = true;
            }
            else
            {
                // Default
                u_AutoRadio.Checked = true;
            }
        }

		internal void UpdateConfiguration(InstallCaptionConfiguration config)
		{
            // If no radio is checked, for example before PopulateFromData, the else branch writes
            // "Auto".
            if (u_NeverRadio.Checked == true)
            {
                config.ShowInstallCaption = "Off";
            }
            else if (u_QuietRadio.Checked == true)
            {
                config.ShowInstallCaption = "Quiet";
            }
            else
            {
                config.ShowInstallCaption = "Auto";
            }
		}

        private void MaintainAccessibility()
        {
        }

		/// <summary>
		/// All three radios share this handler, so changing the selection raises OnChange once for
		/// the radio losing its check and once for the one gaining it.
		/// </summary>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
            if (OnChangeHelper != null)
            {
                OnChangeHelper(sender, e);
            }
        }

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallCaptionCtrl));
			this.u_installCaptionLabel = new System.Windows.Forms.Label();
			this.u_AutoRadio = new System.Windows.Forms.RadioButton();
			this.u_QuietRadio = new System.Windows.Forms.RadioButton();
			this.u_NeverRadio = new System.Windows.Forms.RadioButton();
			this.u_automaticDescriptionLabel = new System.Windows.Forms.Label();
			this.u_quietDescriptionLabel = new System.Windows.Forms.Label();
			this.u_neverdescriptionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_installCaptionLabel
			// 
			resources.ApplyResources(this.u_installCaptionLabel, "u_installCaptionLabel");
			this.u_installCaptionLabel.Name = "u_installCaptionLabel";
			// 
			// u_AutoRadio
			// 
			resources.ApplyResources(this.u_AutoRadio, "u_AutoRadio");
			this.u_AutoRadio.Name = "u_AutoRadio";
			this.u_AutoRadio.UseVisualStyleBackColor = true;
			this.u_AutoRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_QuietRadio
			// 
			resources.ApplyResources(this.u_QuietRadio, "u_QuietRadio");
			this.u_QuietRadio.Name = "u_QuietRadio";
			this.u_QuietRadio.UseVisualStyleBackColor = true;
			this.u_QuietRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_NeverRadio
			// 
			resources.ApplyResources(this.u_NeverRadio, "u_NeverRadio");
			this.u_NeverRadio.Name = "u_NeverRadio";
			this.u_NeverRadio.UseVisualStyleBackColor = true;
			this.u_NeverRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_automaticDescriptionLabel
			// 
			resources.ApplyResources(this.u_automaticDescriptionLabel, "u_automaticDescriptionLabel");
			this.u_automaticDescriptionLabel.Name = "u_automaticDescriptionLabel";
			// 
			// u_quietDescriptionLabel
			// 
			resources.ApplyResources(this.u_quietDescriptionLabel, "u_quietDescriptionLabel");
			this.u_quietDescriptionLabel.Name = "u_quietDescriptionLabel";
			// 
			// u_neverdescriptionLabel
			// 
			resources.ApplyResources(this.u_neverdescriptionLabel, "u_neverdescriptionLabel");
			this.u_neverdescriptionLabel.Name = "u_neverdescriptionLabel";
			// 
			// InstallCaptionCtrl
			// 
			this.Controls.Add(this.u_neverdescriptionLabel);
			this.Controls.Add(this.u_quietDescriptionLabel);
			this.Controls.Add(this.u_automaticDescriptionLabel);
			this.Controls.Add(this.u_NeverRadio);
			this.Controls.Add(this.u_QuietRadio);
			this.Controls.Add(this.u_AutoRadio);
			this.Controls.Add(this.u_installCaptionLabel);
			resources.ApplyResources(this, "$this");
			this.Name = "InstallCaptionCtrl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label u_installCaptionLabel;
		private System.Windows.Forms.RadioButton u_AutoRadio;
		private System.Windows.Forms.RadioButton u_QuietRadio;
		private System.Windows.Forms.RadioButton u_NeverRadio;
		private System.Windows.Forms.Label u_automaticDescriptionLabel;
		private System.Windows.Forms.Label u_quietDescriptionLabel;
		private System.Windows.Forms.Label u_neverdescriptionLabel;
		private System.ComponentModel.Container components = null;
    }
}

using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Client;


namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Property
{
	/// <summary>
	/// Summary description for JavaClientPrefsForm.
	/// </summary>
	public class JavaClientPrefsForm : BasicPropertyPage
	{
		private const string PAGE_ID = "WISnapIn:CLIENTDEPLOY:JAVACLIENTPREFS";

		private Panel u_bodyPanel;
		private JavaPackagesCtrl u_javaPackages;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared with the other pages of the dialog; edits land directly in this configuration
		/// object.
		/// </summary>
		private Configuration m_Config = null;

        /// <summary>
        /// Gets the java client config.
        /// </summary>
        /// <value>The java client config.</value>
		private JavaClient JavaClientConfig
		{
			get { return m_Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig; }
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaClientPrefsForm"/> class.
        /// </summary>
		public JavaClientPrefsForm()
            : base(PAGE_ID)
		{
			InitializeComponent();
		}


        /// <summary>
        /// Initializes a new instance of the <see cref="JavaClientPrefsForm"/> class.
        /// </summary>
        /// <param name="config">Not Specified.</param>
		public JavaClientPrefsForm(Configuration config)
            : this()
		{
			m_Config = config;
			PopulateFromData();
			// Subscribed after PopulateFromData so filling the checkboxes does not mark the page
			// as changed.
			u_javaPackages.OnChange += new EventHandler(this.PageDataChanged);
		}

		protected void PopulateFromData()
		{
			u_javaPackages.PopulateFromData(m_Config);
		}

		/// <summary>
		/// Copies all Java package flags into the shared configuration.
		/// </summary>
		protected override void UpdateConfiguration()
		{
            u_javaPackages.UpdateConfiguration(m_Config);
		}

        /// <summary>
        /// Validates the input.
        /// </summary>
        /// <returns>Not Specified.</returns>
        protected override bool ValidateInput()
        {
            // Checkbox values cannot be invalid, so validation always passes.
            return (true);
        }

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

        #region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavaClientPrefsForm));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_javaPackages = new Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls.JavaPackagesCtrl();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_javaPackages);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_javaPackages
			// 
			resources.ApplyResources(this.u_javaPackages, "u_javaPackages");
			this.u_javaPackages.Name = "u_javaPackages";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.Name = "JavaClientPrefsForm";
			this.u_bodyPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

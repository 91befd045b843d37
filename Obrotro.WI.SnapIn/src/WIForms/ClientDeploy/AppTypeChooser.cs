/*
 * A dialog that edits the application type of an ApplicationDeploymentConfiguration through an
 * embedded ApplicationTypeCtrl. The constructor puts the site name into the title, keeps the
 * configuration and fills the control from it. When the dialog closes with an OK result, input is
 * validated and the control writes into the same configuration object. A failed validation cancels
 * the close. Any other dialog result closes without writing.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy
{
    using UITests.Support;
    using System.Windows.Forms;
    using Obrotro.WI.ConfigModel.Client;
    using Obrotro.WI.SnapIn.Resources;
    using Obrotro.WI.SnapIn.Util;

    [UITestsIgnoreMember("u_IcaAppsText", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_RadeAppsText", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_IcaAndRadeAppsText", IgnoreCategory.TabOrder)]
	public partial class AppTypeChooser : BasicForm
	{
        #region Fields

        private System.Windows.Forms.Panel u_bodyPanel;

        private ApplicationDeploymentConfiguration m_Config;

        #endregion Fields

        #region Constructors

		public AppTypeChooser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public AppTypeChooser(string siteName, ApplicationDeploymentConfiguration config)
            : this()
        {
            // Builds the window title from the designer's title and the site name.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_Config = config;

            u_applicationTypeCtrl.PopulateFromData(m_Config);
        }

        #endregion Constructors

        #region Methods

        #region Protected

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

        #endregion Protected

        #region Private

        /// <summary>
        /// Returns true; OnClosing keeps the dialog open only when this returns false.
        /// </summary>
        private bool ValidateInput()
        {
            bool valid = true;
            return valid;
        }

        private void UpdateConfiguration()
        {
            u_applicationTypeCtrl.UpdateConfiguration(m_Config);
        }

        #endregion Private

        #region Overrides

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK result triggers validation and writing; Cancel or closing from the title
            // bar leaves m_Config untouched.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (ValidateInput())
                {
                    UpdateConfiguration();
                }
                else
                {
                    e.Cancel = true;	// Keep the dialog open
                }
            }

            // Called after e.Cancel is decided, so base handling and Closing subscribers see the
            // final value.
            base.OnClosing(e);
        }
        #endregion Overrides

        #endregion Methods
    }
}

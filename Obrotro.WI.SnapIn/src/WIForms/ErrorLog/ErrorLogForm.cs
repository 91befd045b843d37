using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.SnapIn.Forms;


namespace Obrotro.WI.SnapIn.WIForms.ErrorLog
{
	/// <summary>
	/// Implement the ErrorLog form
	/// </summary>
    [UITests.Support.UITestsIgnoreMember("u_LogLimitPostfix", UITests.Support.IgnoreCategory.TabOrder)]
	public class ErrorLogForm : BasicForm
	{
		#region Private Fields
		/// <summary>
		/// Bound config
		/// </summary>
		private DiagnosticLogging m_config;

		/// <summary>
		/// The embedded user control.
		/// </summary>
		private Logging u_logging;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Private constructor used by the WinForms designer.
		/// </summary>
		private ErrorLogForm()			
		{
			InitializeComponent();
		}

        /// <summary>
        /// The site name is combined with the designer title; the config is kept and edited in
        /// place on OK.
        /// </summary>
        public ErrorLogForm(string siteName, DiagnosticLogging config)
		{
			InitializeComponent();

            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
			this.m_config = config;
			// Must run after m_config is set, since it reads from it.
			this.PopulateFromData();
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Dispose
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
		#endregion
		#region Private Methods

		/// <summary>
		/// InitializeComponents.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorLogForm));
			u_logging = new Logging();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_logging
			// 
			resources.ApplyResources(this.u_logging, "u_logging");
			this.u_logging.LogInterval = 60;
			this.u_logging.LogLimit = new decimal(new int[] {
															 10,
															 0,
															 0,
															 0});
			this.u_logging.Name = "u_logging";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_logging);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "ErrorLogForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_logging, 0);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// PopulateFromData, for initializing UI from model.
		/// </summary>
		private void PopulateFromData()
		{
			u_logging.PopulateFromData(m_config);
		}


		/// <summary>
		/// ValidateInput
		/// </summary>
		private bool ValidateInput()
		{
			return u_logging.ValidateInput();
		}
		/// <summary>
		/// Write the form values back to the config
		/// </summary>
		private void UpdateConfiguration()
		{
			u_logging.UpdateConfiguration(m_config);
		}

		/// <summary>
		/// OnClosing
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Only an OK close validates and saves; any other result closes without writing to the
			// config.
			if (DialogResult == DialogResult.OK)
			{
				bool valid = ValidateInput();
				if (valid)
				{
					UpdateConfiguration();
				}
				else
				{
					// Cancelling keeps the form open with the input untouched so the user can
					// correct it, and nothing is written to the config.
					e.Cancel = true;
				}
			}

			// Called even when cancelled, so base handlers see the Cancel flag.
			base.OnClosing(e);
		}

		#endregion
	}
}

using System;
using System.Windows.Forms;
using System.Threading;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks
{
	[UITestsIgnoreClass(IgnoreCategory.IgnoreCompletely)]
	public class RepairForm : Form
	{
		private LocalSite m_LocalSite;
		private Microsoft.ManagementConsole.Advanced.Console m_Console;
		private InProgress m_ProgressDialog;
		private System.ComponentModel.Container components;

		public RepairForm(Microsoft.ManagementConsole.Advanced.Console console, LocalSite site)
		{
			InitializeComponent();
			// The handle must exist before DoWork calls BeginInvoke from the worker thread.
			// Without a handle, BeginInvoke throws.
			this.CreateHandle();
			m_Console = console;
			m_LocalSite = site;
		}

		/// <summary>
		/// Starts the repair on a worker thread, then blocks in the modal progress dialog until
		/// WorkDone closes it.
		/// </summary>
		public void DisplayProgressDialog()
		{
			m_ProgressDialog = new InProgress();

			// Run the repair
			Thread thread = new Thread(new ThreadStart(DoWork));
			thread.Name = "WISnapIn.Repair";
			thread.Start();

			// Modal display of the progress dialog
			m_Console.ShowDialog(m_ProgressDialog);
		}

		/// <summary>
		/// Runs on a separate thread
		/// </summary>
		private void DoWork()
		{
			LocalSiteManagerError error = null;
			string warnings = null;
			try
			{
				warnings = m_LocalSite.Repair();
			}
			catch(LocalSiteManagerException ex)
			{
				// On success, error stays null and warnings holds what Repair returned.
				error = ex.Error;
			}
			catch
			{
				error = LocalSiteManagerError.Other;
			}

			// Execute next part of function on UI thread.
			this.BeginInvoke(new WorkDoneRoutine(WorkDone), new object[]{error, warnings});
		}

		private delegate void WorkDoneRoutine(LocalSiteManagerError error, string warnings);

		/// <summary>
		/// Runs on the UI thread. Closing the dialog ends the modal wait in DisplayProgressDialog.
		/// Warnings are shown only when there is no error, and a null string means nothing to
		/// report.
		/// </summary>
		private void WorkDone(LocalSiteManagerError error, string warnings)
		{
			m_ProgressDialog.Close();

			if( error == null )
			{
				if( warnings != null )
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_Warning_Message, warnings);
				}
			}
			else
			{
				string message = Localizer.Localize(error);
				MessageBoxHelper.ErrorBox(Strings.MessageBox_LocalSiteTask_Error_Message, message);
			}
		}

		#region Disposal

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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RepairForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 151);
			this.Name = "RepairForm";
			this.Padding = new System.Windows.Forms.Padding(11, 9, 11, 9);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}

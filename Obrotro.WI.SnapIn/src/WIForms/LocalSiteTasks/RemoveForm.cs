using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ManagementConsole.Advanced;
using Console = Microsoft.ManagementConsole.Advanced.Console;

using Obrotro.WI.SnapIn.WIForms.GuidedConfiguration;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigManagement;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks
{
    /// <summary>
    /// Summary description for RemoveForm.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.IgnoreCompletely)]
    
    public class RemoveForm : System.Windows.Forms.Form
    {
        // Args
        // This determines when the work is done, so that the site can be updated, and any warnings or errors can be reported
        private delegate void WorkDoneRoutine(LocalSiteManagerError error, String warnings);
        private LocalSite m_LocalSite;
        private Console m_Console;
        private RemoveInProgress m_ProgressDialog;
        private System.ComponentModel.Container components;

        /// <summary>
        /// The console is kept only to show the progress dialog with the console as its parent.
        /// </summary>
        public RemoveForm(Console console, LocalSite site)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Force the creation of the HWND - otherwise we get a violation when we try to do the first BeginInvoke
            CreateHandle();
            m_LocalSite = site;
            m_Console = console;
        }

        public void DisplayProgressDialog()
        {
            m_ProgressDialog = new RemoveInProgress();
            Thread removeSiteThread = new Thread(new ThreadStart(DoWork));
            removeSiteThread.Name = "WISnapIn.RemoveSite";
            removeSiteThread.Start();
            // The worker starts before the modal dialog, so WorkDone may run while ShowDialog is
            // still opening; closing the dialog in WorkDone then ends that modal loop.
            m_Console.ShowDialog(m_ProgressDialog);
        }

        /// <summary>
        /// Runs on a worker thread, so results go back to the form's UI thread through BeginInvoke.
        /// </summary>
        private void DoWork()
        {
            LocalSiteManagerError errortype = null;
            // This is unused
            string warnings = null;
            try
            {
                // LocalSiteManagerException is reported through WorkDone, and any other exception
                // as the generic Other error, so the progress dialog always closes.
                m_LocalSite.Uninstall();
            }
            catch (LocalSiteManagerException lsmex)
            {
                errortype = lsmex.Error;
            }
            catch
            {
                errortype = LocalSiteManagerError.Other;
            }

            // We don't want to touch the instance, or any threads we started (or the Console)
            this.BeginInvoke(new WorkDoneRoutine(WorkDone), new object[] { errortype, warnings });
        }

        /// <summary>
        /// With warnings always null, success always ends in the info box.
        /// </summary>
        private void WorkDone(LocalSiteManagerError error, String warnings)
        {
            // The progress dialog is closed before any message box appears, so the message box is
            // not hidden behind it.
            m_ProgressDialog.Close();

            if (error == null)
            {
                if (warnings != null)
                {
                    MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_Warning_Message, warnings);
                }
                else 
                {
                    MessageBoxHelper.InfoBox(Strings.MessageBox_LocalSiteTask_RemoveSuccess_Message);
                }
            }
            else
            {
                string localized = Localizer.Localize(error);
                MessageBoxHelper.ErrorBox(Strings.MessageBox_LocalSiteTask_Error_Message, localized);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(290, 135);
            this.Name = "RemoveForm";
            this.Padding = new System.Windows.Forms.Padding(11, 9, 11, 9);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

		}
		#endregion
    }
}

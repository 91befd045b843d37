/*
 * A dialog that moves a local site to another IIS web site or virtual path and sets whether it is
 * the default page. The public constructor fills the controls and shows the dialog modally through
 * the management console, so constructing it blocks until the dialog closes. On OK, OnClosing
 * validates the path, asks for confirmation when the server or path changes, and then calls
 * DisplayProgressDialog. That method copies the choices into fields, starts a worker thread
 * running DoWork, and shows IISHostInProgress modally. DoWork posts its result back to the UI
 * thread, where WorkDone closes the wait dialog and reports warnings or errors.
 */
using System;
using System.Windows.Forms;

using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

using Microsoft.ManagementConsole.Advanced;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks
{
    /// <summary>
    /// The debugger shows this fixed text instead of evaluating the form's members.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Do not funceval")]
    public class ManageIISHostingForm : BasicForm
    {
        #region Fields
        private LocalSite m_LocalSite;
        private Microsoft.ManagementConsole.Advanced.Console m_Console;
        private IISHostInProgress   m_ProgressDialog;
        private IISSite m_WebServerSite;
        private System.Windows.Forms.TextBox u_iisPathTextBox;
        private System.Windows.Forms.CheckBox u_defaultPageCheckBox;
        private System.Windows.Forms.Label u_iisPathLabel;
        private System.Windows.Forms.ComboBox u_iisSiteComboBox;
        private System.Windows.Forms.Label u_iisSiteLabel;
        /// <summary>
        /// This field and the two around it are written on the UI thread before the worker starts,
        /// so DoWork never reads controls.
        /// </summary>
        private string m_SitePath;
        private bool m_DefaultSite;
        #endregion

        #region Constructors
        private ManageIISHostingForm()
            : base()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Initialize both populates the form and shows it, so this constructor returns only after
        /// the dialog has closed.
        /// </summary>
        public ManageIISHostingForm(Microsoft.ManagementConsole.Advanced.Console console, LocalSite site)
        {
            m_LocalSite = site;
            m_Console = console;
            Initialize();
        }
        #endregion

		#region Delegates
		/// <summary>
		/// Matches WorkDone so DoWork can post its error and warnings to the UI thread with
		/// BeginInvoke.
		/// </summary>
		delegate void WorkDoneRoutine(LocalSiteManagerError error, string warnings);
		#endregion

        #region Methods
        #region Public

        public void Initialize()
        {
            InitializeComponent();

            MaintainAccessibility();

            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, m_LocalSite.CompoundDisplayName);

            // Populate IIS web sites and select the one hosting the VD-based site
            try
            {
                ComboBox.ObjectCollection items = u_iisSiteComboBox.Items;
                items.Clear();

                u_iisSiteComboBox.DisplayMember = "Description";

                WIManagement wiman = WIManagement.GetInstance();

                foreach (IISSite ws in wiman.WebSites)
                {
                    u_iisSiteComboBox.Items.Add(ws);

                    // The site's current IIS web site is found by ID among those listed.
                    if (ws.ID == m_LocalSite.IISSite.ID)
                    {
                        u_iisSiteComboBox.SelectedItem = ws;
                    }
                }

                // If none matches, the first site is selected; an empty list leaves nothing
                // selected.
                if (u_iisSiteComboBox.SelectedItem == null && u_iisSiteComboBox.Items.Count > 0)
                {
                    u_iisSiteComboBox.SelectedIndex = 0;
                }

                u_iisPathTextBox.Text = m_LocalSite.SitePath;

                // Update the default web page.
                bool isDefaultPageVisible = m_LocalSite.Type == SiteType.WI || m_LocalSite.Type == SiteType.DAC;
                u_defaultPageCheckBox.Visible = isDefaultPageVisible;

                // A hidden checkbox is forced unchecked, so only WI and DAC sites can pass the
                // default-page flag.
                u_defaultPageCheckBox.Checked = (isDefaultPageVisible) ? m_LocalSite.IsDefaultSite : false;

                // OnClosing, and so the whole hosting change, runs while this call is blocked.
                m_Console.ShowDialog(this);
            }
            catch (LocalSiteManagerException e)
            {
                // Only LocalSiteManagerException is caught here; in that case the dialog is never
                // shown.
                string localisedError = Localizer.Localize(e.Error);
                MessageBoxHelper.ErrorBox(Strings.MessageBox_LocalSiteTask_Error_Message, localisedError);
            }
        }

        #endregion
        #region Private

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageIISHostingForm));
            this.u_iisPathTextBox = new System.Windows.Forms.TextBox();
            this.u_defaultPageCheckBox = new System.Windows.Forms.CheckBox();
            this.u_iisPathLabel = new System.Windows.Forms.Label();
            this.u_iisSiteComboBox = new System.Windows.Forms.ComboBox();
            this.u_iisSiteLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_iisPathTextBox
            // 
            resources.ApplyResources(this.u_iisPathTextBox, "u_iisPathTextBox");
            this.u_iisPathTextBox.Name = "u_iisPathTextBox";
            // 
            // u_defaultPageCheckBox
            // 
            resources.ApplyResources(this.u_defaultPageCheckBox, "u_defaultPageCheckBox");
            this.u_defaultPageCheckBox.Name = "u_defaultPageCheckBox";
            // 
            // u_iisPathLabel
            // 
            resources.ApplyResources(this.u_iisPathLabel, "u_iisPathLabel");
            this.u_iisPathLabel.Name = "u_iisPathLabel";
            // 
            // u_iisSiteComboBox
            // 
            this.u_iisSiteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_iisSiteComboBox, "u_iisSiteComboBox");
            this.u_iisSiteComboBox.Name = "u_iisSiteComboBox";
            // 
            // u_iisSiteLabel
            // 
            resources.ApplyResources(this.u_iisSiteLabel, "u_iisSiteLabel");
            this.u_iisSiteLabel.Name = "u_iisSiteLabel";
            // 
            // ManageIISHostingForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_iisPathTextBox);
            this.Controls.Add(this.u_defaultPageCheckBox);
            this.Controls.Add(this.u_iisPathLabel);
            this.Controls.Add(this.u_iisSiteComboBox);
            this.Controls.Add(this.u_iisSiteLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ManageIISHostingForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_iisSiteLabel, 0);
            this.Controls.SetChildIndex(this.u_iisSiteComboBox, 0);
            this.Controls.SetChildIndex(this.u_iisPathLabel, 0);
            this.Controls.SetChildIndex(this.u_defaultPageCheckBox, 0);
            this.Controls.SetChildIndex(this.u_iisPathTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// This is the run of the task thread to perform the operation.
        /// Once complete it sends the results to the main thread.
        /// </summary>
        private void DoWork()
        {
            // An error left null means success. Both results are posted back with BeginInvoke
            // because this runs off the UI thread and WorkDone closes a form.
            LocalSiteManagerError error = null;
            string warnings = null;

            // Change site properties
            try
            {
                warnings = m_LocalSite.ChangeWebHosting(m_WebServerSite, m_SitePath, m_DefaultSite);
            }
            catch (LocalSiteManagerException e)
            {
                error = e.Error;
            }
            catch
            {
                // Any other exception becomes Other, so WorkDone always runs and the wait dialog
                // is always closed.
                error = LocalSiteManagerError.Other;
            }
            // dismiss the 'wait' window
            BeginInvoke(
                new WorkDoneRoutine(WorkDone),
                new object[] { error, warnings }
            );
        }

        private void WorkDone(LocalSiteManagerError error, string warnings)
        {
            // Closing the wait dialog lets its ShowDialog in DisplayProgressDialog return, and
            // then the main form finishes closing.
            m_ProgressDialog.Close();

            if (error == null)
            {
                // Warnings are shown only when there is no error.
                if (warnings != null)
                {
                    MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_Warning_Message, warnings);
                }
            }
            else
            {
                string localisedError = Localizer.Localize(error);
                MessageBoxHelper.ErrorBox(Strings.MessageBox_LocalSiteTask_Error_Message, localisedError);
            }
        }

        private void MaintainAccessibility()
        {
            // The accessible names are taken from the visible label text.
            u_iisPathTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisPathLabel.Text);
            u_iisSiteComboBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisSiteLabel.Text);
        }

        private bool ValidateInput()
        {
            // only perform the check is a path has been entered
            bool inputValid = true;

            // A blank or whitespace-only path is rejected before normalisation is tried.
            if (UIStringsHelper.IsTrimmedEmpty(u_iisPathTextBox.Text))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_PathRequired_Message);
                inputValid = false;
            }

            if (inputValid)
            {
                // Re-format the new site path for consistency, then check if it's valid.
                string path = Validator.NormaliseSitePath(u_iisPathTextBox.Text);
                // The normalised path is written back so the user sees it and OnClosing reads the
                // same text.
                u_iisPathTextBox.Text = path;
                inputValid = Validator.IsValidSitePath(path);

                if (!inputValid)
                {
                    MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_InvalidSitePathName_Message);
                }
            }

            return inputValid;
        }

        private void DisplayProgressDialog()
        {
            m_WebServerSite = u_iisSiteComboBox.SelectedItem as IISSite;
            m_SitePath = u_iisPathTextBox.Text;
            // The flag is set only if the checkbox is both checked and enabled.
            m_DefaultSite = u_defaultPageCheckBox.Checked && u_defaultPageCheckBox.Enabled;

            m_ProgressDialog = new IISHostInProgress();

            // Spawn the thread that will run the task
            System.Threading.Thread thread = new System.Threading.Thread(DoWork);
            // The worker starts before the modal wait dialog opens; its BeginInvoke is handled by
            // that dialog's message loop.
            thread.Start();
            // display the 'wait' window
            m_ProgressDialog.ShowDialog();
        }
        #endregion
        #region Protected
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only an OK close is checked; other results close without validation or any change.
            if (DialogResult == DialogResult.OK)
            {
                bool inputValid = ValidateInput();
                // Invalid input cancels the close and keeps the dialog open for correction.
                e.Cancel = !inputValid;

                if (inputValid)
                {
                    IISSite newWebServerSite = u_iisSiteComboBox.SelectedItem as IISSite;
                    string sitePath = u_iisPathTextBox.Text;

                    bool sitePathChanged = false;
                    bool webServerChanged = !(newWebServerSite.ID == m_LocalSite.IISSite.ID);

                    // Trailing slashes are ignored, so "/Web/" and "/Web" count as the same path
                    // and give no prompt.
                    string oldVirtDir = m_LocalSite.SitePath.TrimEnd(new Char[]{'/'});
                    string newVirtDir = sitePath.TrimEnd(new Char[]{'/'});

                    if (oldVirtDir != newVirtDir)
                    {
                        sitePathChanged = true;
                    }

                    bool executeTask = true;

                    // A change to the default-page flag alone runs without a confirmation prompt.
                    if (sitePathChanged || webServerChanged)
                    {
                        if (CtxButtons.No == MessageBoxHelper.YesNoBox(Strings.MessageBox_LocalSiteTask_BackupCustomisations_Message))
                        {
                            executeTask = false;
                        }
                    }

                    if (executeTask)
                    {
                        DisplayProgressDialog();
                    }
                    else
                    {
                        // Answering No lets the close go ahead, but as Cancel, with no change
                        // made.
                        DialogResult = DialogResult.Cancel;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}

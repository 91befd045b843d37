/*
 * The last page of the new-site wizard, which creates the site on a worker thread as soon as it is
 * entered and then shows the outcome. PageActivate disables Back, Finish and Cancel and starts
 * DoWork, which creates the site, rescans the sites, finds the new one by login URL and hands the
 * result to the UI thread through BeginInvoke. WorkDone then re-enables Finish, stores the site in
 * the shared NewSiteWizardInfo and shows success, warnings, a restart notice or an error. The
 * configure-now check box decides the Finish label and whether guided configuration follows.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.AGEURL;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// Summary description for NewSiteWizPage5.
    /// </summary>
    public class NewSiteWizPage5 : PageBase
    {
        private Obrotro.WI.SnapIn.Forms.Controls.ActivityBar activityBar1;
        /// <summary>
        /// Shared wizard state: read to create the site, and written here with Site and
        /// ConfigureNow.
        /// </summary>
        private NewSiteWizardInfo m_WizInfo;
        private NewSiteWizard m_WizBase; // We need this to be able to disable/enable buttons (cancel especially)
        private System.Windows.Forms.CheckBox u_ConfigureNowCb;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
        // Args
        // This determines when the work is done, so that the site can be created (in the sites tree) and any warnings or errors can be reported
        private delegate void WorkDoneRoutine(LocalSiteManagerError error, String warnings, LocalSite newSite);
        /// <summary>
        /// Shows the creation error, and is reused with a warning icon when warnings are reported.
        /// </summary>
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_creationFailedMessage;
        private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText u_localSiteCreatedText;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_ContinueAfterWarningsMsg;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_WarningAndErrorMsgText;
        private System.Windows.Forms.Label u_ProgressLabel;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizPage5));
            this.activityBar1 = new Obrotro.WI.SnapIn.Forms.Controls.ActivityBar();
            this.u_ProgressLabel = new System.Windows.Forms.Label();
            this.u_ConfigureNowCb = new System.Windows.Forms.CheckBox();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_localSiteCreatedText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_creationFailedMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_WarningAndErrorMsgText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_ContinueAfterWarningsMsg = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // activityBar1
            // 
            resources.ApplyResources(this.activityBar1, "activityBar1");
            this.activityBar1.Name = "activityBar1";
            // 
            // u_ProgressLabel
            // 
            resources.ApplyResources(this.u_ProgressLabel, "u_ProgressLabel");
            this.u_ProgressLabel.Name = "u_ProgressLabel";
            // 
            // u_ConfigureNowCb
            // 
            this.u_ConfigureNowCb.Checked = true;
            this.u_ConfigureNowCb.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_ConfigureNowCb, "u_ConfigureNowCb");
            this.u_ConfigureNowCb.Name = "u_ConfigureNowCb";
            this.u_ConfigureNowCb.UseVisualStyleBackColor = true;
            this.u_ConfigureNowCb.CheckedChanged += new System.EventHandler(this.u_ConfigureNowCb_CheckedChanged);
            // 
            // u_flowLayoutPanel
            // 
            this.u_flowLayoutPanel.Controls.Add(this.u_ProgressLabel);
            this.u_flowLayoutPanel.Controls.Add(this.activityBar1);
            this.u_flowLayoutPanel.Controls.Add(this.u_localSiteCreatedText);
            this.u_flowLayoutPanel.Controls.Add(this.u_creationFailedMessage);
            this.u_flowLayoutPanel.Controls.Add(this.u_WarningAndErrorMsgText);
            this.u_flowLayoutPanel.Controls.Add(this.u_ContinueAfterWarningsMsg);
            this.u_flowLayoutPanel.Controls.Add(this.u_ConfigureNowCb);
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // u_localSiteCreatedText
            // 
            resources.ApplyResources(this.u_localSiteCreatedText, "u_localSiteCreatedText");
            this.u_localSiteCreatedText.Name = "u_localSiteCreatedText";
            // 
            // u_creationFailedMessage
            // 
            resources.ApplyResources(this.u_creationFailedMessage, "u_creationFailedMessage");
            this.u_creationFailedMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Error;
            this.u_creationFailedMessage.Name = "u_creationFailedMessage";
            // 
            // u_WarningAndErrorMsgText
            // 
            this.u_WarningAndErrorMsgText.AccessibleName = null;
            resources.ApplyResources(this.u_WarningAndErrorMsgText, "u_WarningAndErrorMsgText");
            this.u_WarningAndErrorMsgText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_WarningAndErrorMsgText.Multiline = true;
            this.u_WarningAndErrorMsgText.Name = "u_WarningAndErrorMsgText";
            this.u_WarningAndErrorMsgText.TruncatedToolTipText = null;
            this.u_WarningAndErrorMsgText.UntruncatedToolTipText = null;
            // 
            // u_ContinueAfterWarningsMsg
            // 
            this.u_ContinueAfterWarningsMsg.AccessibleName = null;
            this.u_ContinueAfterWarningsMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ContinueAfterWarningsMsg, "u_ContinueAfterWarningsMsg");
            this.u_ContinueAfterWarningsMsg.Multiline = true;
            this.u_ContinueAfterWarningsMsg.Name = "u_ContinueAfterWarningsMsg";
            this.u_ContinueAfterWarningsMsg.TruncatedToolTipText = null;
            this.u_ContinueAfterWarningsMsg.UntruncatedToolTipText = null;
            // 
            // NewSiteWizPage5
            // 
            this.Controls.Add(this.u_flowLayoutPanel);
            this.Name = "NewSiteWizPage5";
            resources.ApplyResources(this, "$this");
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-only constructor; it leaves the wizard references null, so the page's work
        /// needs the public constructor.
        /// </summary>
        private NewSiteWizPage5()
        {
            InitializeComponent();
        }

        public NewSiteWizPage5(NewSiteWizard parent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Both references are stored before any activation, since PageActivate, WorkDone and
            // the check box handler all use them.
            m_WizInfo = parent.NewSiteWizardInfo;
            m_WizBase = parent;
        }

        /// <summary>
        /// Runs on the worker thread, so it touches no controls and reports only through
        /// BeginInvoke.
        /// </summary>
        private void DoWork()
        {
            LocalSiteManagerError errortype = null;
            // This is an out argument; the call fills it with the site manager's warnings
            string warnings  = null;
            // Every exception becomes an error value instead of escaping the thread, so WorkDone
            // always runs and Finish is always re-enabled.
            try
            {
                // Create
                WIManagement.GetInstance().CreateNewSite(m_WizInfo, out warnings);
            }
            catch (LocalSiteManagerException lsmex)
            {
                errortype = lsmex.Error;
            }
            catch 
            {
                errortype = LocalSiteManagerError.Other;
            }

            // Find the new object in the tree
            WIManagement.GetInstance().FindSites();
            LocalSite newSite = null;
            // Only the wizard's URL is trimmed: "/sites/a/" becomes "/sites/a" and then matches a
            // site whose LoginURL is "/sites/a".
            String loginURL = m_WizInfo.LoginURL.TrimEnd(new char[] {'/'});
            // The search runs even after a failed creation; newSite stays null when no site
            // matches.
            foreach (LocalSite site in WIManagement.GetInstance().Sites)
            {
                // IIS paths ignore case (and Mono's registry keeps the site manager's paths in lower case).
                if (string.Equals(site.LoginURL, loginURL, StringComparison.OrdinalIgnoreCase))
                {
                    newSite = site;
                    // The first match wins.
                    break;
                }
            }

            // We don't want to kill the instance, or any threads we started
            this.BeginInvoke(new WorkDoneRoutine(WorkDone), new object[] { errortype, warnings, newSite });
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke, so it may update controls.
        /// </summary>
        private void WorkDone(LocalSiteManagerError error, String warnings, LocalSite newSite)
        {
            // Complete/Stop progress bar
            activityBar1.Complete();
            // Enable finish button, relabel as configure now as required
            m_WizBase.EnableButton(EditorButton.Finish, true);

            m_WizInfo.Site = newSite;
            // Success needs both no error and a site found; if creation threw nothing but no site
            // matched, the failure branch runs with an empty error text.
            if (error == null && null != newSite)
            {
                u_ProgressLabel.Text = Strings.WIForms_NewSiteCreateComplete;
                u_localSiteCreatedText.Visible = true;
                u_ConfigureNowCb.Visible = true;
                // Records the box's state now that it is shown; later changes go through the
                // CheckedChanged handler.
                m_WizInfo.ConfigureNow = u_ConfigureNowCb.Checked;

                newSite.CompoundDisplayName = m_WizInfo.SiteName;
                string localisedWarnings = Localizer.LocalizeLocalSiteMgrWarnings(warnings);

                Obrotro.WI.ConfigModel.Authentication.AuthPoint authenticationPoint = newSite.Configuration.AuthenticationConfiguration.AuthPoint;
                Obrotro.WI.ConfigModel.Authentication.AuthPointAG agAuthPoint = authenticationPoint as Obrotro.WI.ConfigModel.Authentication.AuthPointAG;

                // The restart notice takes precedence and includes any other warnings, so the two
                // are never shown separately.
                if (RestartIsRequired(agAuthPoint))
                {
                    DisplayRestartRequiredMessage(localisedWarnings);
                }
                else if (null != localisedWarnings)
                {
                    DisplayWarningMessage(localisedWarnings);
                }
            }
            else
            {
                u_ProgressLabel.Text = Strings.WIForms_NewSiteCreateError;
                // Change the finish button to OK
                m_WizBase.SetFinishText(Strings.WIForms_NewSite_AcceptButton_Finish);
                // The configure box stays hidden: Finish ends here, without guided configuration.
                m_WizInfo.ConfigureNow = false;

                string localized = String.Empty;

                // error is null here only when no matching site was found, and then the failure
                // text stays empty.
                if (null != error)
                    localized = Localizer.Localize(error);

                u_creationFailedMessage.Visible = true;
                u_WarningAndErrorMsgText.UText = localized;
                u_WarningAndErrorMsgText.Visible = true;
            }
        }

        private void DisplayRestartRequiredMessage(String otherLocalisedWarnings)
        {
            String message = Strings.WIForms_CreateSite_RestartRequired;

            if (otherLocalisedWarnings != null)
            {
                // Two line breaks separate the restart notice from the site manager's warnings.
                message = message + Environment.NewLine + Environment.NewLine + otherLocalisedWarnings;
            }
            
            DisplayWarningMessage(message);

            // A static flag on AGAuthMethodCtrl, so it outlives this page.
            AGAuthMethodCtrl.RestartRequired = true;
        }

        private void DisplayWarningMessage(String localisedMessage)
        {
            u_ProgressLabel.Text = Strings.WIForms_NewSiteCreateWarnings;
            u_localSiteCreatedText.Visible = false;
            // The failure message control is switched to a warning icon and warning text.
            u_creationFailedMessage.InfoIcon = IconMessage.IconType.Warning;
            u_creationFailedMessage.Message = Strings.WIForms_CreateSite_WarningsReported;
            u_creationFailedMessage.Visible = true;
            u_WarningAndErrorMsgText.UText = localisedMessage;
            u_WarningAndErrorMsgText.Visible = true;
            u_ContinueAfterWarningsMsg.Visible = true;
        }

        private static bool RestartIsRequired(Obrotro.WI.ConfigModel.Authentication.AuthPointAG agAuthPoint)
        {
            // True only when PTSUtil.IsWindows2003() is true and the authentication point is an
            // AuthPointAG using SmartCardKerberos; any other authentication point gives a null
            // here and so false.
            return PTSUtil.IsWindows2003() && 
                   null != agAuthPoint &&
                   (agAuthPoint.AuthenticationMethod == Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod.SmartCardKerberos);
        }


        public override void PageActivate(EditorNavigation activationMode)
        {
            u_ProgressLabel.Text = Strings.WIForms_NewSiteCreateInProgress;
            // All three stay disabled while work runs; WorkDone re-enables only Finish.
            m_WizBase.EnableButton(EditorButton.Back, false);
            m_WizBase.EnableButton(EditorButton.Finish, false);
            m_WizBase.EnableButton(EditorButton.Cancel, false);
            // Get the right finish text
            u_ConfigureNowCb_CheckedChanged(this, new EventArgs());

            // IsBackground is not set, so this is a foreground thread.
            Thread newSiteThread = new Thread(new ThreadStart(DoWork));

            newSiteThread.Name = "WISnapIn.NewSite";
            newSiteThread.Start();
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            // Can always go back
            // No need to enable next, as this is the last page
            return true;
        }

        private void u_ConfigureNowCb_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is written before the label is chosen, so both always agree; called from
            // PageActivate with the designer default checked, Finish starts with the Next label.
            m_WizInfo.ConfigureNow = u_ConfigureNowCb.Checked;
            if (m_WizInfo.ConfigureNow)
            {
                m_WizBase.SetFinishText(Strings.WIForms_NewSite_AcceptButton_Next);
            }
            else
            {
                m_WizBase.SetFinishText(Strings.WIForms_NewSite_AcceptButton_Finish);
            }
        }
    }
}

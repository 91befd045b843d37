/*
 * Shows the application gateway authentication choice inside a group box, together with a settings
 * button and a restart warning, and passes populate, update and state calls through to the inner
 * AGAuthOptionsCtrl. The settings button is enabled only while smart card is selected. The restart
 * warning follows the static RestartRequired flag. When a save changes the stored method from
 * SmartCardKerberos to Explicit, UpdateConfiguration first starts a background thread running
 * PTSUtil.DoPTSUpdate and blocks behind a modal progress dialog, and only then lets the inner
 * control write the new method. Site details come from the parent AGEURLForm, and Configuration
 * must be set before the settings dialog or the PTS path reads it.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    public partial class AGAuthMethodCtrl : UserControl
    {

        #region Private Objects

        /// <summary>
        /// Created anew on each PTS disable run and handed to the worker thread inside its argument
        /// object.
        /// </summary>
        private ModifyPTSInProgress m_ProgressDialogBox;
        /// <summary>
        /// Recreated on each click of the settings button.
        /// </summary>
        private AGSmartCardOptionsForm m_SmartCardOptions;
       
        #endregion

        #region Internal Methods and Propeties

        /// <summary>
        /// Reflects the current radio selection rather than the stored value, so it is only ever
        /// SmartCard or Explicit.
        /// </summary>
        internal Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod AuthenticationMethod
        {
            get
            {
                return u_agAuthOptionsCtrl.AuthenticationMethod;
            }
        }

       
        internal bool PromptPassword
        {
            get
            {
                return u_agAuthOptionsCtrl.PromptPassword;
            }
        }

        /// <summary>
        /// Set through AGESettingsCtrl.Configuration from the form's configuration, and passed to
        /// both the PTS worker and the smart card options dialog.
        /// </summary>
        internal WIConfiguration Configuration { get; set; }

        /// <summary>
        /// Static, so the value is shared by every instance of this control; nothing in this class
        /// sets it back to false.
        /// </summary>
        internal static bool RestartRequired { get; set; }

        internal void PopulateFromData(WIConfiguration conf)
        {
            // The inner control is filled first so that UpdateControlStates reads the loaded
            // method when it sets the button and warning.
            u_agAuthOptionsCtrl.PopulateFromData(conf);
            UpdateControlStates();
        }

        internal void UpdateConfiguration(WIConfiguration conf)
        {
            Obrotro.WI.ConfigModel.Authentication.AuthPointAG authPoint = (Obrotro.WI.ConfigModel.Authentication.AuthPointAG)conf.AuthenticationConfiguration.AuthPoint;

            // Check if we need to disable PTS since we're switching to explicit
            if(PTSDisableIsNeeded(authPoint.AuthenticationMethod))
            {
                DisablePTS(authPoint, u_agAuthOptionsCtrl.AuthenticationMethod);
            }

            // This runs after any PTS work, including when DisablePTS returned early because the
            // parent form is not an AGEURLForm.
            u_agAuthOptionsCtrl.UpdateConfiguration((Obrotro.WI.ConfigModel.Authentication.AuthPointAG)conf.AuthenticationConfiguration.AuthPoint);
        }

        internal void UpdateControlStates()
        {
            u_agAuthOptionsCtrl.UpdateControlStates();
            // For example, selecting Explicit disables the button, and selecting smart card
            // enables it again.
            u_settingsButton.Enabled = (u_agAuthOptionsCtrl.AuthenticationMethod == Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod.SmartCard);
            u_RestartRequiredMessage.Visible = RestartRequired;
        }

        internal void ShowRestartRequiredMessage()
        {
            // The flag is set before the refresh so that UpdateControlStates shows the warning
            // straight away.
            RestartRequired = true;
            UpdateControlStates();
        }

        #endregion

        #region Private Methods

        // PTS Disable is required if we are switching from smart card pass-through to explicit
        private bool PTSDisableIsNeeded(Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod authMethod)
        {
            // True only for the change from smart card pass-through to explicit; every
            // other transition leaves the service alone.
            return (authMethod == Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod.SmartCardKerberos &&
                    u_agAuthOptionsCtrl.AuthenticationMethod == ConfigModel.Authentication.AGAuthenticationMethod.Explicit);
        }
        //Only do this work if we have a valid site to manage
        private void DisablePTS(Obrotro.WI.ConfigModel.Authentication.AuthPointAG currentAuthPoint, Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod newAuthMethod)
        {
            // The site path and IIS site come only from an AGEURLForm parent; without one, no
            // thread is started.
            AGEURLForm agEURLForm = this.ParentForm as AGEURLForm;
            if (agEURLForm == null)
            {
                return;
            }
            m_ProgressDialogBox = new ModifyPTSInProgress();

            // The update runs on its own named thread so the modal dialog shown below can block
            // input while the work proceeds.
            Thread disablePTSThread = new Thread(new ParameterizedThreadStart(PTSUtil.DoPTSUpdate));
            disablePTSThread.Name = "WISnapIn.ModifyPTS";

            // The new auth point keeps the current service URL and prompt-password value and
            // changes only the method, and this control is passed as both Sender and
            // AuthenticationMethodControl.
            disablePTSThread.Start(new PTSUtil.ProtocolTransitionServiceModificationArgs()
                {
                    NewAuthPoint = new Obrotro.WI.ConfigModel.Authentication.AuthPointAG(currentAuthPoint.AuthServiceURL, currentAuthPoint.PromptPassword, newAuthMethod),
                    Configuration = this.Configuration,
                    Sender = this,
                    ProgressDialogBox = this.m_ProgressDialogBox,
                    AuthenticationMethodControl = this,
                    SitePath = agEURLForm.SitePath,
                    WebSite = agEURLForm.IISSite
                });
            
            // The thread is started before this blocking call, and UpdateConfiguration resumes
            // only after the dialog closes.
            m_ProgressDialogBox.ShowDialog(this.ParentForm);
        }

        private void SettingsButtonClick(object sender, EventArgs e)
        {
            AGEURLForm agEURLForm = this.ParentForm as AGEURLForm;
            if (agEURLForm != null)
            {
                // The dialog receives the parent form's site name, path and IIS site, plus this
                // control and the shared configuration.
                m_SmartCardOptions = new AGSmartCardOptionsForm(agEURLForm.SiteName, agEURLForm.SitePath, agEURLForm.IISSite, Configuration, this);
                m_SmartCardOptions.ShowDialog(agEURLForm);
            }
        }

        #endregion

        #region WinForms Methods/EventHandlers

        public AGAuthMethodCtrl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised when the inner radio selection changes, so the settings button and warning track
        /// the selection.
        /// </summary>
        void u_agAuthOptionsCtrl_ControlDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        #endregion

    }
}

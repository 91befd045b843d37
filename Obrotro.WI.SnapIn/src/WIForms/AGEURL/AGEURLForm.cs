/*
 * Provides the modal dialog that edits one site's gateway service URL and authentication method in
 * a WIConfiguration. The four-argument constructor stores the site identity and configuration and
 * shares the configuration with the settings control. Load fills the controls and refreshes their
 * states. Closing with OK validates the input and writes it into the same configuration object,
 * keeping the dialog open if validation fails or a LocalSiteManagerException is thrown. Child
 * controls read SiteName, SitePath and IISSite through ParentForm.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    public partial class AGEURLForm : BasicForm
    {
        #region Private Members

        /// <summary>
        /// Holds the caller's configuration reference; UpdateConfiguration changes it in place.
        /// </summary>
        private WIConfiguration m_Conf;

        #endregion

        #region Form Constructors

        /// <summary>
        /// Sets no configuration or site details; only the four-argument constructor sets what Load
        /// and the child controls read.
        /// </summary>
        public AGEURLForm()
            : base()
        {
            InitializeComponent();
        }

        public AGEURLForm(string name, WIConfiguration conf, IISSite iisSite, string sitePath)
            : base()
        {
            InitializeComponent();
            this.FormTitle = UIStringsHelper.CreateWindowTitle(this.FormTitle, name);
            SiteName = name;
            m_Conf = conf;
            IISSite = iisSite;
            this.SitePath = sitePath;
            // The "as" cast gives null if the auth point is not an AuthPointAG, whereas the child
            // controls use direct casts on the same object.
            this.AuthPoint = m_Conf.AuthenticationConfiguration.AuthPoint as ConfigModel.Authentication.AuthPointAG;
            // The configuration is set here, before Load, so that AGAuthMethodCtrl already has it
            // for the settings button and the PTS path.
            u_AGESettings.Configuration = m_Conf;
        }

        #endregion

        #region Internal Methods
        public IISSite IISSite
        {
            get;
            private set;
        }

        public string SitePath
        {
            get;
            private set;
        }

        public ConfigModel.Authentication.AuthPointAG AuthPoint
        {
            get;
            private set;
        }

        public string SiteName
        {
            get;
            private set;
        }
        #endregion

        #region Private Methods

        private void PopulateFromData()
        {
            u_AGESettings.PopulateFromData(m_Conf);
        }

        private bool ValidateInput()
        {
            return u_AGESettings.ValidateInput();
        }

        private void UpdateConfiguration()
        {
            u_AGESettings.UpdateConfiguration(m_Conf);
        }

        private void UpdateControlStates()
        {
            u_AGESettings.UpdateControlStates();
        }

        #endregion

        #region WinForms Overrides

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Only OK saves; Cancel or closing the window skips validation and leaves m_Conf
            // unchanged, and a cancel set earlier by another handler is respected.
            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                if (!ValidateInput())
                {
                    // ValidateInput has already shown its warning, so the form simply stays open.
                    e.Cancel = true;
                    return;
                }

                try
                {
                    // This can start the PTS disable work and show its modal progress dialog while
                    // the form is closing.
                    UpdateConfiguration();
                }
                catch (LocalSiteManagerException error)
                {
                    e.Cancel = true;
                    // The exception's error value is localized into the message text.
                    String errorstring = Localizer.Localize(error.Error);

                    System.Windows.Forms.MessageBox.Show(errorstring, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private void AGEURLForm_Load(object sender, System.EventArgs e)
        {
            // Data is loaded before the states are refreshed, so the enabled states reflect the
            // stored method.
            PopulateFromData();
            UpdateControlStates();
        }

        #endregion
    }
}

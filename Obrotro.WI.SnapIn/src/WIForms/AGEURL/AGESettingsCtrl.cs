/*
 * Combines an authentication service URL text box with an AGAuthMethodCtrl. The URL is handled
 * here: it is loaded from and saved to AuthServiceURL, checked for being filled, and validated.
 * Everything about the authentication method, including the Configuration property, is passed
 * through to the inner control.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using CWI = Obrotro.WI;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    public partial class AGESettingsCtrl : UserControl
    {

        #region Internal Methods and Properties

        internal void PopulateFromData(Obrotro.WI.ConfigModel.WIConfiguration conf)
        {
            Obrotro.WI.ConfigModel.Authentication.AuthPointAG authPointAG = (Obrotro.WI.ConfigModel.Authentication.AuthPointAG)conf.AuthenticationConfiguration.AuthPoint;

            u_URLTextbox.Prefix = authPointAG.AuthServiceURL;
            u_agAuthMethod.PopulateFromData(conf);
        }

        /// <summary>
        /// Returns the negation of UIStringsHelper.IsTrimmedEmpty applied to the raw URL text.
        /// </summary>
        internal bool RequiredFieldsFilled()
        {
            return !UIStringsHelper.IsTrimmedEmpty(u_URLTextbox.Prefix);
        }

        internal void UpdateConfiguration(WIConfiguration conf)
        {
            Obrotro.WI.ConfigModel.Authentication.AuthPointAG authPointAG = (Obrotro.WI.ConfigModel.Authentication.AuthPointAG)conf.AuthenticationConfiguration.AuthPoint;

            // The URL is written exactly as typed, without trimming, before the inner control
            // writes the method and may start a PTS update.
            authPointAG.AuthServiceURL = ServiceURL;
            u_agAuthMethod.UpdateConfiguration(conf);
        }

        internal void UpdateControlStates()
        {
            u_agAuthMethod.UpdateControlStates();
        }

        internal bool ValidateInput()
        {
            string newServiceUrl = u_URLTextbox.Prefix.Trim().ToLower();
            bool validInput = true;
            if(newServiceUrl.EndsWith("/"))
            {
                validInput = false;
            }
            // This test runs on the untrimmed text, and both tests run before a single warning is
            // shown, whichever of them failed.
            if (!Validator.IsValidBaseURL(ServiceURL))
            {
                validInput = false;
            }
            if (!validInput)
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ModifyAGE_InvalidServiceUrl_Message);
            }

            return validInput;
        }

        /// <summary>
        /// Returns the raw text-box prefix, untrimmed, for saving and validation.
        /// </summary>
        internal string ServiceURL
        {
            get
            {
                return u_URLTextbox.Prefix;
            }
        }

        /// <summary>
        /// Holds no value of its own; it reads and writes the inner AGAuthMethodCtrl's
        /// Configuration.
        /// </summary>
        internal WIConfiguration Configuration
        {
            get
            {
                return u_agAuthMethod.Configuration;
            }
            set
            {
                u_agAuthMethod.Configuration = value;
            }
        }

        #endregion


        private void MaintainAccessibility()
        {
            // Uses the label's resource-loaded text, so it must run after InitializeComponent.
            u_URLTextbox.CtxAccessibilityName = Util.UIStringsHelper.TrimAccessibleName(u_URLLabel.Text);
        }

        #region WinForms Methods/EventHandlers

        public AGESettingsCtrl()
            : base()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        #endregion

    }
}

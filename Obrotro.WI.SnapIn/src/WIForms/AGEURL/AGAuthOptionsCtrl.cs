/*
 * Maps an AuthPointAG to two radio buttons (explicit and smart card) and a prompt-password
 * checkbox, and maps them back again. PopulateFromData loads the stored values,
 * UpdateConfiguration writes the UI values back, and UpdateControlStates clears and disables the
 * checkbox unless explicit is selected. Both radio buttons sit in the same container, so they
 * exclude each other. As a result the one CheckedChanged handler, wired to the smart card button,
 * fires on every switch in either direction, raising ControlDataChanged for the parent and then
 * refreshing the local state.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class AGAuthOptionsCtrl : UserControl
    {

        #region Internal Methods and Properties

        /// <summary>
        /// The value depends only on the smart card button, so it is correct even before Load has
        /// run.
        /// </summary>
        public Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod AuthenticationMethod
        {
            get
            {
                // Only two methods are reported: any state other than smart card checked reads as
                // Explicit, so pass-through is never returned from the UI.
                if (u_smartCardRadioBtn.Checked)
                {
                    return Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod.SmartCard;
                }
                else
                {
                    return Obrotro.WI.ConfigModel.Authentication.AGAuthenticationMethod.Explicit;
                }
            }
        }

        /// <summary>
        /// Reads false whenever smart card is selected, because UpdateControlStates clears the box
        /// in that case.
        /// </summary>
        public bool PromptPassword
        {
            get
            {
                return u_PromptPassword.Checked;
            }
        }

        /// <summary>
        /// AGAuthMethodCtrl handles this event by calling this control's UpdateControlStates, so
        /// the refresh runs twice on each switch and gives the same result both times.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public event EventHandler ControlDataChanged;

        protected void InvokeControlDataChanged(EventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (ControlDataChanged != null)
            {
                ControlDataChanged(this, e);
            }
        }

        internal void PopulateFromData(Obrotro.WI.ConfigModel.WIConfiguration configuration)
        {
            Obrotro.WI.ConfigModel.Authentication.AuthPointAG authPoint = 
                (Obrotro.WI.ConfigModel.Authentication.AuthPointAG)configuration.AuthenticationConfiguration.AuthPoint;

            // Any stored method other than Explicit, including pass-through, shows as smart card.
            if (authPoint.AuthenticationMethod == ConfigModel.Authentication.AGAuthenticationMethod.Explicit)
            {
                // Checking a radio button here can raise CheckedChanged, so loading data also
                // raises ControlDataChanged when the selection actually changes.
                u_explicitRadioBtn.Checked = true;
                u_PromptPassword.Checked = authPoint.PromptPassword;
            }
            else
            {
                // The checkbox is left unchanged on this path; the next UpdateControlStates clears
                // it.
                u_smartCardRadioBtn.Checked = true;
            }
        }

        internal void UpdateConfiguration(Obrotro.WI.ConfigModel.Authentication.AuthPointAG authPoint)
        {
            // For example, if the stored method is SmartCardKerberos and smart card is still
            // selected, the method stays SmartCardKerberos; if the stored method is Explicit, it
            // becomes SmartCard.
            if (u_explicitRadioBtn.Checked)
            {
                authPoint.AuthenticationMethod = ConfigModel.Authentication.AGAuthenticationMethod.Explicit;
                authPoint.PromptPassword = u_PromptPassword.Checked;
            }
            else
            {
                // Coming from explicit, smart card starts without pass-through; the smart card
                // settings dialog chooses between the two.
                if (authPoint.AuthenticationMethod == ConfigModel.Authentication.AGAuthenticationMethod.Explicit)
                {
                    authPoint.AuthenticationMethod = ConfigModel.Authentication.AGAuthenticationMethod.SmartCard;
                }
                // Applied to every smart card variant, whichever method was stored before.
                authPoint.PromptPassword = false;
            }
        }

        internal void UpdateControlStates()
        {
            // The box is cleared before it is disabled, so a disabled box never stays ticked.
            if (!u_explicitRadioBtn.Checked)
            {
                u_PromptPassword.Checked = false;
            }

            u_PromptPassword.Enabled = u_explicitRadioBtn.Checked;
        }
        #endregion

        #region WinForms Methods/EventHandlers

        public AGAuthOptionsCtrl()
            : base()
        {
            InitializeComponent();
        }

        private void AGAuthOptionsCtrl_Load(object sender, EventArgs e)
        {
            // The designer checks explicit by default, so this sets the initial enabled state of
            // the checkbox before any data is loaded.
            UpdateControlStates();
        }

        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // The event is raised before the local refresh, so handlers run before this control
            // updates the checkbox state.
            InvokeControlDataChanged(e);
            UpdateControlStates();
        }

        #endregion

    }
}

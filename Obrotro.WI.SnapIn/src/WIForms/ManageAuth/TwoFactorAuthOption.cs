/*
 * A fixed set of two-factor authentication choices for a combo box. The private constructor limits
 * instances to the five static fields, so options can be compared by reference, and ToString
 * supplies the displayed text. FromExplicitAuth maps an explicit authentication configuration to
 * the first enabled option in the order SecurID, SafeWord, RADIUS, CustomTwoFactor, falling back
 * to Disable.
 */
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    /// <summary>
    /// Class representing states of two factor authentication.
    /// It is used to store items in a combo box for two-factor authentication.
    /// </summary>
    public class TwoFactorAuthOption
    {
        #region Predefined states

        public static readonly TwoFactorAuthOption SecurID = new TwoFactorAuthOption(Resources.Strings.ManageAuth_SecurID);
        public static readonly TwoFactorAuthOption SafeWord = new TwoFactorAuthOption(Resources.Strings.ManageAuth_SafeWord);
        public static readonly TwoFactorAuthOption RADIUS = new TwoFactorAuthOption(Resources.Strings.ManageAuth_RADIUS);
        public static readonly TwoFactorAuthOption Disable = new TwoFactorAuthOption(Resources.Strings.ManageAuth_Disable);
        public static readonly TwoFactorAuthOption Custom = new TwoFactorAuthOption("_");

        #endregion

        #region Private Fields

        /// <summary>
        /// A combo box shows this value through ToString.
        /// </summary>
        private string m_Text; // Text is displayed in a combo box

        #endregion

        #region Implementation

        private TwoFactorAuthOption(string text)
        {
            m_Text = text;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// The setter changes a shared static instance, so every combo box that uses that option
        /// shows the new text.
        /// </summary>
        internal string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Precedence follows the if-chain; for example, with both SecurID and RADIUS enabled the
        /// result is SecurID, and with none enabled it is Disable.
        /// </summary>
        public static TwoFactorAuthOption FromExplicitAuth(ExplicitAuth explicitAuth)
        {
            TwoFactorAuthOption selectedOption = Disable;

            if (explicitAuth.SecurID.Enabled)
            {
                selectedOption = SecurID;
            }
            else if (explicitAuth.SafeWord.Enabled)
            {
                selectedOption = SafeWord;
            }
            else if (explicitAuth.RADIUS.Enabled)
            {
                selectedOption = RADIUS;
            }
            else if (explicitAuth.CustomTwoFactor.Enabled)
            {
                selectedOption = Custom;
            }

            return selectedOption;
        }

        /// <summary>
        /// A combo box displays this text for each item.
        /// </summary>
        public override string ToString()
        {
            return m_Text;
        }

        #endregion
    }
}

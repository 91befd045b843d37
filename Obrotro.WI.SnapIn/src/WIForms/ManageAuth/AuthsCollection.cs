/*
 * Holds the fixed set of six authentication methods. Each is created once with its localized name
 * and exposed through a getter-only property, so callers change the same instances in place.
 * EnabledMethods counts how many of them currently have Enabled set.
 */
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    public class AuthsCollection
    {
        private AuthenticationMethod m_Explicit;
        private AuthenticationMethod m_Prompt;
        private AuthenticationMethod m_Passthru;
        private AuthenticationMethod m_PassthruSmartcard;
        private AuthenticationMethod m_Smartcard;
        private AuthenticationMethod m_Anonymous;

        /// <summary>
        /// Every method starts with Enabled and PNAIsDefault false until a caller fills it from
        /// configuration.
        /// </summary>
        public AuthsCollection()
        {
            m_Explicit = new AuthenticationMethod(Strings.ManageAuth_Explicit);
            m_Prompt = new AuthenticationMethod(Strings.ManageAuth_Prompt);
            m_Passthru = new AuthenticationMethod(Strings.ManageAuth_Passthru);
            m_PassthruSmartcard = new AuthenticationMethod(Strings.ManageAuth_PassthruSmartcard);
            m_Smartcard = new AuthenticationMethod(Strings.ManageAuth_Smartcard);
            m_Anonymous = new AuthenticationMethod(Strings.ManageAuth_Anonymous);
        }
        internal AuthenticationMethod Explicit
        {
            get { return m_Explicit; }
        }
        internal AuthenticationMethod Prompt
        {
            // Tells the debugger to step over this getter instead of into it.
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_Prompt; }
        }
        internal AuthenticationMethod Passthru
        {
            get { return m_Passthru; }
        }
        internal AuthenticationMethod PassthruSmartcard
        {
            get { return m_PassthruSmartcard; }
        }
        internal AuthenticationMethod Smartcard
        {
            get { return m_Smartcard; }
        }
        internal AuthenticationMethod Anonymous
        {
            get { return m_Anonymous; }
        }
        /// <summary>
        /// Each flag is tested on its own and the count is rebuilt on every read, so the result is
        /// 0 to 6. For example, Explicit and Anonymous enabled gives 2.
        /// </summary>
        internal int EnabledMethods
        {
            get
            {
                int i = 0;
                if (m_Explicit.Enabled)
                    i++;
                if (m_Prompt.Enabled)
                    i++;
                if (m_Passthru.Enabled)
                    i++;
                if (m_PassthruSmartcard.Enabled)
                    i++;
                if (m_Smartcard.Enabled)
                    i++;
                if (m_Anonymous.Enabled)
                    i++;
                return i;
            }
        }

    } // class AuthsCollection
} // namespace Obrotro.WI.SnapIn.WIForms.ManageAuth

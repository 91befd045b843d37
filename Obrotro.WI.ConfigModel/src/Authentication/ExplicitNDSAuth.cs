/*
 * Explicit NDS logon. It holds a tree name, context and context-server lists, and a load-balance
 * flag. Enabling it switches off explicit UDP logon, and updating from client configuration can
 * only switch it on.
 */
using System.Collections.Generic;
using System.Collections;

namespace Obrotro.WI.ConfigModel.Authentication
{
    public class ExplicitNDSAuth : ExplicitAuth
    {
        private string treeName;
        /// <summary>
        /// Both lists belong to this object. Their setters copy items in, and their getters hand
        /// out the live list.
        /// </summary>
        private ArrayList contextList;
        private ArrayList contextServerList;

        internal const bool defaultContextServerLoadBalance = false;
        private bool contextServerLoadBalance;

        public ExplicitNDSAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
            this.treeName = null;
            this.contextList = new ArrayList();
            this.contextServerList = new ArrayList();
            this.contextServerLoadBalance = defaultContextServerLoadBalance;
        }

        /// <summary>
        /// Enabling switches ExplicitUDP off. That call passes false, so it does not loop back
        /// here. Disabling leaves ExplicitUDP unchanged.
        /// </summary>
        protected override bool EnabledImpl
        {
            get
            {
                return base.EnabledImpl;
            }
            set
            {
                base.EnabledImpl = value;
                if (value)
                {
                    Parent.ExplicitUDP.Enabled = false;
                }
            }
        }

        public string TreeName
        {
            get
            {
                return treeName;
            }
            set
            {
                treeName = value;
            }
        }

        public IEnumerable ContextList
        {
            get
            {
                return contextList;
            }
            set
            {
                // The list is cleared first, so assigning null leaves it empty. Each item is cast
                // to string, and a non-string item throws InvalidCastException after earlier items
                // have already been added.
                contextList.Clear();
                if (value != null)
                {
                    foreach (string s in value)
                    {
                        contextList.Add(s);
                    }
                }
            }
        }

        public IEnumerable ContextServerList
        {
            get
            {
                return contextServerList;
            }
            set
            {
                contextServerList.Clear();
                if (value != null)
                {
                    foreach (string s in value)
                    {
                        contextServerList.Add(s);
                    }
                }
            }
        }

        public bool ContextServerLoadBalance
        {
            get
            {
                return contextServerLoadBalance;
            }
            set
            {
                contextServerLoadBalance = value;
            }
        }


        /// <summary>
        /// Sets Enabled to true when the prompt or single sign-on logon is enabled with NDS
        /// support. Otherwise the current value is kept, so this method never turns NDS off. The
        /// result is false if the value did not change, including when the AuthMethod guard blocks
        /// it.
        /// </summary>
        public override bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner)
        {
            bool oldValue = this.Enabled;

            if ((clientConfig.LogonConfig.Prompt.Enabled && clientConfig.LogonConfig.Prompt.SupportNDS)
                || (clientConfig.LogonConfig.SingleSignOn.Enabled && clientConfig.LogonConfig.SingleSignOn.SupportNDS))
            {
                this.Enabled = true;
            }

            return (this.Enabled != oldValue);
        }

    }
}

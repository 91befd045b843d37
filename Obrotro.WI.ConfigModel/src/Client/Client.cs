using System;

// This file contains definitions of remote deployment client types


namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// Base class of remote deployment client types.
    /// </summary>
    /// 
    public abstract class Client
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The ClientDeploymentConfiguration instance containing this Client</param>
        public Client(ClientDeploymentConfiguration parent)
        {
            this.parent = parent;
            enabled = false;
        }

        /// <summary>
        /// Accessor for remote deployment client's parent
        /// </summary>
        protected ClientDeploymentConfiguration Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Accessor for the Enabled state of this client type
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }

            // The default client cannot be disabled; writing false to it keeps it enabled.
            set { enabled = Default == true ? true : value; }
        }

        /// <summary>
        /// Accessor for the Default state of this client type.
        /// </summary>
        public bool Default
        {
            // Compares against the parent's default client, so an unset default makes this false.
            get { return this.Equals(parent.DefaultClient); }
            set
            {
                // Setting false does nothing; a client stops being default only when another one
                // takes over.
                if (true == value)
                {
                    // The parent may refuse a client it does not own, yet enabled is still set to
                    // true.
                    parent.DefaultClient = this;
                    enabled = true;
                }
            }
        }

        #region private_members

        private ClientDeploymentConfiguration parent;
        private bool enabled;

        #endregion
    }
}

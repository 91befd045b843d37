namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// The ClientDeploymentConfiguration class encapsulates all the known client types for remote deployment.
    /// </summary>
    /// 
    public abstract class ClientDeploymentConfiguration
    {
        /// <summary>
        /// Getter/Setter for the default client type
        /// </summary>
        /// 
        internal abstract Client DefaultClient
        {
            get;
            set;
        }

        #region protected_members

        protected Client defaultClient;

        #endregion
    }
}

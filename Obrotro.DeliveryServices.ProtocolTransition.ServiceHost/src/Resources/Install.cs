namespace Obrotro.DeliveryServices.ProtocolTransition.ServiceHost.Resources
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the service installation texts in Install.resx.
    /// </summary>
    internal static class Install
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(typeof(Install).FullName, typeof(Install).Assembly);
                }

                return resourceManager;
            }
        }

        /// <summary>
        /// The service's name as the installer and the site manager know it.
        /// </summary>
        internal static string ServiceDisplayName
        {
            get { return ResourceManager.GetString("ServiceDisplayName"); }
        }

        internal static string ServiceDescription
        {
            get { return ResourceManager.GetString("ServiceDescription"); }
        }
    }
}

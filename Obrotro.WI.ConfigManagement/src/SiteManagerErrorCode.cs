namespace Obrotro.WI.ConfigManagement
{
    /// <summary>
    /// defines error constants for site manager which classify the root cause
    /// of the error.
    /// </summary>
    public enum SiteManagerErrorCode
    {
        /// <summary>
        /// The operation was successful.
        /// </summary>
        None = 0,

        /// <summary>
        /// The default error code.
        /// </summary>
        General,

        /// <summary>
        /// There are no IIS sites installed.
        /// </summary>
        NoIISSites,

        /// <summary>
        /// The configuration is bad, so we cannot proceed.
        /// </summary>
        ConfigurationBad,

        /// <summary>
        /// Failed to write configuration.
        /// </summary>
        ConfigurationWriteFailure
    }
}

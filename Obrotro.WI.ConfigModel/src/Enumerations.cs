namespace Obrotro.WI.ConfigModel
{
    #region DeliverySite Configuration

    // NOTE: There is a corresponding enumerator value "Undefined = 0" in native code!
    public enum SiteType 
    { 
        /// <summary>
        /// Zero is kept as Undefined to match the native value, so an unset field reads as
        /// Undefined.
        /// </summary>
        Undefined = 0, 
        WI = 1, 
        PNA = 2, 
        DAC = 3, 
        Unknown = 4,
    }

    /// <summary>
    /// Numeric values are persisted, so renumbering would change the meaning of stored settings.
    /// </summary>
    public enum SSLConnectionMode 
    { 
        DETECT_ANYCIPHERS = 0,                        // Tri_ABC + WebInterface SSLv3
        TLS_GOVCIPHERS = 1,                           // Tri_AB + WebInterface TLS1.0
        SSL_ANYCIPHERS = 2,                           // Tri_BC + WebInterface SSLv3
    }

    // NOTE: There is a corresponding enumerator value "TriState_Undefined" in native code
    // removed undefined to prevent confusion in WI (same behavior)
    public enum TriState { ON, OFF, AUTO };

    #endregion

    #region MPS Configuration

    /// <summary>
    /// DNS is fixed at 0, and later members count up from it, so inserting one in the middle shifts
    /// every value after it.
    /// </summary>
    public enum MPSAddressingType
    {
        DNS=0,
        DNS_PORT,
        IPv4,
        IPv4_PORT,
    }
    #endregion

    #region MultiFarm Configuration
    public enum MultiFarmAuthMode
    {
        ALL=0,
        PRIMARY,
        ANY,
    }
    #endregion
}

namespace Obrotro.WI.ConfigModel.Client
{
    #region Client Setting
    /// <summary>
    /// The values come from member order, so adding a platform anywhere except the end renumbers
    /// the rest.
    /// </summary>
    public enum ClientPlatform
    {
        HP_UX,  // Hewlett Packard
        IBM_AIX,// IBM AIX
        JAVA,   // Java
        LINUX,	// Red Hat Linux
        MAC,    // Macintosh
        OTHER,  // All other platforms
        SCO_UNIX,// SCO UNIX
        SGI_UNIX,// SGI UNIX
        SOLARIS,// Solaris
        TRU64,  // DEC TRU64
        WIN16,  // Win16 based platform
        WIN32,	// Win32 based platform
        WINCE,  // WinCE based platform
    }
    #endregion
    #region Input setting
    public enum KeyboardPassthroughOption
    {
        LOCAL,  // processed on local machine
        REMOTE, // processed on remote machine (in ICA session)
        FULL_SCREEN_ONLY // process locally in window mode, process remotely in full screen
    }
    #endregion

    #region Fallback setting
    /// <summary>
    /// Manual needs the user's confirmation before the Java client is used; Auto switches without
    /// asking.
    /// </summary>
    public enum JavaFallbackMode
    {
        None,   // Java is never used as fallback
        Manual, // User has to confirm if she/he wants to switch to Java client
        Auto,   // Java client will be used silently as a fallback
    }

    #endregion

}

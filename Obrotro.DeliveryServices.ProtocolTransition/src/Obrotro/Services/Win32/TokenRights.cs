namespace Obrotro.Services.Win32
{
    using System;

    /// <summary>
    /// Access rights on an access token object.
    /// </summary>
    [Flags]
    public enum TokenRights
    {
        /// <summary>
        /// TOKEN_ALL_ACCESS: the standard required rights and every token-specific right.
        /// </summary>
        AllAccess = 0xF01FF
    }
}

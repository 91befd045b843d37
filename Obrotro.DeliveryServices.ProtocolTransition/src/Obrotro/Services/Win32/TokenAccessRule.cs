namespace Obrotro.Services.Win32
{
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Access control entry of an access token's DACL.
    /// </summary>
    public class TokenAccessRule : AccessRule
    {
        public TokenAccessRule(IdentityReference identity, TokenRights rights, AccessControlType type)
            : base(identity, (int)rights, false, InheritanceFlags.None, PropagationFlags.None, type)
        {
        }
    }
}

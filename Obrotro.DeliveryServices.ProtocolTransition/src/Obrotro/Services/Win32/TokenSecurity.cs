/*
 * Reads the security descriptor of an access token from a SafeToken when constructed, lets callers
 * add TokenAccessRule entries to its DACL, and writes the chosen sections back to a token with
 * Persist. The type overrides tell the NativeObjectSecurity base which right and rule types to
 * accept and build.
 */
namespace Obrotro.Services.Win32
{
    using System;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Security descriptor of an access token (a kernel object), read from and written back to its
    /// handle.
    /// </summary>
    public class TokenSecurity : NativeObjectSecurity
    {
        public TokenSecurity(SafeToken token, AccessControlSections includeSections)
            : base(false, ResourceType.KernelObject, token, includeSections)
        {
        }

        public override Type AccessRightType
        {
            get { return typeof(TokenRights); }
        }

        public override Type AccessRuleType
        {
            get { return typeof(TokenAccessRule); }
        }

        public override Type AuditRuleType
        {
            get { return typeof(AuditRule); }
        }

        public void AddAccessRule(TokenAccessRule rule)
        {
            base.AddAccessRule(rule);
        }

        public void Persist(SafeToken token, AccessControlSections includeSections)
        {
            base.Persist(token, includeSections);
        }

        /// <summary>
        /// The inheritance and propagation arguments are dropped because TokenAccessRule always
        /// sets them to none and non-inherited; the mask is cast to TokenRights even when it is not
        /// AllAccess.
        /// </summary>
        public override AccessRule AccessRuleFactory(IdentityReference identityReference, int accessMask, bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
        {
            return new TokenAccessRule(identityReference, (TokenRights)accessMask, type);
        }

        public override AuditRule AuditRuleFactory(IdentityReference identityReference, int accessMask, bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AuditFlags flags)
        {
            // Any base path that builds audit rules, such as GetAuditRules, ends in this
            // exception.
            throw new NotSupportedException("Token audit rules are not used.");
        }
    }
}

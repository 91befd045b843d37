// Stand-in for the secur32 calls of the protocol transition service that Mono does not have: the
// name translation (TranslateName) and the S4U logon by user principal name that WindowsIdentity(string)
// makes on Windows (Mono's WindowsIdentity knows local account names only). This machine is the only
// domain: DOMAIN\user and user@domain both name the local account "user".
using System;
using System.Security;
using System.Text;
using Mono.Unix.Native;

namespace Win32StandIn
{
    public static class Secur32
    {
        public const int NameSamCompatible = 2;
        public const int NameUserPrincipal = 8;

        public static bool TranslateName(string accountName, int accountNameFormat, int desiredNameFormat, StringBuilder translatedName, ref uint size)
        {
            int slash = accountName.IndexOf('\\');
            if (accountNameFormat != NameSamCompatible || desiredNameFormat != NameUserPrincipal || slash < 0 || Syscall.getpwnam(accountName.Substring(slash + 1)) == null)
            {
                return false;
            }
            string name = accountName.Substring(slash + 1) + "@" + accountName.Substring(0, slash);
            bool fits = name.Length < size;
            if (fits)
            {
                translatedName.Length = 0;
                translatedName.Append(name);
            }
            size = (uint)name.Length + 1;
            return fits;
        }

        /// <summary>
        /// The local account that an S4U logon of the user principal name logs on.
        /// </summary>
        public static string S4ULogonName(string userPrincipalName)
        {
            string name = userPrincipalName.Split('@')[0];
            if (Syscall.getpwnam(name) == null)
            {
                throw new SecurityException("No account is known for " + userPrincipalName + ".");
            }
            return name;
        }
    }
}

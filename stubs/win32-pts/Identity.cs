// Stand-in for the Windows identity steps of the protocol transition service that Mono does not
// have or that would harm the process there: the caller's SID from the WCF security context (Mono
// gives no WindowsIdentity there and has no WindowsIdentity.User), and the access check that opens a
// file while impersonating a user (Mono's impersonation changes the effective user of the whole
// process). Under Mono the service is called in its own process, so the caller is this process's
// user, whose SID is the Unix user SID S-1-22-1-<uid>; access is decided by the file's Unix
// permissions for the user that Mono's WindowsIdentity.Token holds (the user id).
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Mono.Unix;
using Mono.Unix.Native;

namespace Win32StandIn
{
    public static class Identity
    {
        public static SecurityIdentifier GetCallerSID()
        {
            return new SecurityIdentifier("S-1-22-1-" + Syscall.getuid());
        }

        /// <summary>
        /// Throws as File.OpenRead does when the user may not read the file.
        /// </summary>
        public static void DemandRead(IntPtr token, string path)
        {
            UnixUserInfo user = new UnixUserInfo(token.ToInt64());
            UnixFileInfo file = new UnixFileInfo(path.Replace('\\', Path.DirectorySeparatorChar));
            FileAccessPermissions permissions = file.FileAccessPermissions;
            bool allowed;
            if (user.UserId == 0)
            {
                allowed = true;
            }
            else if (file.OwnerUserId == user.UserId)
            {
                allowed = (permissions & FileAccessPermissions.UserRead) != 0;
            }
            else if (file.OwnerGroupId == user.GroupId || file.OwnerGroup.GetMemberNames().Contains(user.UserName))
            {
                allowed = (permissions & FileAccessPermissions.GroupRead) != 0;
            }
            else
            {
                allowed = (permissions & FileAccessPermissions.OtherRead) != 0;
            }
            if (!allowed)
            {
                throw new UnauthorizedAccessException("Access to the path \"" + path + "\" is denied for " + user.UserName + ".");
            }
        }
    }
}

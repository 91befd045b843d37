namespace Obrotro.DeliveryServices.ProtocolTransition.Providers
{
    using Obrotro.DeliveryServices.Diagnostics;
    using Obrotro.DeliveryServices.ProtocolTransition.BL;
    using Obrotro.DeliveryServices.ProtocolTransition.Helpers;
    using Obrotro.DeliveryServices.Security.Tokens.Configuration.Factories;
    using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
    using Obrotro.DeliveryServices.Logging.Common;
    using Obrotro.Services.Win32;
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.AccessControl;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.Text;

    internal class DefaultProtocolTransitionProvider : IProtocolTransitionProvider
    {
        /// <summary>
        /// Cached services from the tokenManager section. The field stays null while the section or
        /// its services are missing, and loading is tried again on the next call.
        /// </summary>
        private static ITokenServices tokenServices = null;
        private static readonly string CONFIG_PATH = "obrotro.deliveryservices/tokenManager";
        /// <summary>
        /// DuplicateHandle option that gives the copy the same access rights as the source handle.
        /// </summary>
        private const uint DUPLICATE_SAME_ACCESS = 2;

        /// <summary>
        /// Only authenticated callers in the ObrotroPTServiceUsers role may call this. It returns
        /// IntPtr.Zero without throwing when no user name can be taken from the token; every other
        /// failure is traced and rethrown.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated=true, Role="ObrotroPTServiceUsers")]
        public IntPtr GetAuthenticationToken(string tokenStr, uint callerProcessId)
        {
            IntPtr zero = IntPtr.Zero;
            Tracer tracer = PTSTraceHelper.Tracer;
            try
            {
                if (string.IsNullOrEmpty(tokenStr))
                {
                    tracer.WriteError("[GetAuthenticationToken] called with empty serialized token.", new object[0]);
                    throw new ArgumentNullException("tokenStr");
                }
                // GetCallerSID returns null when the impersonated identity has no user SID, and
                // that case is turned into an exception here, before any token work.
                SecurityIdentifier callerSID = GetCallerSID();
                if (callerSID == null)
                {
                    tracer.WriteError("[GetAuthenticationToken] Caller SID could not be found", new object[0]);
                    throw new NullReferenceException("CallerSID was null.");
                }
                string user = GetUser(tokenStr);
                if (!string.IsNullOrEmpty(user))
                {
                    if (Type.GetType("Mono.Runtime") != null)
                    {
                        user = Win32StandIn.Secur32.S4ULogonName(user);
                    }
                    // Building a WindowsIdentity from a user principal name logs the user on
                    // without a password, which is why GetUser yields the UPN form. The copy made
                    // in the caller's process outlives this identity.
                    using (WindowsIdentity identity = new WindowsIdentity(user))
                    {
                        if (AccessCheck(identity))
                        {
                            // The caller's process is opened only with the right to duplicate
                            // handles into it. The process id comes straight from the request.
                            using (SafeProcessHandle handle = new SafeProcessHandle(NativeMethods.OpenProcess(NativeMethods.ProcessAccessFlags.DupHandle, false, callerProcessId), true))
                            {

                                if (handle.IsInvalid)
                                {
                                    LogLastWin32Error("Target Process is invalid");
                                    throw new ApplicationException("Invalid target process.");
                                }
                                // The result is a handle value in the caller's process, not in
                                // this one, so it has no meaning inside this service.
                                zero = CopyTokenToClientProcess(identity, callerSID, handle);
                            }
                        }
                    }
                }
                else
                {
                    tracer.WriteError("[GetAuthenticationToken] Unable to determine the user principle name from the serialized token.", new object[0]);
                }
            }
            catch (Exception exception)
            {
                // Only the message is traced here; the exception itself goes on unchanged to the
                // service, which logs it in full.
                tracer.WriteError(exception.Message, new object[0]);
                throw;
            }
            return zero;
        }

        /// <summary>
        /// Loads the token services on first use and asks them for the service that handles this
        /// token. It returns null when no services could be loaded from configuration.
        /// </summary>
        private static ITokenService GetTokenService(string serializedToken)
        {
            if (tokenServices == null)
            {
                ConfiguredTokenManager manager = new ConfiguredTokenManager();
                ConfigurationSection section = ConfigurationManager.GetSection(CONFIG_PATH) as ConfigurationSection;
                if (section != null)
                {
                    ITokenManager manager2 = manager.CreateObject(section) as ITokenManager;
                    if ((manager2 != null) && (manager2.Services != null))
                    {
                        tokenServices = manager2.Services;
                    }
                }
            }
            return
                ((tokenServices == null) ? null : tokenServices.ServiceForToken(serializedToken));
        }

        private static string GetUser(string tokenStr)
        {
            string from = null;
            ITokenService tokenService = GetTokenService(tokenStr);
            if (tokenService != null)
            {
                IToken token = tokenService.Deserialize(tokenStr);
                if ((token != null) && token.IsValid())
                {
                    IIdentity principal = token.Principal;
                    if (((principal != null) && !string.IsNullOrEmpty(principal.Name)) && principal.IsAuthenticated)
                    {
                        string name = principal.Name;
                        if (name.Contains("@"))
                        {
                            from = name;
                        }
                        else if (name.Contains(@"\"))
                        {
                            from = TranslateName(name);
                        }
                    }
                }
            }
            return from;
        }

        /// <summary>
        /// Impersonates the WCF caller just long enough to read its user SID, and throws when the
        /// caller has no Windows identity.
        /// </summary>
        private static SecurityIdentifier GetCallerSID()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return Win32StandIn.Identity.GetCallerSID();
            }
            WindowsIdentity identity = ServiceSecurityContext.Current.WindowsIdentity;
            if (identity == null)
            {
                PTSTraceHelper.Tracer.WriteError("[GetCallerSID] The caller cannot be mapped to a WindowsIdentity", new object[0]);
                throw new InvalidOperationException("NoCallerWindowsIdentity");
            }
            WindowsIdentity current;
            using (WindowsImpersonationContext context = identity.Impersonate())
            {
                // This runs inside the using block, while impersonation is active, so it returns
                // the caller and not the service account.
                current = WindowsIdentity.GetCurrent();
            }
            return
                ((current == null) ? null : current.User);
        }

        internal static string TranslateName(string from)
        {
            if (string.IsNullOrEmpty(from))
            {
                PTSTraceHelper.Tracer.WriteError("[TranslateName] from parameter not specified", new object[0]);
                throw new ArgumentNullException("from");
            }
            string str = null;
            StringBuilder lpTranslatedName = new StringBuilder(NativeMethods.DEFAULT_TRANSLATE_NAME_BUFFER_SIZE);
            // nSize carries the buffer size in and the length written back out.
            uint nSize = (uint) lpTranslatedName.Capacity;
            if (NativeMethods.TranslateName(from, NativeMethods.EXTENDED_NAME_FORMAT.NameSamCompatible, NativeMethods.EXTENDED_NAME_FORMAT.NameUserPrincipal, lpTranslatedName, ref nSize))
            {
                str = lpTranslatedName.ToString();
            }
            return str;
        }

        /// <summary>
        /// The caller's access depends on whether the user can open PTSAccess.txt in the assembly's
        /// folder for reading, so that file's ACL decides who may get tokens. The method never
        /// returns false: a failed open is traced, logged under FAILED_ACCESS_CHECK_ID and thrown
        /// as a SecurityException.
        /// </summary>
        private static bool AccessCheck(WindowsIdentity identity)
        {
            Tracer tracer = PTSTraceHelper.Tracer;
            bool flag;
            WindowsImpersonationContext context = null;
            try
            {
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // Mono's impersonation would change the user of the whole process: there the
                    // stand-in checks the user's read access instead.
                }
                else
                {
                    // Impersonation makes the file open below run as the target user, so the
                    // file's ACL is checked against that user.
                    context = identity.Impersonate();
                }
                try
                {
                    if (Type.GetType("Mono.Runtime") != null)
                    {
                        Win32StandIn.Identity.DemandRead(identity.Token, string.Format(@"{0}\PTSAccess.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
                    }
                    using (File.OpenRead(string.Format(@"{0}\PTSAccess.txt", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))))
                    {
                        flag = true;
                    }
                }
                catch (Exception exception)
                {
                    flag = false;
                    tracer.WriteWarning("AccessCheck failed for {0}, reason: {1}", new object[] { identity.Name, exception });
                    Logger.Log(LoggerConstants.FAILED_ACCESS_CHECK_ID, LoggerConstants.PROTOCOL_TRANSITION_CATEGORY, MessageType.WARNING, LoggerConstants.FAILED_ACCESS_CHECK_KEY, new object[] { identity.Name });
                    throw new SecurityException("AccessCheckFailed", exception);
                }
            }
            finally
            {
                // Undo sits in finally so the thread returns to the service's own identity even
                // when the check throws.
                if (context != null)
                {
                    context.Undo();
                    context.Dispose();
                }
            }
            return flag;
        }

        /// <summary>
        /// Lets the caller's SID use the token, then duplicates the token handle from this process
        /// into the target process with the same access rights.
        /// </summary>
        private static IntPtr CopyTokenToClientProcess(WindowsIdentity identity, SecurityIdentifier callerSID, SafeProcessHandle targetProcess)
        {
            IntPtr ptr;
            SafeToken token = new SafeToken(identity.Token, false);
            GrantPermission(token, callerSID);
            using (SafeProcessHandle handle = new SafeProcessHandle(Process.GetCurrentProcess().Handle, true))
            {
                // The 0 is the desired access, which DUPLICATE_SAME_ACCESS makes ignored, and
                // false makes the copy non-inheritable. On success, ptr holds the handle's value
                // in the target process.
                if (!NativeMethods.DuplicateHandle(handle, token, targetProcess, out ptr, 0, false, DUPLICATE_SAME_ACCESS))
                {
                    LogLastWin32Error("DuplicateHandle");
                    throw new ApplicationException("Duplicate Handle Failed.");
                }
            }
            return ptr;
        }

        private static void GrantPermission(SafeToken token, SecurityIdentifier callerSID)
        {
            // Adds an allow-all entry for the caller's SID to the token's existing DACL and writes
            // it back. Mono's tokens are user ids that have no DACL.
            if (Type.GetType("Mono.Runtime") != null)
            {
                return;
            }
            // Only the Access section is read and written back, so the owner and the other parts
            // of the descriptor stay as they were.
            TokenSecurity security = new TokenSecurity(token, AccessControlSections.Access);
            security.AddAccessRule(new TokenAccessRule(callerSID, TokenRights.AllAccess, AccessControlType.Allow));
            security.Persist(token, AccessControlSections.Access);
        }

        /// <summary>
        /// Reads the last error left by the preceding native call, so it has to run before any
        /// other such call can change that code.
        /// </summary>
        private static void LogLastWin32Error(string message)
        {
            PTSTraceHelper.Tracer.WriteError(string.Format("{0}.  Win32 Error : {1}", message, Marshal.GetLastWin32Error()), new object[0]);
        }
    }
}

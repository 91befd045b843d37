namespace com.obrotro.wi.install.file
{
	using System;
	using java.io;
	using java.lang;
	using com.obrotro.wi.install;
	using com.obrotro.wi.install.logging;

	/// <summary> This class handles setting the proper security mask on newly created
	/// directories.  Directory security is pretty straightforward on Windows.
	/// </summary>
	public class DirectorySecurity
	{
		/* Well-known security identifiers. */
		private const System.String BUILTIN_ADMINISTRATORS_SID = "S-1-5-32-544";
		/// <summary>
		/// These are fixed well-known Windows SIDs. Using SIDs instead of account names keeps the
		/// rules independent of the OS language.
		/// </summary>
		private const System.String LOCAL_SYSTEM_SID = "S-1-5-18";
		private const System.String TRUSTED_INSTALLER_SID = "S-1-5-80-956008885-3418522649-1831038044-1853292631-2271478464";
		private const System.String BUILTIN_USERS_SID = "S-1-5-32-545";
		private const System.String AUTHENTICATED_USERS_SID = "S-1-5-11";
		private const System.String NETWORK_SERVICE_SID = "S-1-5-20";

		private DirectorySecurity()
		{
		}

		/// <summary> <P>Set the proper security on a particular directory to prevent
		/// arbitrary users on the machine from changing important files. </P> 
		/// 
		/// <P>NOTE:  Assumes that if we are editing security on the special
		/// "Program Files" directory, we want to set security masks that work
		/// for the daemons to have access.</P>
		/// 
		/// </summary>
		/// <param name="path">        Path to secure
		/// </param>
		/// <throws>  SiteLibException </throws>
		/// <summary>            If a error occurred while securing the directory
		/// </summary>
		public static void  secureFilesInProgramFiles(System.String path)
		{
			// The directory is given a protected ACL built from scratch, replacing its current
			// rules.
			secureFiles(path, getProgramFilesACL() );
		}
		
		/// <summary> <P>Set the proper security on a particular directory to allow
		/// authenticated users to access the pages.  This is for the Authentication
		/// service web site.  The DefaultAppPool account (IIS 6) or NetworkServices
		/// (IIS 7) requires access specifically to the pages that contain proxy stubs
		/// for calling the auth service.  Note that if these are not exposed, the DCOM
		/// calls from the web server to the auth service do not succeed, due to the
		/// fact that the proxy stubs are not installed in the web server's DLLHost
		/// process.</P>
		/// 
		/// </summary>
		/// <param name="path">        Path to secure
		/// </param>
		/// <throws>  SiteLibException </throws>
		/// <summary>            If a error occurred while securing the directory
		/// </summary>
		public static void  secureFilesAuthWebSite(System.String path)
		{
			// This builds on the Program Files ACL and adds read access for the web-facing
			// accounts.
			secureFiles(path, getAuthWebSiteACL() );
		}

		/// <summary> 
		/// Secure a directory with the given security descriptor
		/// </summary>
		/// <param name="ds">The security descriptor</param>
		/// <param name="path">Path to secure</param>
        /// <throws>SiteLibException If a error occurred while securing the directory</throws>
        private static void secureFiles(System.String path, System.Security.AccessControl.DirectorySecurity ds)
        {
			try
			{
				// A path that does not exist is silently skipped, with no exception.
				if(System.IO.Directory.Exists(path)) 
				{
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
                    // The descriptor has protection set, so inherited entries stop applying. Only
                    // the rules added here remain.
                    di.SetAccessControl(ds);
				}
			}
			catch(System.Exception e)
			{
                Logger.getLogger().log(null, "Error while securing " + path + ": " + e.StackTrace, MessageSeverity.ERROR);
                // Any failure, including an invalid path or a denied change, becomes a
                // FILE_SECURING_FAILED exception that carries the path.
                throw new SiteLibException(SiteLibException.FILE_SECURING_FAILED, e.Message, path);
			}
		}

        /// <summary>
        /// Build a directory security object that allows adminsistrators access only
        /// </summary>
        private static System.Security.AccessControl.DirectorySecurity getAdminsOnlyACL()
        {
            System.Security.AccessControl.DirectorySecurity ds = new System.Security.AccessControl.DirectorySecurity();

            // All future security settings are explicit, and not everything inherited from a parent folder
            ds.SetAccessRuleProtection(true, true);

            // Administrators everything
            System.Security.Principal.IdentityReference built_in_admin = new System.Security.Principal.SecurityIdentifier(BUILTIN_ADMINISTRATORS_SID);
            // ContainerInherit plus ObjectInherit with no propagation flags makes the rule apply
            // to this folder, its subfolders and its files.
            ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(built_in_admin, 
                                                                                    System.Security.AccessControl.FileSystemRights.FullControl, 
                                                                                    System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, 
                                                                                    System.Security.AccessControl.PropagationFlags.None, 
                                                                                    System.Security.AccessControl.AccessControlType.Allow));
            return ds;
        }

        /// <summary>
        /// Build a directory security object for files located in program files on windows
        /// </summary>
        private static System.Security.AccessControl.DirectorySecurity getProgramFilesACL()
        {


            // On older OS versions, only the Administrators rule is applied.
            System.Security.AccessControl.DirectorySecurity ds = DirectorySecurity.getAdminsOnlyACL();

            // The SYSTEM, TrustedInstaller and Users rules are added only on the OS versions this
            // check accepts.
            if (Util.isW2K8OrVistaOrLater())
            {
                // Local system everything
                System.Security.Principal.IdentityReference local_system = new System.Security.Principal.SecurityIdentifier(LOCAL_SYSTEM_SID);
                ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(local_system, 
                                                                                        System.Security.AccessControl.FileSystemRights.FullControl, 
                                                                                        System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, 
                                                                                        System.Security.AccessControl.PropagationFlags.None, 
                                                                                        System.Security.AccessControl.AccessControlType.Allow));

                // Trusted Installer everything (Vista and W2k8 only)
                System.Security.Principal.IdentityReference trusted_installer = new System.Security.Principal.SecurityIdentifier(TRUSTED_INSTALLER_SID);
                ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(trusted_installer, 
                                                                                        System.Security.AccessControl.FileSystemRights.FullControl, 
                                                                                        System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, 
                                                                                        System.Security.AccessControl.PropagationFlags.None, 
                                                                                        System.Security.AccessControl.AccessControlType.Allow));

                // Users read and execute
                System.Security.Principal.IdentityReference built_in_users = new System.Security.Principal.SecurityIdentifier(BUILTIN_USERS_SID);
                ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(built_in_users, 
                                                                                        System.Security.AccessControl.FileSystemRights.ReadAndExecute, 
                                                                                        System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, 
                                                                                        System.Security.AccessControl.PropagationFlags.None, 
                                                                                        System.Security.AccessControl.AccessControlType.Allow));
            }

            return ds;
            
        }

        /// <summary>
        /// Return the ACL for the Authentication Service web site
        /// </summary>
        private static System.Security.AccessControl.DirectorySecurity getAuthWebSiteACL()
        {
            // On OS versions where the check fails, this yields Administrators plus the two read
            // rules added below.
            System.Security.AccessControl.DirectorySecurity ds = getProgramFilesACL();

            // Network services, read and execute
            System.Security.Principal.IdentityReference network_service = new System.Security.Principal.SecurityIdentifier(DirectorySecurity.NETWORK_SERVICE_SID);
            // Both accounts get read and execute only, inherited the same way as the base rules.
            ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(network_service, 
                                                                                    System.Security.AccessControl.FileSystemRights.ReadAndExecute, 
                                                                                    System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, 
                                                                                    System.Security.AccessControl.PropagationFlags.None, 
                                                                                    System.Security.AccessControl.AccessControlType.Allow));

            System.Security.Principal.IdentityReference authenticated_users = new System.Security.Principal.SecurityIdentifier(DirectorySecurity.AUTHENTICATED_USERS_SID);
            ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(authenticated_users, 
                                                                                    System.Security.AccessControl.FileSystemRights.ReadAndExecute, 
                                                                                    System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, 
                                                                                    System.Security.AccessControl.PropagationFlags.None, 
                                                                                    System.Security.AccessControl.AccessControlType.Allow));

            return ds;
        }
	}
}

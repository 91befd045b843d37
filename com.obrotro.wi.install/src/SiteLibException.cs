/*
 * Declares every site library error kind as a shared SiteLibErrorCode and defines the exception
 * that carries one. The exception also carries the parameters of the error's text. The constructor
 * uses the kind's resource key as the exception message and copies the parameters, so getErrorCode
 * and getParams answer from the stored kind and copy. Kinds are compared as these shared
 * instances, so new ones belong here as further fields.
 */
namespace com.obrotro.wi.install
{
	/// <summary>
	/// An error of the site library. Its message is the resource key of the error text, its
	/// parameters fill that text's {0}, {1}, ... and its error code is the tool's exit code.
	/// </summary>
	public class SiteLibException : java.lang.Exception
	{
		/// <summary>
		/// No two fields here share an exit code, so the exit code alone identifies which field
		/// caused the run to end.
		/// </summary>
		public static readonly SiteLibErrorCode INVALID_OPTION = new SiteLibErrorCode("InvalidOption", 1);
		public static readonly SiteLibErrorCode MUST_HAVE_SINGLE_OPTION = new SiteLibErrorCode("MustHaveSingleOption", 2);
		public static readonly SiteLibErrorCode INVALID_SITE_DEFINITION = new SiteLibErrorCode("InvalidSiteDefinition", 3);
		public static readonly SiteLibErrorCode INVALID_SITE_DEFINITION_PAIR = new SiteLibErrorCode("InvalidSiteDefinitionPair", 4);
		public static readonly SiteLibErrorCode INVALID_IIS_LOCATION = new SiteLibErrorCode("InvalidIISLocation", 5);
		public static readonly SiteLibErrorCode INVALID_SERVER_AND_PORT = new SiteLibErrorCode("InvalidServerAndPort", 6);
		public static readonly SiteLibErrorCode INVALID_PORT = new SiteLibErrorCode("InvalidPort", 7);
		public static readonly SiteLibErrorCode INVALID_FILE_PATH = new SiteLibErrorCode("InvalidFilePath", 8);
		public static readonly SiteLibErrorCode INVALID_CLIENT_CD = new SiteLibErrorCode("InvalidClientCD", 9);
		public static readonly SiteLibErrorCode DIFFERING_PORTS_IN_FARM = new SiteLibErrorCode("DifferingPortsInFarm", 10);
		public static readonly SiteLibErrorCode SITE_ALREADY_EXISTS = new SiteLibErrorCode("SiteAlreadyExists", 11);
		public static readonly SiteLibErrorCode SITE_WITHIN_SITE_ERROR = new SiteLibErrorCode("SiteWithinSiteError", 12);
		public static readonly SiteLibErrorCode INVALID_AUTH_POINT = new SiteLibErrorCode("InvalidAuthPoint", 13);
		public static readonly SiteLibErrorCode INVALID_APP_ACCESS_METHODS = new SiteLibErrorCode("InvalidAppAccessMethods", 14);
		public static readonly SiteLibErrorCode MALFORMED_ADFS_RETURN_URL = new SiteLibErrorCode("MalformedADFSReturnURL", 15);
		public static readonly SiteLibErrorCode MALFORMED_ADFS_COOKIE_PATH = new SiteLibErrorCode("MalformedADFSCookiePath", 16);
		public static readonly SiteLibErrorCode INVALID_PROTOCOL = new SiteLibErrorCode("InvalidProtocol", 17);
		public static readonly SiteLibErrorCode MALFORMED_ADFS_URL = new SiteLibErrorCode("MalformedADFSURL", 18);
		/// <summary>
		/// The sequence skips 19 here; SETUP_DISPLAY_HELP_AND_QUIT below takes it.
		/// </summary>
		public static readonly SiteLibErrorCode IO_ERROR = new SiteLibErrorCode("IOError", 20);
		public static readonly SiteLibErrorCode CONF_BACKUP_FAILED = new SiteLibErrorCode("ConfBackupFailed", 21);
		public static readonly SiteLibErrorCode CONF_COPY_FAILED = new SiteLibErrorCode("ConfCopyFailed", 22);
		public static readonly SiteLibErrorCode CONF_UPGRADE_FAILED = new SiteLibErrorCode("ConfUpgradeFailed", 23);
		public static readonly SiteLibErrorCode CUSTOMIZATION_FAILED = new SiteLibErrorCode("CustomizationFailed", 24);
		public static readonly SiteLibErrorCode FILE_SECURING_FAILED = new SiteLibErrorCode("FileSecuringFailed", 25);
		public static readonly SiteLibErrorCode CANNOT_UPDATE_REGISTRY = new SiteLibErrorCode("CannotUpdateRegistry", 26);
		public static readonly SiteLibErrorCode IIS_SETUP_FAILED = new SiteLibErrorCode("IISSetupFailed", 27);
		public static readonly SiteLibErrorCode IIS_NO_ADFS = new SiteLibErrorCode("IISNoADFS", 28);
		public static readonly SiteLibErrorCode NO_SSL_BINDING = new SiteLibErrorCode("NoSSLBinding", 29);
		public static readonly SiteLibErrorCode NO_IIS_6_COMPATIBILITY = new SiteLibErrorCode("NoIIS6Compatibility", 30);
		public static readonly SiteLibErrorCode EXEC_FAILED = new SiteLibErrorCode("ExecFailed", 31);
		public static readonly SiteLibErrorCode EVENT_SOURCE_CREATE_FAILED = new SiteLibErrorCode("EventSourceCreateFailed", 32);
		public static readonly SiteLibErrorCode AG_CONFIG_FAILED = new SiteLibErrorCode("AGConfigFailed", 33);
		public static readonly SiteLibErrorCode AG_NO_CERT_FOUND = new SiteLibErrorCode("AGNoCertFound", 34);
		public static readonly SiteLibErrorCode PTS_STARTUP_FAILED = new SiteLibErrorCode("PTSStartupFailed", 35);
		public static readonly SiteLibErrorCode REMOTE_SITE_TOOL_FAILED = new SiteLibErrorCode("RemoteSiteToolFailed", 36);
		public static readonly SiteLibErrorCode MMC3_NOT_INSTALLED = new SiteLibErrorCode("MMC3NotInstalled", 37);
		public static readonly SiteLibErrorCode MSI_INSTALLATION_FAILED2 = new SiteLibErrorCode("MSIInstallationFailed2", 38);
		/// <summary>
		/// Declared as SiteLibErrorCode but built as SiteLibErrorCodeS, so only a runtime type test
		/// shows it is the silent kind. Its message key differs from MSI_INSTALLATION_FAILED2's,
		/// and so does its exit code, 39 against 38.
		/// </summary>
		public static readonly SiteLibErrorCode MSI_INSTALLATION_FAILED_SILENT = new SiteLibErrorCodeS("MSIInstallationFailed", 39);
		public static readonly SiteLibErrorCode CANCELLED = new SiteLibErrorCode("Cancelled", 40);
		public static readonly SiteLibErrorCode INSUFFICIENT_INSTALL_PRIVILEGES = new SiteLibErrorCode("InsufficientInstallPrivileges", 41);
		/// <summary>
		/// Also built as the silent kind, and fills the gap at exit code 19.
		/// </summary>
		public static readonly SiteLibErrorCode SETUP_DISPLAY_HELP_AND_QUIT = new SiteLibErrorCodeS("SetupHelpOption", 19);
		/// <summary>
		/// These last four codes, 252 to 255, sit apart from the sequential ones above.
		/// </summary>
		public static readonly SiteLibErrorCode ASPDOTNET_NOT_INSTALLED = new SiteLibErrorCode("AspDotNetNotInstalled", 252);
		public static readonly SiteLibErrorCode INSUFFICIENT_PRIVILEGES = new SiteLibErrorCode("InsufficientPrivileges", 253);
		public static readonly SiteLibErrorCode IIS_NOT_INSTALLED = new SiteLibErrorCode("IISNotInstalled", 254);
		public static readonly SiteLibErrorCode INTERNAL_ERROR = new SiteLibErrorCode("InternalError", 255);

		public readonly SiteLibErrorCode errType;
		public readonly System.String[] errParams;

		/// <summary>
		/// The params keyword gives an empty array when no parameters are passed, so Length is then
		/// 0 and errParams is empty. A null errType throws at errType.errorString, before any field
		/// is set.
		/// </summary>
		public SiteLibException(SiteLibErrorCode errType, params System.String[] errParams) : base(errType.errorString)
		{
			this.errType = errType;
			// Copies into a new array, so later writes to the caller's array do not change the
			// exception.
			this.errParams = new System.String[errParams.Length];
			for (int i = 0; i < errParams.Length; i++)
			{
				// A null parameter is stored as the text "null", so formatting and the Join in
				// ToString never meet null. For example, (INVALID_PORT, null) stores ["null"].
				this.errParams[i] = errParams[i] ?? "null";
			}
		}

		public virtual int getErrorCode()
		{
			return errType.exitCode;
		}

		public virtual System.String[] getParams()
		{
			// Returns the stored array itself, not a copy, so a caller's writes to it show up in
			// ToString.
			return errParams;
		}

		public override System.String ToString()
		{
			// For example, new SiteLibException(INVALID_PORT, "0") gives "SiteLibException
			// InvalidPort (7): 0", then a line break and the stack trace. Before the exception is
			// thrown, StackTrace is null and adds nothing.
			return "SiteLibException " + errType + ": " + System.String.Join(", ", errParams) + System.Environment.NewLine + StackTrace;
		}
	}
}

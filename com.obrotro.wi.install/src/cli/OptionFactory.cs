using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.cli.stringparser;
using com.obrotro.wi.install.warn;
using System;
using System.IO;

namespace com.obrotro.wi.install.cli
{
	/// <summary>An OptionFactory is capable of parsing an incoming String array into
	/// the corresponding Option instance, thereby masking the need for other classes
	/// to know about the syntax for a particular Option.</summary>
	/// <seealso cref="Option">
	/// </seealso>
	public class OptionFactory
	{
		public const string FLAG_CREATE = "c";
		public const string FLAG_CLIENT_CD = "e";
		public const string FLAG_LOG = "g";
		public const string FLAG_LOG_APPEND = "G";
		public const string FLAG_LOG_VERBOSE = "v";
		public const string FLAG_LOG_VERBOSE_APPEND = "V";
		public const string FLAG_HELP = "h";
		public const string FLAG_HELP2 = "?";
		public const string FLAG_LANGUAGE = "l";
		public const string FLAG_QUIET = "q";
		public const string FLAG_FROM_SETUP = "fromsetup";
		public const string FLAG_INFO = "i";
        public const string FLAG_IIS_ENUM = "iis";
		public const string FLAG_MODIFY = "m";
		public const string FLAG_CHANGE = "n";
		public const string FLAG_REMOVE = "r";
		public const string FLAG_UNINSTALL = "u";
		public const string FLAG_URL_GUESS = "url";
		public const string FLAG_WRITE_EXTRA_PARAMETERS = "wep";
		public static readonly Warning2 CANNOT_WRITE_LOG_FILE = new Warning2("CannotWriteLogFile");
		public String[] flagPrefixes;
		
		public OptionFactory()
		{
			flagPrefixes = new String[]{"-", "/"};
		}
		
		/// <summary>Get the canonical flag from the incoming argument.
		/// 
		/// This function masks away the flag prefix (we support '/' and '-'),
		/// so that '-c' and '/c' are the same.
		/// 
		/// Returns null if the argument does not start with a flag prefix.
		/// </summary>
		/// <seealso cref="ActionEnvironment.getOptionFactory">
		/// </seealso>
		public virtual System.String getCanonicalFlag(System.String arg)
		{
			System.String flag = null;
			
			// The argument is trimmed before matching, so " -c" is a flag too. A null argument
			// would throw here.
			arg = arg.Trim();
			
			// Where paths start with '/' (Mono on Unix), an argument such as "/tmp/x.log" is a path,
			// not a flag.
			if (System.IO.Path.DirectorySeparatorChar == '/' && arg.StartsWith("/") && arg.IndexOfAny(new char[] { '/', '\\' }, 1) != -1)
				return null;
			
			// Go through each prefix to see if we have a flag
			for (int i = 0; i < flagPrefixes.Length; i++)
			{
				// The loop does not stop at the first match. A later prefix that also matches
				// would overwrite the flag, so each prefix must not be a prefix of another.
				if (arg.StartsWith(flagPrefixes[i]))
				{
					// Only the prefix is stripped. A lone "-" or "/" yields an empty flag, not
					// null, so it still counts as a flag.
					flag = arg.Substring(flagPrefixes[i].Length);
				}
			}
			
			return flag;
		}
		
		/// <summary>Get the parameter for a flag.
		/// 
		/// This incoming array and argIdx tell this function where the flag for the parameter is.
		/// (Supports multi-word parameters (e.g. -Op "Explicit SmartCard" ))
		/// </summary>
		public virtual System.String getParameter(System.String[] args, int argIdx)
		{
			int paramStartIdx = argIdx + 1;
			int i;
			
			// Every argument after the flag up to the next flag-prefixed argument, or the end of
			// args, belongs to this parameter. For example, with args {"-c", "a", "b", "-q"} and
			// argIdx 0, this stops with i == 2.
			for (i = 0; paramStartIdx + i < args.Length && getCanonicalFlag(args[paramStartIdx + i]) == null; i++)
			{
			}
			
			// A flag that needs a parameter but is followed directly by another flag, or by
			// nothing, is rejected.
			if (i == 0)
			{
				throw new SiteLibException(SiteLibException.INVALID_OPTION, args[argIdx]);
			}
			
			System.Text.StringBuilder paramSB = new System.Text.StringBuilder();
			// The collected words are joined with single spaces, so {"a", "b"} becomes "a b".
			// Spacing inside one argument is kept as it is.
			for (int x = paramStartIdx; x < (paramStartIdx + i); x++)
			{
				paramSB.Append(args[x]);
				if (x < (paramStartIdx + i) - 1)
				{
					paramSB.Append(" ");
				}
			}
			
			return paramSB.ToString();
		}
		
		/// <summary>Get the {@link Option} instance for the option/flag at index idx in the incoming
		/// arguments array. </p>
		/// 
		/// Return null if no option is found starting at the index.
		/// </summary>
		public virtual Option getOption(System.String[] args, int idx, ActionEnvironment actEnv)
		{
			SiteDefinitionFactory siteDefFactory = actEnv.getSiteDefFactory();
			Option option = null;
			System.String canonicalFlag;
			
			canonicalFlag = getCanonicalFlag(args[idx]);
			
			// An argument that is not a flag, such as a parameter word, yields no option. This
			// lets the caller try getOption at every index without skipping parameters.
			if (canonicalFlag == null)
				return null;
			
			// Create
			if (System.Convert.ToString(canonicalFlag).Equals(FLAG_CREATE))
			{
				System.String siteLibXML = getParameter(args, idx);
				System.String optionFlag = FLAG_CREATE;
				SiteDefinition siteDef = siteDefFactory.getSiteDefinition(siteLibXML, optionFlag);
				// Create and modify check their destinations against the registered sites while
				// parsing. Remove does not, because its target already exists.
				siteDef.ensureSiteDestinationsAreValid();
				option = new SiteOption(optionFlag, siteDef);
				actEnv.setInteractive(false);
			}
			
			// from setup?
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_FROM_SETUP))
			{
				// This only swaps the process-wide reporters and returns null. Whether it comes
				// before or after the other flags decides which reporters their warnings go
				// through.
				ErrorReporter.setErrorReporter(new SetupErrorReporter());
				Warner.setWarner(new SetupWarner());
			}
			// help
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_HELP) || System.Convert.ToString(canonicalFlag).Equals(FLAG_HELP2))
			{
				option = new HelpOption();
			}
			
			// Info
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_INFO))
			{
				option = new InfoOption();
			}
            
            // Enum IIS
            else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_IIS_ENUM))
            {
                option = new IISEnumOption();
            }
			
			// Modify
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_MODIFY) || System.Convert.ToString(canonicalFlag).Equals(FLAG_CHANGE))
			{
				System.String siteLibXML = getParameter(args, idx);
				// The flag keeps whichever of "m" or "n" was given, so later code can still tell
				// the two apart.
				System.String optionFlag = canonicalFlag;
				SiteDefinition siteDef = siteDefFactory.getSiteDefinition(siteLibXML, optionFlag);
				siteDef.ensureSiteDestinationsAreValid();
				option = new SiteOption(optionFlag, siteDef);
				actEnv.setInteractive(false);
			}
			
			// Remove
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_REMOVE))
			{
				System.String siteLibXML = getParameter(args, idx);
				System.String optionFlag = FLAG_REMOVE;
				SiteDefinition siteDef = siteDefFactory.getSiteDefinition(siteLibXML, optionFlag);
				option = new SiteOption(optionFlag, siteDef);
				actEnv.setInteractive(false);
			}
			
			// Uninstall
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_UNINSTALL))
			{
				option = new UninstallOption();
			}
						
			// Guess the URL
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_URL_GUESS))
			{
				System.String websiteLocationPath = getParameter(args, idx);
				IISLocation iisLocation = new IISLocation(websiteLocationPath);
				option = new URLGuessOption(iisLocation);
			}
			
			// Write extra parameters
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_WRITE_EXTRA_PARAMETERS))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Every remaining argument is consumed, whatever its prefix, except lone "-"
				// entries. A trailing space can be left when the final argument is "-".
				for (int i = idx + 1; i < args.Length; i++)
				{
					if (!System.Convert.ToString(args[i]).Equals("-"))
					{
						sb.Append(args[i]);
						if (i < args.Length - 1)
						{
							sb.Append(" ");
						}
					}
				}
				option = new WriteExtraParametersOption(sb.ToString());
			}
			
			// Client Discovery
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_CLIENT_CD))
			{
				System.String url = getParameter(args, idx);
				option = new ClientCDOption(url);
				actEnv.setInteractive(false);
			}
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_LOG))
			{
				// The four log flags differ only in whether the file is appended to (G, V) and
				// whether the severity is raised to INFO (v, V). An unusable path is an error. A
				// file that cannot be opened only produces a warning.
				System.String logFile = getParameter(args, idx);
				if (!Util.isValidFilePath(logFile))
				{
					throw new SiteLibException(SiteLibException.INVALID_FILE_PATH, logFile);
				}
				
				// set the log file
				try
				{
					Logger.getLogger().setLogFile(logFile, false);
				}
				catch (java.io.IOException e)
				{
					Warner.getWarner().warn(actEnv, CANNOT_WRITE_LOG_FILE, logFile, e.getMessage());
				}
			}
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_LOG_APPEND))
			{
				System.String logFile = getParameter(args, idx);
				if (!Util.isValidFilePath(logFile))
				{
					throw new SiteLibException(SiteLibException.INVALID_FILE_PATH, logFile);
				}
				
				// set the log file
				try
				{
					Logger.getLogger().setLogFile(logFile, true);
				}
				catch (java.io.IOException e)
				{
					Warner.getWarner().warn(actEnv, CANNOT_WRITE_LOG_FILE, logFile, e.getMessage());
				}
			}
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_LOG_VERBOSE))
			{
				System.String logFile = getParameter(args, idx);
				if (!Util.isValidFilePath(logFile))
				{
					throw new SiteLibException(SiteLibException.INVALID_FILE_PATH, logFile);
				}
				
				// set the log file
				try
				{
					Logger.getLogger().setLogFile(logFile, false);
				}
				catch (java.io.IOException e)
				{
					Warner.getWarner().warn(actEnv, CANNOT_WRITE_LOG_FILE, logFile, e.getMessage());
				}
				// The severity is raised even when opening the log file failed.
				Logger.getLogger().setMaxSeverity(MessageSeverity.INFO);
			}
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_LOG_VERBOSE_APPEND))
			{
				System.String logFile = getParameter(args, idx);
				if (!Util.isValidFilePath(logFile))
				{
					throw new SiteLibException(SiteLibException.INVALID_FILE_PATH, logFile);
				}
				
				// set the log file
				try
				{
					Logger.getLogger().setLogFile(logFile, true);
				}
				catch (java.io.IOException e)
				{
					Warner.getWarner().warn(actEnv, CANNOT_WRITE_LOG_FILE, logFile, e.getMessage());
				}
				Logger.getLogger().setMaxSeverity(MessageSeverity.INFO);
			}
			
			// Language
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_LANGUAGE))
			{
				System.String culture = getParameter(args, idx);
				bool success = actEnv.setCurrentCulture(culture);
				
				// The language is only marked as set on the command line when the culture was
				// accepted. A rejected culture is ignored without an error.
				if (success)
					actEnv.setLanguageOnCLI(true);
			}
			
			// Quiet
			else if (System.Convert.ToString(canonicalFlag).Equals(FLAG_QUIET))
			{
				option = new QuietOption();
			}
			
			else
			{
				// An unknown flag is rejected here. Text with no prefix has already returned null
				// above.
				throw new SiteLibException(SiteLibException.INVALID_OPTION, args[idx]);
			}
			
			return option;
		}
	}
}

namespace com.obrotro.wi.install
{
	
	
	
	/// <summary>    
	/// Provides methods to manage web sites created by Obrotro Web Interface product.
	/// These Obrotro web sites may be used to launch ICA applications, or to configure
	/// PN agent.    
	/// </summary>
	public class SiteMgr
	{
		/// <summary>    
		///  Main entry point to site library
		/// </summary>
		public static void  main(System.String[] args)
		{
			ActionEnvironment actEnv = new ActionEnvironment(new com.obrotro.wi.install.cli.OptionFactory());
			
			OutputWriter.setOutputWriter(new OutputWriter());
			ErrorReporter.setErrorReporter(new ErrorReporter());
			Warner.setWarner(new Warner());
			int exitcode = doSiteManagement(args, actEnv);
			System.Environment.Exit(exitcode);
		}
		
		/// <summary>    
		///  Called when run from ASC to
		///  1. Set the various outputters to delegate to the ASC's Logger.
		///  2. Call site management procedures.
		/// </summary>
		public virtual int runFromASC(System.String commandLine)
		{
			ActionEnvironment actEnv = new ActionEnvironment(new com.obrotro.wi.install.cli.OptionFactory());
			
			// The outputters are process-wide statics, so a later main or runFromASC call replaces
			// these.
			OutputWriter.setOutputWriter(new ASCOutputWriter());
			ErrorReporter.setErrorReporter(new ASCErrorReporter());
			Warner.setWarner(new ASCWarner());
			
			com.obrotro.wi.install.logging.Logger.getLogger().log(this, "ASC called site management tool with command line " + commandLine, com.obrotro.wi.install.logging.MessageSeverity.INFO);
			// When run from ASC, a failed log write does not dump the log.
			com.obrotro.wi.install.logging.Logger.getLogger().setDumpLogOnWriteFail(false);
			
			actEnv.setRunFromASC(true);
			
			int exitcode = doSiteManagement(com.obrotro.wi.install.cli.stringparser.OptionStringParser.parse(commandLine), actEnv);
			
			// These casts rely on the ASC outputters installed above; they hold only because
			// nothing between here and there replaces the static outputters.
			outputString = ((ASCOutputWriter) OutputWriter.getOutputWriter()).dump();
			errorString = ((ASCErrorReporter) ErrorReporter.getErrorReporter()).dump();
			warningString = ((ASCWarner) Warner.getWarner()).dump();
			
			return exitcode;
		}
		
		/// <summary>
		/// Null until runFromASC has completed.
		/// </summary>
		public virtual System.String getOutputString()
		{
			return outputString;
		}
		
		public virtual System.String getErrorString()
		{
			return errorString;
		}
		
		public virtual System.String getWarningString()
		{
			return warningString;
		}
		
		private static int doSiteManagement(System.String[] args, ActionEnvironment actEnv)
		{
			int retval = 0;
			try
			{
				if (!actEnv.hasSufficientPrivileges())
				{
					throw new SiteLibException(SiteLibException.INSUFFICIENT_PRIVILEGES);
				}
				
				if (!com.obrotro.wi.install.iis.IISUtil.isIISInstalled())
				{
					throw new SiteLibException(SiteLibException.IIS_NOT_INSTALLED);
				}
				
				if (!com.obrotro.wi.install.iis.IISUtil.isAspDotNetInstalled())
				{
					throw new SiteLibException(SiteLibException.ASPDOTNET_NOT_INSTALLED);
				}
				
				// Options are parsed only after the privilege, IIS and ASP.NET checks pass, and
				// sites are processed only when parsing returns zero.
				retval = SiteLibTool.parseOptions(args, actEnv);
				if (retval == 0)
				{
					retval = SiteLibTool.processSites(actEnv);
				}
			}
			catch (System.Exception exc)
			{
				// Any exception, including the SiteLibException thrown by the checks above, is
				// turned into the exit code by the current error reporter.
				retval = ErrorReporter.getErrorReporter().handleError(actEnv, exc);
			}
			// The logger is closed on both the success and the failure path, so this method should
			// run only once per tool invocation.
			com.obrotro.wi.install.logging.Logger.getLogger().close();
			return retval;
		}
		
		private System.String outputString;
		private System.String errorString;
		private System.String warningString;
	}
}

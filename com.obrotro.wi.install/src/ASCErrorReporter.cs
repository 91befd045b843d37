/*
 * Collects error reports in memory. Each displayError call logs the error code with its localized
 * message at error severity. It then appends one escaped line from ASCFormattedReport to a string
 * buffer, and dump returns all lines gathered so far.
 */
using System;
using com.obrotro.wi.install.logging;
namespace com.obrotro.wi.install
{
	public class ASCErrorReporter:ErrorReporter
	{
		private java.io.StringWriter sw;
		private java.io.PrintWriter pw;
		
        public ASCErrorReporter()
		{
			sw = new java.io.StringWriter();
			pw = new java.io.PrintWriter(sw, true);
		}
		
		public  override void  displayError(ActionEnvironment actEnv, SiteLibException sle)
		{
			
			System.String errorMessage = actEnv.getLocalizedErrorMessage(sle);
			System.String logMessage = "Error " + sle.getErrorCode() + " occurred: " + errorMessage;
			Logger.getLogger().log(this, logMessage, MessageSeverity.ERROR);
			
			// Each line is built from the error type's string, the error's parameters and the
			// localized message.
			pw.println(ASCFormattedReport.format(sle.errType.errorString, sle.errParams, errorMessage));
		}
		
		public virtual System.String dump()
		{
			return sw.ToString();
		}
	}
}

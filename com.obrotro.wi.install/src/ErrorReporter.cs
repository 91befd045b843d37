using System;
using System.Diagnostics;
using com.obrotro.wi.install;
using com.obrotro.wi.install.logging;


namespace com.obrotro.wi.install
{
	/// <summary>
	/// Reports installer errors to the console and log. The shared instance is whatever was last
	/// set and is null until then.
	/// </summary>
	public class ErrorReporter
	{
		private static ErrorReporter errorReporter;

		public static void setErrorReporter(ErrorReporter newErrorReporter)
		{
			errorReporter = newErrorReporter;
		}

		public static ErrorReporter getErrorReporter()
		{
			return errorReporter;
		}

		/// <summary>
		/// Tells the user about the displayable error message.
		/// </summary>
		public virtual void displayError(ActionEnvironment actEnv, SiteLibException sle)
		{
			String msg = actEnv.getLocalizedErrorMessage(sle);
			String logMsg = "Error " + sle.getErrorCode().ToString() + " occurred: " + msg;

			Console.Error.WriteLine(msg);
			Logger.getLogger().log(this, logMsg, MessageSeverity.ERROR);
		}

		/// <summary>
		/// Handles an occurred error. The error will be shown to the user only if it
		/// is not an error that should be silent.
		/// </summary>
		public virtual int handleError(ActionEnvironment actEnv, SiteLibException sle)
		{
			// Errors of the silent type are only logged; all others go to the user as well.
			if (sle.errType is SiteLibErrorCodeS)
			{
				Logger.getLogger().log(this, "Silent error "  + sle.getErrorCode().ToString() + " occurred", MessageSeverity.ERROR);
			}
			else
			{
				displayError(actEnv, sle);
			}

			// The stack trace is logged for silent and shown errors alike, and the returned error
			// code serves as the result of the operation.
			Logger.getLogger().logStackTrace(this, sle, MessageSeverity.ERROR);
			return sle.getErrorCode();
		}

		/// <summary>
		/// Handles an occurred error. The error will be shown to the user only if it
		/// is not an error that should be silent.
		/// </summary>
		public virtual int handleError(ActionEnvironment actEnv, System.Exception e)
		{
			if (e is SiteLibException)
			{
				return handleError((ActionEnvironment)actEnv, (SiteLibException)e);
			}
			else
			{
				Logger.getLogger().log(this, "Catching an unhandled System.Exception: " + e.StackTrace, MessageSeverity.ERROR);
				// Other exceptions are wrapped as INTERNAL_ERROR so they go through the same
				// reporting and return a code.
				return handleError(actEnv, new SiteLibException(SiteLibException.INTERNAL_ERROR, e.ToString(), e.StackTrace));
			}
		}
	}
}

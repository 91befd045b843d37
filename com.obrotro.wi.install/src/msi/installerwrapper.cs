using System;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install.msi
{
	/// <summary>
	/// Builds an msiexec command line from an MSI path and a set of properties, runs it and waits
	/// for it to finish, then turns the exit code into success or a SiteLibException.
	/// </summary>
	public class InstallerWrapper
	{
		private String msiFile;
		private java.util.Map properties;
		private const int MSI_SUCCESS = 0;
		private const int MSI_SUCCESS_REBOOT_INITIATED = 1641;
		private const int MSI_SUCCESS_REBOOT_REQUIRED = 3010;
		private const int MSI_USER_EXIT = 1602;
		private const int MSI_FAILURE = 1603;

		public InstallerWrapper()
		{
			properties = new java.util.HashMap();
		}

		public virtual void setCachedMsiFile(String productCode)
		{
			setMsiFile(InstallUtils.getProductInfo(productCode, "LocalPackage"));
		}

		public virtual void setMsiFile(String msiFilePath)
		{
			msiFile = msiFilePath;
		}

		public virtual String getMsiFile()
		{
			return msiFile;
		}

		/// <summary>
		/// Null values are dropped, so they never reach the command line. Adding a name again
		/// replaces its earlier value.
		/// </summary>
		public virtual void addProperty(String propertyName, String propertyValue)
		{
			if (propertyValue != null)
			{
				properties.put(propertyName, propertyValue);
			}
		}

		private String getPropsString()
		{
			var buf = new java.lang.StringBuffer();
			var iter = properties.keySet().iterator();
			while (iter.hasNext())
			{
				String key = (String)iter.next();
				String val = (String)properties.get(key);
				// Quotes inside a property value are doubled for msiexec
				buf.append(key + "=\"" + val.Replace("\"", "\"\"") + "\" ");
			}
			return buf.ToString();
		}

		/// <summary>
		/// run - Runs MSI installer of the encapsulated MSI file
		/// Parameters being passed to msiexec are:
		/// /i "%s" -- Install the MSI file at the given path
		/// /l* "%s" -- Log to the given file (/l*v when logging at INFO level)
		/// /qf or /qn -- Full UI when interactive, silent otherwise
		/// followed by the MSI properties
		/// </summary>
		/// <param name="interactive">true to show the installer UI</param>
		public virtual void run(bool interactive)
		{
			// A temp file is created even when logging is off; the finally block below removes it
			// in both cases.
			String logFilePath = System.IO.Path.GetTempFileName();
			String msiParams = "/i \"" + msiFile + "\"";
			if (Logger.getLogger().loggingEnabled())
			{
				msiParams += " /l*";
				// Verbose logging is added only when INFO is the maximum severity.
				if (Logger.getLogger().getMaxSeverity() == MessageSeverity.INFO)
					msiParams += "v";
				msiParams += " \"" + logFilePath + "\"";
			}
			if (interactive)
				msiParams += " /qf";
			else
				msiParams += " /qn";
			msiParams += " " + getPropsString();
			Logger.getLogger().log(this, "Passing the following parameters to the msiexec process:\n" + msiParams,
								   MessageSeverity.INFO);

			// Defaults to failure so a path without an exit code is never read as success.
			int returnCode = MSI_FAILURE;
			try
			{
				var msiProc = new System.Diagnostics.Process();
				var startInfo = new System.Diagnostics.ProcessStartInfo("msiexec", msiParams);
				msiProc.StartInfo = startInfo;
				msiProc.Start();
				msiProc.WaitForExit();
				returnCode = msiProc.ExitCode;
			}
			catch (Exception ex)
			{
				Logger.getLogger().log(this, "MSI error occurred: " + ex.Message + " at " + ex.StackTrace, MessageSeverity.ERROR);
				throw new SiteLibException(SiteLibException.MSI_INSTALLATION_FAILED_SILENT);
			}
			finally
			{
				// Get the log file, which is not AnsiEncoded
				if (System.IO.File.Exists(logFilePath))
				{
					// Merged before any exit-code check, so the log is kept on failure and on
					// cancel as well.
					Logger.getLogger().includeLogFile(this, logFilePath, "Unicode");
					try
					{
						System.IO.File.Delete(logFilePath);
					}
					catch (Exception ex)
					{
						// Unable to clean up temporary file
					}
				}
			}

			// Now fall into error checking
			if (returnCode == MSI_USER_EXIT)
			{
				Logger.getLogger().log(this, "User cancelled the installation of " + msiFile, MessageSeverity.INFO);
				throw new SiteLibException(SiteLibException.MSI_INSTALLATION_FAILED_SILENT);
			}
			switch (returnCode)
			{
				case MSI_SUCCESS: //no break: installation everything's hunky dory
				case MSI_SUCCESS_REBOOT_INITIATED: //no break: reboota boota!  YEE HAH!
				case MSI_SUCCESS_REBOOT_REQUIRED: //no break: uh oh, looks like we have to reboot 
					return;
				default:
					Logger.getLogger().log(this, "Execution of " + msiFile + " returned error code " + returnCode, MessageSeverity.ERROR);
					// The numeric error code is passed on only for silent runs, since in
					// interactive mode the installer UI has already shown the error.
					if (interactive)
						throw new SiteLibException(SiteLibException.MSI_INSTALLATION_FAILED_SILENT);
					else
						throw new SiteLibException(SiteLibException.MSI_INSTALLATION_FAILED2, "" + returnCode);
			}
		}

		#region java.lang.Object Methods
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		#endregion
	}
}

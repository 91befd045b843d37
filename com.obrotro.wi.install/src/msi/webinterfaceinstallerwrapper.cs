using System;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install.msi
{
	public class WebInterfaceInstallerWrapper : InstallerWrapper
	{
		public WebInterfaceInstallerWrapper()
		{}

		/// <summary>
		/// Adds a site-tool log property, and after the run merges that log and deletes it, even
		/// when the base run throws.
		/// </summary>
		public override void run(bool interactive)
		{
			String logFilePath = System.IO.Path.GetTempFileName();
			// Set up a log file for the server-side setup
			if (Logger.getLogger().loggingEnabled())
			{
				addProperty("SITETOOL_LOG", logFilePath);
			}
			try
			{
				base.run(interactive);
			}
			finally
			{
				// Insert the site tool log into the original log file
				if (System.IO.File.Exists(logFilePath))
				{
					Logger.getLogger().includeLogFile(this, logFilePath);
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
		}
	}
}

using System;
using System.Reflection;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;

namespace com.obrotro.wi.install.remote
{
	/// <summary>
	/// The site management tool of another installed version of the product, found through that
	/// version's registry values "Site Tool Path" and "Site Tool Class" and run as the console
	/// runs it (runFromASC).
	/// </summary>
	public class RemoteSiteTool
	{
		private com.obrotro.wi.util.VersionNumber version;

		public RemoteSiteTool(com.obrotro.wi.util.VersionNumber version)
		{
			this.version = version;
		}

		/// <summary>
		/// Runs the command line; returns the tool's exit code. A tool that cannot be loaded or
		/// called throws SiteLibInvocationException. The outputters of this tool are kept, since
		/// the other tool sets its own.
		/// </summary>
		public virtual int runCommand(String commandLine)
		{
			String keyName = RegistryUtil.LM_WI_KEY + "\\" + version;
			String path = null;
			OutputWriter outputWriter = OutputWriter.getOutputWriter();
			ErrorReporter errorReporter = ErrorReporter.getErrorReporter();
			Warner warner = Warner.getWarner();
			try
			{
				path = RegistryUtil.getValue(keyName, "Site Tool Path");
				Type tool = Assembly.LoadFrom(path).GetType(RegistryUtil.getValue(keyName, "Site Tool Class"), true);
				Object instance = Activator.CreateInstance(tool);
				Logger.getLogger().log(this, "Running site tool " + path + " " + commandLine, MessageSeverity.INFO);
				return (int) tool.InvokeMember("runFromASC", BindingFlags.InvokeMethod, null, instance, new Object[] { commandLine });
			}
			catch (Exception e)
			{
				throw new SiteLibInvocationException(version, path, e);
			}
			finally
			{
				OutputWriter.setOutputWriter(outputWriter);
				ErrorReporter.setErrorReporter(errorReporter);
				Warner.setWarner(warner);
			}
		}
	}
}

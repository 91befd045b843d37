using System;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.msi;

namespace com.obrotro.wi.install
{
	public partial class Setup
	{
		/// <summary>
		/// The installer component of the management console's snap-in.
		/// </summary>
		private const string ASC_COMPONENT ="{6FE08D69-F571-4584-BE1A-839492E6D5EF}";

		/// <summary>
		/// Starts the management console on the installed snap-in and returns without waiting. The
		/// product is installed by now, so a console that cannot start is only logged.
		/// </summary>
		private static void launchASC()
		{
			String snapIn = InstallUtils.getComponentPath(InstallUtils.WI_PRODUCT_CODE, ASC_COMPONENT);
			try
			{
				System.Diagnostics.Process.Start("mmc", "\"" + snapIn + "\"");
			}
			catch (Exception e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof(Setup)), String.Format(Util.getString("ASCLaunchFailed"), e.Message), MessageSeverity.WARNING);
			}
		}
	}
}

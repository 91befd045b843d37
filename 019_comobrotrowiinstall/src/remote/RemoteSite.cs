using System;
using com.obrotro.wi.install.registry;

namespace com.obrotro.wi.install.remote
{
	/// <summary>
	/// A registered site whose configuration is held by a remote configuration server.
	/// NOTE (issue 5): only the shape is here; the upgrade of remote sites belongs to issue 6.
	/// </summary>
	public class RemoteSite
	{
		public static bool isRemoteSite(RegisteredSite site)
		{
			throw notWritten("isRemoteSite");
		}

		public static bool isConfigAvailable(RegisteredSite site)
		{
			throw notWritten("isConfigAvailable");
		}

		public static void saveConfigFilesTo(RegisteredSite site, String backupLocation)
		{
			throw notWritten("saveConfigFilesTo");
		}

		private static SiteLibException notWritten(String member)
		{
			return new SiteLibException(SiteLibException.INTERNAL_ERROR, "RemoteSite." + member, "not available yet");
		}
	}
}

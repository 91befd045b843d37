using System;

namespace Obrotro.WI.ConfigManagement
{
	/// <summary>
	/// This class abstracts the specific implementation from the API user application.
	/// Provides access to the version of the Local Sitemanager (to be)installed.
	/// </summary>
	public class LocalSiteManagerVersion
	{
		/// <summary>
		/// Only the major and minor parts are exposed, giving "5.3" for this value.
		/// </summary>
		private const string FULL_VERSION_STRING = "5.3.0.34";

		private static Version fullVersion;

		static LocalSiteManagerVersion()
		{
			fullVersion	= new Version(FULL_VERSION_STRING);
		}

		public static string MajorMinorVersion
		{
			get
			{
				return fullVersion.Major + "." + fullVersion.Minor;
			}
		}
	}
}

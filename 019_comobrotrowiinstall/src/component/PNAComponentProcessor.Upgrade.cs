using System;
using File = java.io.File;

namespace com.obrotro.wi.install.component
{
	public partial class PNAComponentProcessor
	{
		/// <summary>
		/// NOTE (issue 5): upgrading an old PNA configuration file is a site operation of issue 6.
		/// </summary>
		private void upgradePNAConfFile(ActionEnvironment actEnv, File oldConfFile, bool isMainConfigFile, String sitePath)
		{
			throw notWritten("upgradePNAConfFile");
		}
	}
}

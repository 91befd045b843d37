/*
 * Configures the DAC-prefixed web UI site in IIS, and on install adds smartcard login settings to
 * one page after the base setup.
 */
using System;
using System.IO;
using Microsoft.Win32;
using File = System.IO.File;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
namespace com.obrotro.wi.install.component
{
	public class LIDComponentProcessor : WebUIComponentProcessor
	{
		public const string LID_FIELD_PREFIX = "DAC";

		public LIDComponentProcessor(String siteDefType, SiteDefinition siteDef)
			: base(siteDefType, siteDef)
		{
		}

		public override String getFieldPrefix()
		{
			return LID_FIELD_PREFIX;
		}

		public override void setupSiteInIIS(ActionEnvironment actEnv, IISLocation loc, String path, bool install)
		{
			// The base setup runs first, so the settings applied below to the login page go on top
			// of the web app it creates.
			base.setupSiteInIIS(actEnv, loc, path, install);

			if (install)
			{
				IISObject obj = IISObject.get("IIsWebFile",new IISLocation(loc,"auth/smartcardlogin.aspx"));
				setCertificateLoginSSLFlags(obj);
				// This is written after the SSL flags and sets AuthFlags to 0, which clears every
				// authentication bit for this one file.
				obj.setPropertyValue("AuthFlags", (int)0);

			}
		}
	}
}

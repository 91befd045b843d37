using System;

namespace com.obrotro.wi.install.iis
{
	/// <summary>
	/// An IIS object that runs and has a state: a web server (site) or an application pool.
	/// </summary>
	public abstract class IISService : IISObject
	{
		public const String BASE_MONIKER = IISObject.WEB_SERVICE_MONIKER;
		public const String APP_POOLS_MONIKER = IISObject.WEB_SERVICE_MONIKER + "/AppPools";
		public const String CLASS_WEB_SERVER = "IIsWebServer";

		protected IISService(String adsPath) : base(adsPath)
		{
		}

		/// <summary>
		/// The raw state: 2 running, 4 stopped (ServerState / AppPoolState).
		/// </summary>
		public abstract int getServiceStatus();
	}
}

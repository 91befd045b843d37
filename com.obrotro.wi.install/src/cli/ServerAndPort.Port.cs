using System;

namespace com.obrotro.wi.install.cli
{
	public partial class ServerAndPort
	{
		/// <summary>
		/// A port is a whole number from 1 to 65535.
		/// </summary>
		public static int validatePort(System.String portStr)
		{
			int port;
			if (!Int32.TryParse(portStr, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
				throw new SiteLibException(SiteLibException.INVALID_PORT, portStr);
			return port;
		}
	}
}

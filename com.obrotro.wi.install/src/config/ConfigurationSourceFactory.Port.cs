using System;

namespace com.obrotro.wi.install.config
{
	public partial class ConfigurationSourceFactory
	{
		/// <summary>
		/// A port is a whole number from 1 to 65535; anything else is an illegal argument.
		/// </summary>
		private static int parsePortNumber(String portStr)
		{
			int port;
			if (!Int32.TryParse(portStr, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
			{
				throw new java.lang.IllegalArgumentException("Invalid port number: " + portStr);
			}
			return port;
		}
	}
}

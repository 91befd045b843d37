using System;
using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.ConfigModel
{
	/// <summary>
	/// One XML server of a farm: its address and how the XML service is reached. A new connection
	/// uses HTTP on port 80, with SSL relay port 443.
	/// </summary>
	public class MPSConnectionConfig
	{
		internal const int defaultPort = 80;
		internal const int defaultSSLRelayPort = 443;
		internal const XMLServiceTransport defaultTransport = XMLServiceTransport.HTTP;

		public MPSConnectionConfig(string address)
		{
			Address = address;
			Port = defaultPort;
			SSLRelayPort = defaultSSLRelayPort;
			Transport = defaultTransport;
		}

		/// <summary>
		/// Copies every setting of another connection.
		/// </summary>
		public MPSConnectionConfig(MPSConnectionConfig other)
		{
			Address = other.Address;
			Port = other.Port;
			SSLRelayPort = other.SSLRelayPort;
			Transport = other.Transport;
		}

		public string Address
		{
			get;
			set;
		}

		public int Port
		{
			get;
			set;
		}

		public int SSLRelayPort
		{
			get;
			set;
		}

		public XMLServiceTransport Transport
		{
			get;
			set;
		}
	}
}

namespace Obrotro.WI.ConfigModel.Routing.Server
{
	using System;

	/// <summary >
	/// Represents a service address, which consists of a host name and/or a port number.
	/// Host names can be host names, or dotted-decimal IPv6 or IPv4 addresses.
	/// </summary>
	public class ServiceAddress
	{

		/// <summary >A constant `none' value to be used as a host with host unspecified.</summary>
		public const string HOST_UNSPECIFIED = null;

		/// <summary >A constant `none' value to be used as a host with port unspecified.</summary>
		public const int PORT_UNSPECIFIED = 0;
		
		#region Constructors

		/// <summary>Constructs a service address with no host but with the specified
		/// port.</summary>
		/// <param name="port">The port component of the service address.</param>
		public ServiceAddress( int port )
			: this(null, port)
		{
		}

		/// <summary >Constructs a service address with the specified host but with no port.
		///</summary>
		/// <param name="host">The host component of the service address.</param>
		public ServiceAddress( string host )
			: this(host, PORT_UNSPECIFIED)
		{
		}

		/// <summary >Constructs a service address for the specified host and
		/// port.
		///</summary>
		/// <param name="port">The port component of the service address.</param>
		/// <param name="host">The host component of the service address.</param>
		///  <exception cref="System.ArgumentException">Thrown if the host
		///is an empty string.</exception>
		public ServiceAddress( string host, int port )
		{
			// Null means the host is unspecified and is allowed; only an empty string is rejected.
			if (host != null && host.Length == 0)
			{
				throw new ArgumentException("Host must be non-empty");
			}
			Host = host;
			Port = port;
		}
		#endregion
		#region Service address values
		
		/// <summary >
		/// The host component of the service address. If the host is unspecified, then this
		/// will be 'ServiceAddress.HOST_UNSPECIFIED'.
		/// </summary>
		public virtual string Host { get; private set; }

		/// <summary >The port component of the service address.
		/// If the port is unspecified, then this will be ServiceAddress.PORT_UNSPECIFIED.
		///</summary>
		public virtual int Port { get; private set; }

		#endregion
		
		/// <summary>
		/// Represents this service address as a string
		/// </summary>
		/// <returns>
		/// A string representing a service address, in the form host:port if the host is specified,
		/// and simply :port if the host is unspecified.
		/// </returns>>
		public override string ToString()
		{
			string host = Host;
            // Example: host "gw", port 443 gives "gw:443"; port 0 gives just "gw"; no host and
            // port 8080 gives ":8080".
            string port = Port == PORT_UNSPECIFIED ? string.Empty : ":" + Port;
			return host + port;
		}
	}
}

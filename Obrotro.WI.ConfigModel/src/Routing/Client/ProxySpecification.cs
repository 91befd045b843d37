namespace Obrotro.WI.ConfigModel.Routing.Client
{
	using System;
	using Obrotro.WI.ConfigModel.Routing.Server;

	/// <summary>
	/// Represents a proxy type together with the service address the proxy
	/// uses, where the type requires one.
	/// </summary>
	public class ProxySpecification
	{
		#region Constructors

		/// <summary>Constructs an hostless, portless proxy specification of a given type.</summary>
		/// <param name="type">The type for the new proxy specification.</param>
		public ProxySpecification( ProxyType type )
			: this(type, null)
		{
		}

		/// <summary>Creates a proxy specification with a particular type
		/// and service address.</summary>
		public ProxySpecification( ProxyType type, ServiceAddress address )
		{
			// type is set before Address, because the Address setter validates against the type.
			this.type = type;
			this.Address = address;
		}

		internal static bool RequiresAddress( ProxyType type )
		{
			// Any ProxyType outside these six values throws, so adding an enum member needs a case
			// here.
			if ( type == ProxyType.NONE || type == ProxyType.AUTO || type == ProxyType.CLIENT || type == ProxyType.WPADAUTO)
			{
				return false;
			}
			else if ( type == ProxyType.SOCKS || type == ProxyType.HTTPS)
			{
				return true;
			}
			else
			{
				throw new ArgumentException("Unrecognised proxy type " + type);
			}
		}

		#endregion

		#region Type-level specification

		/// <summary>
		/// The proxy type of this particular proxy specification.
		/// </summary>
		public ProxyType Type {
			get {
				return type;
			}
		}

		#endregion

		#region Address-level specification

		/// <summary>
		/// The service address to use if the proxy requires a service address and
		/// port.  If the proxy is one which doesn't require an explicit service address
		/// (NONE, AUTO, CLIENT and WPADAUTO), then the service address must be set to null.
		/// </summary>
		public ServiceAddress Address {
			get {
				return address;
			}
			set {
				if (RequiresAddress(type))
				{
					// An address-requiring type also needs a host; a port alone is not enough.
					if ((value == null) || (value.Host == null))
					{
						throw new ArgumentException("No address specified for proxy type " + type);
					}
				}
				else
				{
					// Address-free types must carry no address at all, so every specification
					// stays consistent with RequiresAddress.
					if (value != null)
						throw new ArgumentException("Address specified for proxy type " + type);
				}
				address = value;
			}
		}

		/// <summary>Creates a service address with no port defined.</summary>
		/// <param name="host">The host component for the new service address.</param>
		public ServiceAddress CreateServiceAddress( string host )
		{
			return new ServiceAddress(host);
		}

		/// <summary>Creates a service address for a specified host and port.</summary>
		/// <param name="host">The host component for the new service address.</param>
		/// <param name="port">The port for the new service address.</param>
		public ServiceAddress CreateServiceAddress( string host, int port )
		{
			return new ServiceAddress(host, port);
		}

		#endregion

		/// <summary>Summarises the proxy specification as a string.</summary>
		/// <returns>A new string summarising the proxy specification.</returns>
		public override string ToString()
		{
			string s = "";

			if (!RequiresAddress(type))
			{
				switch (type)
				{
					case (ProxyType.AUTO):
						s = "Auto";
						break;
					case (ProxyType.CLIENT):
						s = "Client";
						break;
					case (ProxyType.NONE):
						s = "None";
						break;
					case (ProxyType.WPADAUTO):
						s = "WpadAuto";
						break;
				}

				// "-" stands in for the address, so every summary has two comma-separated fields,
				// for example "Auto,-".
				s += ",-";
			}
			else
			{
				switch (type)
				{
					case (ProxyType.HTTPS):
						s = "HTTPS";
						break;
					case (ProxyType.SOCKS):
						s = "Socks";
						break;
				}

				// For address types the address is never null, as the setter guarantees, giving
				// for example "HTTPS,proxy:8080".
				s += ("," + this.address.ToString());
			}
			return s;
		}

		private ProxyType type = ProxyType.AUTO;
		private ServiceAddress address;
	}
}

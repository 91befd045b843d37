namespace Obrotro.WI.ConfigModel.Routing.Client
{
	using System;
	using System.Collections;

	using Obrotro.WI.ConfigModel.Routing.Server;

	/// <summary>
	/// The set of rules controlling the behaviour of the client proxy.
	/// The client proxy is required in order to route requests to PS /
	/// XenApp Web Services for Sites when the sites are in disparate
	/// crossdomains from the client computer.  It is also required
	/// in the case of HTTPS communications were the client computer
	/// requires a user's system proxy settings in order to make
	/// the connection.
	/// These rules control the behaviour of the proxy and are consulted
	/// every time a Web Services for Sites request is made.
	/// </summary>
	public class ClientProxyPolicy
	{
		#region Constructors

		/// <summary>
		/// With no rules, every request falls through to the AUTO default.
		/// </summary>
		void InitBlock()
		{
			// All sites go directly
			defaultProxySpec = new ProxySpecification(ProxyType.AUTO);
			rules = new ArrayList();
		}

		/// <summary>Constructs a default proxy policy.</summary>
		public ClientProxyPolicy()
		{
			InitBlock();
		}

		#endregion

		#region Operations

		/// <summary>Creates a proxy specification of a given type which specifies no host.</summary>
		/// <param name="type">The type for the new proxy specification.</param>
		public ProxySpecification CreateProxySpecification( ProxyType type )
		{
			return new ProxySpecification( type );
		}

		/// <summary>Creates a proxy specification of a given type for a specified
		/// host.  The host is only used if the proxy type requires an address.</summary>
		/// <param name="type">The type for the new proxy specification.</param>
		/// <param name="host">The string specifying host component of the specification</param>
		/// <exception cref="System.ArgumentException">Thrown when the host is not a valid host string.</exception>
		public ProxySpecification CreateProxySpecification( ProxyType type, string host )
		{
			// For types that take no address the host is ignored, so an invalid host throws only
			// for SOCKS and HTTPS.
			if (ProxySpecification.RequiresAddress(type))
			{
				// ServiceAddress rejects an empty host; a null host is then rejected by the
				// ProxySpecification address check.
				return new ProxySpecification(type, new ServiceAddress(host));
			}
			else
			{
				return new ProxySpecification(type);
			}
		}

		/// <summary>Creates a proxy specification of a given type for a specified
		/// host and port.  The host and port are only used if the proxy type
		/// requires an address.</summary>
		/// <param name="type">The type for the new proxy specification.</param>
		/// <param name="host">The string specifying host component of the specification</param>
		/// <param name="port">The port for the proxy.</param>
		/// <exception cref="System.ArgumentException">Thrown when the host is not a valid host string.</exception>
		public ProxySpecification CreateProxySpecification( ProxyType type, string host, int port )
		{
			if (ProxySpecification.RequiresAddress(type))
			{
				return new ProxySpecification(type, new ServiceAddress(host, port));
			}
			else
			{
				return new ProxySpecification(type);
			}
		}

		/// <summary>
		/// The default proxy specification to use to form Web Services for Sites requests when no policy
		/// rule applies.  May not be set to null.  Note that if
		/// the default fails, there will be no fall-back, even if the policy
		/// rules contain a rule matching the site.
		/// </summary>
		public ProxySpecification Default {
			get {
				return defaultProxySpec;
			}
			set {
				// Null is rejected because ToString and rule evaluation always fall back to the
				// default.
				if (value == null)
				{
					throw new ArgumentException("default must be non-null");
				}
				defaultProxySpec = value;
			}
		}

		/// <summary>Creates (but does not add) a rule for the proxy
		/// policy set.</summary>
		public ClientProxyRule CreateRule()
		{
			// The rule is not added; it must be put into Rules explicitly.
			return new ClientProxyRule();
		}

		/// <summary>
		/// A collection of ProxyMaskRules which may be set.
		/// Each rule is a condition and result, and if the site_url
		/// sets the condition true, the result is used to specify how
		/// Web Services for Sites requests will be made.  Rules are examined in order, and
		/// when the first rule's condition matches the ATL link, that rules
		/// result is used for the ATL link.  If no rule's condition matches
		/// the ATL link, the default is used.  This collection (and its contents)
		/// may not be set to null.
		/// </summary>
		public IEnumerable Rules {
			get {
				return rules;
			}
			set {
				// The incoming sequence is copied so later changes to the caller's collection do
				// not reach the policy. A null value throws from the foreach, and an item that is
				// not a ClientProxyRule throws InvalidCastException.
				ArrayList newRules = new ArrayList();
				foreach (ClientProxyRule rule in value)
				{
					newRules.Add(rule);
				}
				rules = newRules;
			}
		}

		/// <summary>Summarises the client proxy policy as a string.</summary>
		/// <returns>A new string summarising the address maps.</returns>
		public override string ToString()
		{
			string s = "";
			foreach (ClientProxyRule r in rules)
			{
				s += r.ToString() + ",";
			}

			// "*" marks the catch-all default, which is always listed after the rules.
			s += "*," + Default.ToString();

			return s;
		}

		#endregion

		#region Fields

		private ProxySpecification defaultProxySpec;
		private ArrayList rules;

		#endregion
	}

}

namespace Obrotro.WI.ConfigModel.Routing.Server
{
	using System;
	using System.Collections;
	using System.Net;

	/// <summary>
	/// Represents the set of rules controlling whether a connection should be made
	/// to an external address or an internal one.  This set of rules - structured as an
	/// ordered sequence, and hence each rule can be thought of as a priority ordering - is
	/// called the connection routing policy, and is used for launching user sessions on
	/// PS sites under certain circumstances (such as the presence of a secure gateway in
	/// the deployment, or when using double-hop).</summary>
	public class ConnectionRoutingPolicy
	{
		private SGConnectionData sgData;  // Connection data for the secure gateway routes to use.
		private AddressTranslationMap mapConnectionRoute;  // Mapping specified by administrator.
		private ConnectionRoute defaultRoute;
		private ArrayList rules;

		/// <summary>Constructs a default connection routing policy, whose default route
		/// connects to the original address.</summary>
		public ConnectionRoutingPolicy()
		{
			// Every SG route this policy creates shares this single data object, so gateway
			// settings are common to all of them.
			sgData = new SGConnectionData();
			mapConnectionRoute = new AddressTranslationMap();
			// The default route connects to the original address.
			defaultRoute = new SimpleConnectionRoute(false);
			rules = new ArrayList();
		}

		internal SGConnectionData SGData {
			get {
				return sgData;
			}
		}

		/// <summary >Creates a new SimpleConnectionRoute.  If useAlternateAddress
		/// is true, then whenever this route is taken, the connection will be
		/// made to the alternate address, rather than the original address.
		///</summary>
		public SimpleConnectionRoute CreateSimpleRoute( bool useAlternateAddress )
		{
			return new SimpleConnectionRoute(useAlternateAddress);
		}

		/// <summary >Creates a new SGConnectionRoute object (all of
		/// whose attributes are set to their defaults).
		///</summary>
		public SGConnectionRoute CreateSGRoute()
		{
			return new SGConnectionRoute(sgData);
		}

		/// <summary >Gets the MapConnectionRoute of this policy.
		///</summary>
		public AddressTranslationMap CreateMapRoute()
		{
			// Always returns the same map instance rather than a new one; IsPolicyRoute accepts
			// only that instance.
			return mapConnectionRoute;
		}

		private bool IsPolicyRoute( ConnectionRoute route )
		{
			if (route == null)
				return false;
			// Any SimpleConnectionRoute counts as a policy route, but a map counts only if it is
			// this policy's own instance.
			if ((route is SimpleConnectionRoute) || route.Equals(mapConnectionRoute))
				return true;
			if (route is SGConnectionRoute)
			{
				// Reference comparison: only SG routes made by CreateSGRoute on this policy pass.
				return (route as SGConnectionRoute).SGData == sgData;
			}
			return false;
		}

		/// <summary >The default connection route if no policy rule matches.
		///If it is desirable to specify an alternative port as the
		///route, then that is achievable by constructing the alternate
		///address with the appropriate port population, and specifying
		///SimpleConnection.useAlternateAddress as true.  If no alternativePort is
		///specified when creating the policy, the alternative port defaults
		///to the same as the port originally specified.
		///</summary>
		///  <exception cref="System.ArgumentException">Thrown if the rule is not a policy rule.</exception>
		public virtual ConnectionRoute Default {
			get {
				return defaultRoute;
			}
			set {
				// Null and routes from another policy throw, so Default is never null.
				if (IsPolicyRoute( value ))
				{
					defaultRoute = value;
				}
				else
				{
					throw new ArgumentException("Must set default route to value of SimpleRoute, SGRoute, or MapRoute");
				}
			}
		}

		/// <summary>
		/// Creates a new ConnectionRoutingRule object with default attributes set.  The default result is DIRECT.
		/// </summary>
		///<return> Returns the new rule.</return>
		///<exception>None.</exception>
		public ConnectionRoutingRule CreateConnectionRoutingRule()
		{
			// The default rule goes direct, with no alternate address.
			return new ConnectionRoutingRule(new SimpleConnectionRoute(false));
		}

		/// <summary>
		/// Creates a new ConnectionRoutingRule object with the specified result.
		/// </summary>
		///<return> Returns the new rule.</return>
		///<exception>None.</exception>
		public ConnectionRoutingRule CreateConnectionRoutingRule(ConnectionRoute initialRoute)
		{
			// initialRoute is not validated, so a null or foreign route can be stored here.
			return new ConnectionRoutingRule(initialRoute);
		}

		/// <summary >An ordered list of policy rules which apply to this connection policy.
		///Ordering specifies priority, with the rule listed first having
		///precedence over rules listed subsequently in terms of rule
		///application.
		///</summary>
		public IEnumerable Rules {
			get {
				return rules;
			}
			set {
				// Copies the sequence; an item that is not a ConnectionRoutingRule throws
				// InvalidCastException and leaves the old rules in place.
				ArrayList newRules = new ArrayList();
				foreach (ConnectionRoutingRule rule in value)
				{
					newRules.Add(rule);
				}
				rules = newRules;
			}
		}
	}

	/// <summary>
	/// Represents a rule which determines the connection to
	/// resolve for a policy.
	///</summary>
	public class ConnectionRoutingRule
	{
		/// <summary>Constructs a policy rule with a given result route and no condition.</summary>
		///  <returns>A new policy rule</returns>
		public ConnectionRoutingRule(ConnectionRoute resultRoute)
		{
			// The condition starts null until it is set.
			result = resultRoute;
		}

		/// <summary>Constructs a condition for a given subnet and mask.</summary>
		///  <param name="subnet">The string of the IP address specifiying
		/// the base of the subnet masked.  The IP address string can be either
		/// an IPv4 or IPv6 address.</param>
		///  <param name="mask">The mask to apply to the subnet before
		/// comparing with the address of each URL to determine whether
		/// this entry should be used.  The rule *only* applies if the
		/// URL is in this subnet.</param>
		///  <returns>A `well named' entry for the subnet mask.</returns>
		public AddressMaskCondition CreateMaskCondition( string subnet, string mask )
		{
			return new AddressMaskCondition(IPAddress.Parse(subnet), IPAddress.Parse(mask));
		}

		/// <summary>Constructs a condition for a given subnet and mask.</summary>
		///  <param name="subnet">The IP address specifiying
		/// the base of the subnet masked.  The IP address string can be either
		/// an IPv4 or IPv6 address.</param>
		///  <param name="mask">The mask to apply to the subnet before
		/// comparing with the address of each URL to determine whether
		/// this entry should be used.  The rule *only* applies if the
		/// URL is in this subnet.</param>
		///  <returns>A `well named' entry for the subnet mask.</returns>
		public AddressMaskCondition CreateMaskCondition( IPAddress subnet, IPAddress mask )
		{
			return new AddressMaskCondition(subnet, mask);
		}

		/// <summary>
		/// The AddressMaskCondition specifying when this rule should be applied. Whenever
		/// a URL is evaluated that satisfies the condition, the URL will be summarised
		/// by its IP address and host/port name and the result specified will be 
		/// used to route the connection.
		/// Use one of the CreateMaskCondition convenience methods with most IPv4/IPv6
		/// addresses.
		/// </summary>
		public virtual AddressMaskCondition Condition {
			get {
				return condition;
			}
			set {
				condition = value;
			}
		}

		/// <summary>
		/// The result of the policy rule - the connection route to use in answering
		/// the question `is this over-the-ATL-from-server request to go
		/// to the external address, or to some other address?' when this
		/// rule is evaluated.  This can be one of the pre-defined connection
		/// routes, or a protocol fragment specified by the administrator,
		/// or an NFuse 1.5 compatible server address specified by
		/// the administrator.  The rule will not be evaluated if this property
		/// is not set.
		/// </summary>
		///  <returns> the current result of the rule</returns>
		public virtual ConnectionRoute Result {
			get {
				return result;
			}
			set {
				result = value;
			}
		}

		private AddressMaskCondition condition = null;
		private ConnectionRoute result = null;
	}


	/// <summary>
	/// Represents an address-and-mask condition controlling whether a mapping
	/// should be used by a particular connection compromise.
	/// </summary>
	public class AddressMaskCondition
	{
		/// <summary>Constructs a condition for a given subnet and mask.</summary>
		///  <param name="subnet">The IP address specifiying
		/// the base of the subnet masked.  The IP address string can be either
		/// an IPv4 or IPv6 address.</param>
		///  <param name="mask">The mask to apply to the subnet before
		/// comparing with the address of each URL to determine whether
		/// this entry should be used.</param>
		public AddressMaskCondition( IPAddress subnet, IPAddress mask )
		{
			if (subnet == null)
			{
				throw new ArgumentException("subnet must be non-null");
			}
			if (mask == null)
			{
				throw new ArgumentException("mask must be non-null");
			}
			// Mixing IPv4 and IPv6 is rejected, since a mask can only be ANDed with an address of
			// the same length.
			if (subnet.AddressFamily != mask.AddressFamily)
			{
				throw new ArgumentException("subnet and mask must be same address family (IPv4 / IPv6)");
			}
			this.subnet = subnet;
			this.mask = mask;
		}

		/// <summary >Gets or sets the subnet forming a condition.  Specifies the
		/// subnet against which URLs and routing rules are compared to ascertain
		/// whether a particular routing rule's criteria are satisfied for a given
		/// URL.  The subnet must be of the same address family as the mask.
		///</summary>
		public virtual IPAddress Subnet {
			get {
				return subnet;
			}
			set {
				// The family check keeps the rule that subnet and mask are the same family; a null
				// value throws NullReferenceException.
				if (value.AddressFamily != mask.AddressFamily)
				{
					throw new ArgumentException("subnet and mask must be same address family (IPv4 / IPv6)");
				}
				subnet = value;
			}
		}

		/// <summary>
		/// Gets or sets the mask forming a condition.  Specifies the
		/// mask to AND with URLs and to compare against subnets when
		/// matching IP addresses.
		/// </summary>
		public virtual IPAddress Mask {
			get {
				return mask;
			}
			set {
				// Check for match.
				if (value.AddressFamily != subnet.AddressFamily)
				{
					throw new ArgumentException("subnet and mask must be same address family (IPv4 / IPv6)");
				}
				mask = value;
			}
		}

		private IPAddress subnet;
		private IPAddress mask;
	}

	/// <summary>
	/// Specifies a route which is made in order to resolve a request sent by a Web Client to 
	/// a PS site's Web Services for Sites.
	/// </summary>
	///
	public class ConnectionRoute
	{
	}

	/// <summary>
	/// Specifies a route which is made to a PS site's server by translating the original host/port
	/// supplied by the web client to a new host and/or port.
	/// </summary>
	///
	public class AddressTranslationMap : ConnectionRoute
	{
		/// <summary>
		/// Constructs a new AddressTranslationMap with an empty set of rules.
		/// </summary>
		///<returns>
		/// A new host/port re-writing mapping.
		/// </returns>
		public AddressTranslationMap()
		{
			rules = new ArrayList();
		}

		/// <summary >A list of rules which specify old host/port to new host/port mappings which must
		/// be performed when this route is taken.
		///</summary>
		public IEnumerable Rules {
			get {
				return rules;
			}
			set {
				ArrayList newRules = new ArrayList();
				// Copied so the map owns its own list; an item that is not an
				// AddressTranslationRule throws InvalidCastException.
				foreach (AddressTranslationRule rule in value)
				{
					newRules.Add(rule);
				}
				rules = newRules;
			}
		}

		/// <summary>
		/// Create a service address with a host and port component.
		/// </summary>
		///<returns>
		/// A new service address.
		/// </returns>
		public ServiceAddress CreateServiceAddress( string host, int port )
		{
			return new ServiceAddress(host, port);
		}

		/// <summary>
		/// Create a service address with no port and a host component.
		/// </summary>
		///<returns>
		/// A new service address.
		/// </returns>
		public ServiceAddress CreateServiceAddress( string host )
		{
			return new ServiceAddress(host);
		}

		/// <summary >Create a service address with no host and a port number.
		///</summary>
		///<returns>
		/// A new service address.
		/// </returns>
		public ServiceAddress CreateServiceAddress( int port )
		{
			// Host-less address; translates the port only.
			return new ServiceAddress(port);
		}


		/// <summary >Creates (but does not add) a rule for the Address translation map.
		///</summary>
		public AddressTranslationRule CreateRule( ServiceAddress internalAddress, ServiceAddress externalAddress )
		{
			return new AddressTranslationRule(internalAddress, externalAddress);
		}

		private ArrayList rules;
	}

	/// <summary>
	/// An individual rule to use when establishing a mapping to
	/// a given site.  Mapping rules translate an external host/port
	/// address in a web client request to an internal host/port
	/// address.
	/// </summary>
	public class AddressTranslationRule
	{
		/// <summary>
		/// Constructs an address mapping rule from an internal and an external address.
		/// </summary>
		///<returns>A new address mapping rule
		/// </returns>
		public AddressTranslationRule( ServiceAddress internalAddress, ServiceAddress externalAddress )
		{
			// Both sides are required so that a translation always has an input and an output.
			if (internalAddress == null)
			{
				throw new ArgumentException("internal address must be non-null");
			}
			if (externalAddress == null)
			{
				throw new ArgumentException("external address must be non-null");
			}
			this.internalAddress = internalAddress;
			this.externalAddress = externalAddress;
		}

		/// <summary>
		/// The internal address to which this mapping rule maps the new external service address. The internal address cannot be null - it will throw an ArgumentException.
		/// </summary>
		public virtual ServiceAddress InternalAddress {
			get {
				return internalAddress;
			}
			set {
				if (value == null)
				{
					throw new ArgumentException("internal address must be non-null");
				}
				internalAddress = value;
			}
		}

		/// <summary>
		/// The external address which this mapping rule matches.  It cannot be null - it will throw an ArgumentException.
		/// </summary>
		public virtual ServiceAddress ExternalAddress {
			get {
				return externalAddress;
			}
			set {
				if (value == null)
				{
					throw new ArgumentException("external address must be non-null");
				}
				externalAddress = value;
			}
		}

		private ServiceAddress internalAddress;
		private ServiceAddress externalAddress;
	}
}

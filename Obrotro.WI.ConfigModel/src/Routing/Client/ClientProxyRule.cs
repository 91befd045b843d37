namespace Obrotro.WI.ConfigModel.Routing.Client
{
	using System;
	using System.Net;

	using Obrotro.WI.ConfigModel.Routing.Server;

	/// <summary>
	/// An individual rule to use when establishing a proxy to
	/// a given site, using Web Services for Sites.  Rules for the client proxy are
	/// though of as coming in two halves.  Firstly, there is a condition which
	/// may be true or false for a given site - so each subnet specification
	/// is one of these.  Secondly, there is the result - this defines what the
	/// proxy should do when the condition is true.
	/// When used, rules are evaluated in the order they come in the
	/// containing policy, with the result at the first rule's condition
	/// to be true being used.  If no rule's condition matches
	/// a given site, then the
	/// default (which is always present from a >= 3.0 Client)
	/// will be the result of the rule.
	/// </summary>
	public class ClientProxyRule
	{
		#region Constructors

		void InitBlock()
		{
			// The default result is AUTO, so a rule is never left without a result.
			result = new ProxySpecification(ProxyType.AUTO);
		}

		/// <summary>Constructs an empty proxy policy rule, not matching any sites,
		/// with an automatic proxy as its result.</summary>
		public ClientProxyRule()
		{
			InitBlock();
		}

		/// <summary>Constructs a rule which uses a given address mask (see
		/// companion types for more details), and proxy specification.</summary>
		/// <exception cref="System.ArgumentException">Thrown if proxy specification is null.</exception>
		public ClientProxyRule( AddressMaskCondition condition, ProxySpecification result )
		{
			InitBlock();


			// The check runs after InitBlock, so the exception leaves no half-built object in use.
			// A null condition is accepted here.
			if (result == null)
			{
				throw new ArgumentException("The result must be non-null");
			}
			this.condition = condition;
			this.result = result;
		}

		#endregion

		#region Operations

		/// <summary>Constructs a condition for a given subnet and mask.</summary>
		/// <param name="subnet">The string of the IP address specifiying
		/// the base of the subnet masked.  The IP address string can be either
		/// an IPv4 or IPv6 address.</param>
		/// <param name="mask">The mask to apply to the subnet before
		/// comparing with the address of each URL to determine whether
		/// this entry should be used.  The rule *only* applies if the
		/// URL is in this subnet.</param>
		/// <returns>A `well named' entry for the subnet mask.</returns>
		public AddressMaskCondition CreateMaskCondition( String subnet, String mask )
		{
			// IPAddress.Parse throws FormatException for a malformed string; differing address
			// families are rejected by AddressMaskCondition.
			return new AddressMaskCondition(IPAddress.Parse(subnet), IPAddress.Parse(mask));
		}

		/// <summary>Constructs a condition for a given subnet and mask.</summary>
		/// <param name="subnet">The IP address specifiying
		/// the base of the subnet masked.  The IP address string can be either
		/// an IPv4 or IPv6 address.</param>
		/// <param name="mask">The mask to apply to the subnet before
		/// comparing with the address of each URL to determine whether
		/// this entry should be used.  The rule *only* applies if the
		/// URL is in this subnet.</param>
		/// <returns>A `well named' entry for the subnet mask.</returns>
		public AddressMaskCondition CreateMaskCondition( IPAddress subnet, IPAddress mask )
		{
			return new AddressMaskCondition(subnet, mask);
		}

		/// <summary>
		/// The AddressMaskCondition specifying when this rule should be applied. Whenever
		/// a URL is evaluated that satisfies the condition, the URL will be summarised
		/// by its IP address, and the result specified will be applied.
		/// Use one of the CreateMaskCondition convenience methods with most IPv4/IPv6
		/// addresses.
		/// </summary>
		public AddressMaskCondition Condition {
			get {
				return condition;
			}
			set {
				condition = value;
			}
		}

		/// <summary>Creates a proxy specification of a given type which specifies no host.</summary>
		/// <param name="type">The type for the new proxy specification.</param>
		public ProxySpecification CreateProxySpecification( ProxyType type )
		{
			// For SOCKS or HTTPS this path throws: the empty host is rejected by ServiceAddress
			// before any specification is built.
			if (ProxySpecification.RequiresAddress(type))
			{
				return new ProxySpecification(type, new ServiceAddress(""));
			}
			else
			{
				return new ProxySpecification(type);
			}
		}

		/// <summary>
		/// The result of the policy rule - the proxy type to use in answering
		/// the question `is this (over-the-ATL-from-server) request to go
		/// directly, or via a proxy?'.  This can be one of the default values
		/// (when a PS >= 3.0 is the server), or a HTTP/HTTPS (only) proxy
		/// value is specified.  HTTPS proxies must be specified by address,
		/// and may not use `client settings' instead.  Must not be set
		/// to null.
		/// </summary>
		public ProxySpecification Result {
			get {
				return result;
			}
			set {
				if (value == null)
				{
					throw new ArgumentException("ClientProxyRule result must be non-null");
				}
				result = value;
			}
		}

		/// <summary>Summarises the rule as a string.</summary>
		/// <returns>A new string summarising the rule.</returns>
		public override string ToString()
		{
			// A rule whose Condition was never set, as with the parameterless constructor,
			// is summarised with "none" in place of the subnet and mask.
			return (condition == null ? "none" : Condition.Subnet.ToString() + "/" + Condition.Mask.ToString()) + "," + result.ToString();
		}

		#endregion

		#region Fields

		private AddressMaskCondition condition;
		private ProxySpecification result;

		#endregion
	}
}

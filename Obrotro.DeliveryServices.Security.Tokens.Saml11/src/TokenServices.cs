/*
 * Holds the SAML 1.1 token services keyed by relying party id and picks the one that should handle
 * an incoming token. ServiceForToken parses the serialized token into XML, reads the relying party
 * id from the assertion, and returns the service registered under that id in this dictionary.
 */
namespace Obrotro.DeliveryServices.Security.Tokens.Saml11
{
	#region Namespaces
	using System;
	using System.Collections.Generic;
	using System.Xml;

	using System.IdentityModel.Selectors;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;

	using Obrotro.DeliveryServices.Security.Tokens.Abstractions;
	using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
	using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

	using Obrotro.DeliveryServices.Security.Claims.Interfaces;

	#endregion Namespaces

	public class TokenServices : TokenServicesBase
	{
		#region Constructors

		public TokenServices(IDictionary<string, X509Certificate2> certificates, IClaimsPrincipalFactory claimsPrincipalFactory, TimeSpan allowedClockSkew)
			: base(certificates, claimsPrincipalFactory, allowedClockSkew)
		{
		}
		#endregion Constructors

		#region Override Public Methods

		public override ITokenService ServiceForToken(string serializedToken)
		{
			// An empty string is rejected the same way as null.
			if (String.IsNullOrEmpty(serializedToken)) throw new ArgumentNullException("serializedToken");

			XmlDocument document = Assertion.XmlFromToken(serializedToken);

			string relyingPartyId = Assertion.GetRelyingPartyId(document);
			if (String.IsNullOrEmpty(relyingPartyId)) throw new RelyingPartyNotFoundException();

			// A missing id and an unregistered id raise the same exception, so callers cannot tell
			// the two cases apart.
			if (!((IDictionary<string, ITokenService>)this).ContainsKey(relyingPartyId)) throw new RelyingPartyNotFoundException();

			return ((IDictionary<string, ITokenService>)this)[relyingPartyId];
		}
		#endregion Override Public Methods
	}
}

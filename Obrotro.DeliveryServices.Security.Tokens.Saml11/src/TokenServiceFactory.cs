/*
 * Turns one configuration element into a SAML 1.1 TokenService and registers it in the given
 * container under its relying party id. The inherited TryParse reads the relying party id, signing
 * certificate, relying parties, trusted issuers and encrypting certificate names, and resolves
 * certificates against the container's certificate dictionary. The container also supplies the
 * claims principal factory and the allowed clock skew for the new service.
 */
namespace Obrotro.DeliveryServices.Security.Tokens.Saml11
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;

	using Obrotro.DeliveryServices.Security.Tokens;
	using Obrotro.DeliveryServices.Security.Tokens.Configuration;
	using Obrotro.DeliveryServices.Security.Tokens.Configuration.Abstractions;
	using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
	using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
	using Obrotro.DeliveryServices.Security.Tokens.Saml11;

	using Obrotro.DeliveryServices.Security.Claims.Interfaces;

	#endregion Namespaces

	public class TokenServiceFactory : TokenServiceFactoryBase
	{
		#region Override Public Methods

		public override ITokenService CreateTokenService(TokenServiceElement serviceConfig, ITokenServices container)
		{
			if (serviceConfig == null) throw new ArgumentNullException("serviceConfig");
			if (container == null) throw new ArgumentNullException("container");

			// Both container properties feed the parse and the new service, so they are checked
			// before any parsing starts.
			if (container.Certificates == null) throw new ArgumentException("ITokenService.Certificates");
			if (container.ClaimsPrincipalFactory == null) throw new ArgumentException("ITokenService.ClaimsPrincipalFactory");

			string relyingPartyId;
			string serializedCertificate;
			IRelyingParties relyingParties;
			ITrustedIssuers trustedIssuers;
			ICollection<string> encryptingCertificateNames;
			ITokenService tokenService = null;

			// When TryParse returns false nothing is registered, and the method returns null
			// rather than throwing.
			if (TryParse(serviceConfig, container.Certificates, out relyingPartyId, out serializedCertificate, out relyingParties, out trustedIssuers, out encryptingCertificateNames))
			{
				// A relying party id maps to at most one service, so a second element with the
				// same id throws instead of replacing the first.
				if (!container.ContainsKey(relyingPartyId))
				{
					tokenService = new TokenService(relyingPartyId, serializedCertificate, relyingParties, trustedIssuers, encryptingCertificateNames, container.ClaimsPrincipalFactory, container.AllowedClockSkew);
					container.Add(relyingPartyId, tokenService);
				}
				else
					throw new ArgumentException("DuplicateTokenServiceKey");
			}

			return tokenService;
		}
		#endregion Override Public Methods
	}
}

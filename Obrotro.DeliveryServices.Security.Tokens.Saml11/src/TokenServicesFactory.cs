/*
 * Builds the complete token services container from configuration. The claims principal factory is
 * required, and it is handed to the TokenServices container once, together with the allowed clock
 * skew and the certificate dictionary, so services created against the container can read them
 * from it.
 */
namespace Obrotro.DeliveryServices.Security.Tokens.Saml11
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Security.Cryptography.X509Certificates;

	using Obrotro.DeliveryServices.Security.Tokens.Abstractions;
	using Obrotro.DeliveryServices.Security.Tokens.Configuration;
	using Obrotro.DeliveryServices.Security.Tokens.Configuration.Abstractions;
	using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

	using Obrotro.DeliveryServices.Security.Claims.Interfaces;

	#endregion Namespaces

	public class TokenServicesFactory : TokenServicesFactoryBase
	{
		#region Override Public Methods

		public override ITokenServices CreateTokenServices(TokenServicesCollection servicesConfig, IDictionary<string, X509Certificate2> certificates)
		{
			if (servicesConfig == null) throw new ArgumentNullException("servicesConfig");
			if (certificates == null) throw new ArgumentNullException("certificates");

			IClaimsPrincipalFactory claimsPrincipalFactory = servicesConfig.GetClaimsPrincipalFactory();
			// A plain Exception, not an argument exception, signals that the configuration
			// supplies no factory.
			if (claimsPrincipalFactory == null) throw new Exception("NoClaimsPrincipalFactory");

			TimeSpan allowedClockSkew = servicesConfig.GetAllowedClockSkew();

			ITokenServices tokenServices = new TokenServices(certificates, claimsPrincipalFactory, allowedClockSkew);
			// The container is created first because this base-class overload receives it and
			// fills it from servicesConfig, and the filled container is then returned.
			CreateTokenServices(servicesConfig, tokenServices);

			return tokenServices;
		}
		#endregion Override Public Methods
	}
}

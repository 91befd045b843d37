/*
 * Tests the token services that TokenFixture builds from the test configuration. Tokens issued by
 * the "sts" service are read back by the service they name, refreshed within a lifetime cap, and
 * refused when expired, aimed at another URL, issued by an untrusted service, requested for an
 * unknown relying party, or altered after signing. One fixture instance, with its certificates,
 * serves every test in the class.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Security.Principal;
using System.Xml;
using Obrotro.DeliveryServices.Security.Claims;
using Obrotro.DeliveryServices.Security.Claims.Abstractions;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Cryptography;
using Obrotro.DeliveryServices.Security.Messages;
using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Saml11;
using Xunit;

namespace DeliveryServices.Tests
{
    public class TokenTests : IClassFixture<TokenFixture>
    {
        readonly ITokenServices services;

        public TokenTests(TokenFixture fixture)
        {
            services = fixture.Services;
        }

        /// <summary>
        /// The claim names "sts" as both issuer and original issuer, which the refresh test checks
        /// after a round trip.
        /// </summary>
        static IClaimsPrincipal Alice()
        {
            var claims = new[] { new Claim(null, "urn:test:role", "admin", "string", "sts", "sts", null) };
            return new ClaimsPrincipalFactoryBase().CreatePrincipal(new GenericIdentity("DOMAIN\\alice", "Kerberos"), claims);
        }

        /// <summary>
        /// Asks the service named by issuer for a token for Alice, using the "default" template. A
        /// null lifetime leaves the lifetime to the service.
        /// </summary>
        string Issue(string issuer, string serviceId, string url, string lifetime = null)
        {
            var request = new RequestToken { ServiceId = serviceId, ServiceUrl = url, RequestTokenTemplate = "default", RequestedLifetime = lifetime };
            return services[issuer].TokenRequest(Alice(), request).Token;
        }

        [Fact]
        public void IssuedTokenIsValidatedByTheServiceItIsFor()
        {
            string serialized = Issue("sts", "app", "https://app.example.com/home");

            // The service is chosen from the token itself, so this must resolve to "app", the
            // service id in the request.
            ITokenService service = services.ServiceForToken(serialized);
            IToken token = service.Deserialize(serialized);

            Assert.Equal("app", service.Id);
            Assert.True(token.IsValid());
            Assert.Equal("DOMAIN\\alice", token.Principal.Name);
            Assert.True(token.Principal.IsAuthenticated);
            Assert.Equal("admin", token.Principal.Claims.Single(c => c.ClaimType == "urn:test:role").Value);
            Assert.Equal("sts", token.Issuer.Id);
            Assert.Equal("default", token.RequiredTokenTemplate);
        }

        [Fact]
        public void RefreshedTokenIsLaterButCappedByTheMaximumLifetime()
        {
            ITokenService sts = services["sts"];
            // The token is asked for a one-minute lifetime.
            IToken token = sts.Deserialize(Issue("sts", "sts", "https://sts.example.com/", "00:01:00"));

            // Five hours are requested, but the expected expiry is Start plus one hour. The
            // service's maximum lifetime therefore wins over the request and is measured from the
            // original start.
            IToken refreshed = sts.TokenRefresh(token, TimeSpan.FromHours(5));

            Assert.True(refreshed.Expiry > token.Expiry);
            Assert.Equal(token.Start + TimeSpan.FromHours(1), refreshed.Expiry);
            IToken read = sts.Deserialize(refreshed.Serialize());
            Assert.Equal("DOMAIN\\alice", read.Principal.Name);
            Assert.Equal("sts", read.Principal.Claims.Single().Issuer);
        }

        [Fact]
        public void BadTokensAreRejected()
        {
            ITokenService app = services["app"];
            IRelyingParty relyingParty = services["sts"].RelyingParties["app"];
            DateTime past = DateTime.UtcNow.AddHours(-1);
            // A token built by hand whose window ended 50 minutes ago (one hour back plus ten
            // minutes).
            string expired = new Token("sts", Alice(), past, past.AddMinutes(10), "https://app.example.com/", "default", relyingParty, null).Serialize();
            Assert.Throws<ExpiredException>(() => app.Deserialize(expired));

            // Same service id but a URL on another host, so the app service refuses the token as
            // not meant for it.
            Assert.Throws<NotForServiceException>(() => app.Deserialize(Issue("sts", "app", "https://elsewhere.example.net/")));
            Assert.Throws<IssuerNotTrustedException>(() => app.Deserialize(Issue("rogue", "app", "https://app.example.com/")));
            // This one fails already at issue time, because "sts" has no relying party with that
            // id.
            Assert.Throws<RelyingPartyNotFoundException>(() => Issue("sts", "unknown", "https://app.example.com/"));

            XmlDocument doc = Assertion.XmlFromToken(Issue("sts", "app", "https://app.example.com/"));
            var nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("saml", "urn:oasis:names:tc:SAML:1.0:assertion");
            ((XmlElement)doc.SelectSingleNode("//saml:Conditions", nsmgr)).SetAttribute("NotOnOrAfter", "2099-01-01T00:00:00Z");
            string tampered = Convert.ToBase64String(StringCompressor.Compress(doc.OuterXml));
            Assert.Throws<SignatureNotVerifiedException>(() => app.Deserialize(tampered));
        }
    }
}

/*
 * Tests that claims principals survive a trip through their XML, and that the symmetric and
 * asymmetric ciphers and the string compressor give back what they were given. Each test builds
 * its own objects, so the tests share no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using Obrotro.DeliveryServices.Security.Claims;
using Obrotro.DeliveryServices.Security.Claims.Abstractions;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Cryptography;
using Xunit;

namespace DeliveryServices.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void ClaimsPrincipalSurvivesItsXml()
        {
            var factory = new ClaimsPrincipalFactoryBase();
            var properties = new Dictionary<string, string> { { "source", "<ldap & 'ad'>" } };
            // The value, the issuer pair and the property value hold quotes, ampersands and angle
            // brackets, so the XML round trip must escape and unescape them rather than break or
            // alter them.
            var claims = new[] { new Claim(null, "urn:test:group", "R&D \"lab\"", "string", "sts", "origin", properties) };
            IClaimsPrincipal principal = factory.CreatePrincipal(new GenericIdentity("O'Brien", "Basic"), claims);

            // The copy is rebuilt only from the principal's XML. Name, authentication type and
            // every claim field must therefore be carried in that XML.
            IClaimsPrincipal copy = factory.CreatePrincipal(principal.Xml);

            Assert.Equal("O'Brien", copy.Name);
            Assert.Equal("Basic", copy.AuthenticationType);
            Assert.True(copy.IsAuthenticated);
            Claim claim = copy.Claims.Single();
            Assert.Equal("R&D \"lab\"", claim.Value);
            Assert.Equal("sts", claim.Issuer);
            Assert.Equal("origin", claim.OriginalIssuer);
            Assert.Equal("<ldap & 'ad'>", claim.Properties["source"]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SymmetricCipherDecryptsWithTheKeyDataAlone(bool compress)
        {
            // The text is 19 characters repeated 40 times, 760 in all. It holds non-ASCII letters,
            // so multibyte characters must survive encryption with and without compression.
            string text = string.Concat(Enumerable.Repeat("Grüße, token data. ", 40));
            var cipher = new SymmetricCipher();
            string encrypted = cipher.Encrypt(text, compress);

            // The second cipher gets only the first one's KeyData and a new TripleDES provider.
            // Decrypt is not told whether compression was used, yet it must succeed in both theory
            // cases.
            var other = new SymmetricCipher(cipher.KeyData, new TripleDESCryptoServiceProvider());

            Assert.Equal(text, other.Decrypt(encrypted));
            Assert.Equal(text, StringCompressor.Decompress(StringCompressor.Compress(text)));
        }

        [Fact]
        public void AsymmetricCipherRoundTrip()
        {
            // One RSA key serves both roles, so text encrypted with its public part decrypts with
            // its private part.
            var rsa = new RSACryptoServiceProvider(1024);
            var cipher = new AsymmetricCipher(rsa, rsa);

            string encrypted = cipher.Encrypt("0024key material");

            Assert.NotEqual("0024key material", encrypted);
            Assert.Equal("0024key material", cipher.Decrypt(encrypted));
            // Assert.Throws matches the exact type, so Encrypt must raise System.Exception itself
            // when its first key is null, not a subclass.
            Assert.Throws<System.Exception>(() => new AsymmetricCipher(null, rsa).Encrypt("x"));
        }
    }
}

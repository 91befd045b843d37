using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Mono.Security.X509.Extensions;
using Obrotro.DeliveryServices.Security.Certificates.Configuration;
using Obrotro.DeliveryServices.Security.Tokens.Configuration.Factories;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
using MX = Mono.Security.X509;

namespace DeliveryServices.Tests
{
    /// <summary>
    /// Creates a test CA and one certificate per configured id, installs them in Mono's stores (kept in a
    /// temporary folder), sets their thumbprints in the test configuration and builds the token manager
    /// from it as the protocol transition service does.
    /// </summary>
    public sealed class TokenFixture : IDisposable
    {
        const string CERTIFICATES = "obrotro.deliveryservices/certificateManager";
        readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly string configHome = Path.Combine(Path.GetTempPath(), "ds-tests-" + Guid.NewGuid().ToString("N"));

        public ITokenServices Services { get; private set; }

        public TokenFixture()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            try
            {
                Install();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        void Install()
        {
            RSA caKey = NewKey();
            byte[] ca = Build("DeliveryServices Test CA", caKey, caKey, true);
            MX.X509StoreManager.NewCurrentUser.TrustedRoot.Import(new MX.X509Certificate(ca));

            // Mono's ConfigurationManager.RefreshSection does nothing, so the thumbprints are set on the
            // section that the token manager reads.
            foreach (CertificateElement element in ((CertificateManagerSection)ConfigurationManager.GetSection(CERTIFICATES)).Certificates)
            {
                RSA key = NewKey();
                var cert = new MX.X509Certificate(Build(element.ID, key, caKey, false)) { RSA = key };
                MX.X509StoreManager.CurrentUser.Personal.Import(cert);
                element.Thumbprint = new X509Certificate2(cert.RawData).Thumbprint;
            }

            var manager = (ITokenManager)new ConfiguredTokenManager().CreateObject(
                (ConfigurationSection)ConfigurationManager.GetSection("obrotro.deliveryservices/tokenManager"));
            Services = manager.Services;
        }

        /// <summary>
        /// Mono writes the private key to its certificate backend (BoringSSL) with each part padded by
        /// leading zeros; BoringSSL refuses a zero byte that the DER form would drop, and the certificate then
        /// comes out of the store without its private key (about one key in a hundred). Such keys are
        /// skipped, so every run gets usable ones.
        /// </summary>
        static RSA NewKey()
        {
            while (true)
            {
                var key = new RSACryptoServiceProvider(2048);
                RSAParameters p = key.ExportParameters(true);
                if (Array.TrueForAll(new[] { p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }, v => v[0] != 0))
                {
                    return key;
                }
            }
        }

        static byte[] Build(string name, RSA key, RSA issuerKey, bool authority)
        {
            var builder = new MX.X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(),
                IssuerName = "CN=DeliveryServices Test CA",
                SubjectName = "CN=" + name,
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddDays(1),
                SubjectPublicKey = key,
                Hash = "SHA256"
            };
            if (authority)
            {
                builder.Extensions.Add(new BasicConstraintsExtension { CertificateAuthority = true });
            }
            return builder.Sign(issuerKey);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            if (Directory.Exists(configHome))
            {
                Directory.Delete(configHome, true);
            }
        }
    }
}

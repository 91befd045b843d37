/*
 * Drives SiteMgr.exe end to end to check that an Access Gateway site set to SmartCardKerberos is
 * joined to the protocol transition service. The test first prepares a service executable with its
 * .config file, a registry component entry pointing at that executable and a service key with a
 * start mode. It then checks that a create fails while IIS site 1 has no server certificate. Next
 * it binds a certificate through the IIS metabase object and walks create, remove and -n back and
 * forth. After each step it reads the service's State and Start values and the service and site
 * config files, and its finally block undoes every machine change it made.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Xml.Linq;
using com.obrotro.wi.install;
using com.obrotro.wi.install.iis;
using Microsoft.Win32;
using Xunit;

namespace SiteMgr.Tests
{
    /// <summary>
    /// A site whose Access Gateway method is smart card with Kerberos uses the protocol transition
    /// service: installed (Windows Installer stand-in), registered with the service control manager
    /// stand-in, and a server certificate bound to the IIS web site.
    /// </summary>
    public class PtsTests
    {
        /// <summary>A self-signed certificate (CN=t6.example); its private key is not needed here.</summary>
        const string CertDer = "MIIDCzCCAfOgAwIBAgIULpSYluEyshiQ72pJSpOMj1kSajowDQYJKoZIhvcNAQELBQAwFTETMBEGA1UEAwwKdDYuZXhhbXBsZTAeFw0yNjEyMTMyMTE1MjhaFw0yNzAxMTIyMTE1MjhaMBUxEzARBgNVBAMMCnQ2LmV4YW1wbGUwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQC4nddlDCnUXQLPrHf8rCEgOcwPbwQR7Xw3TS8HOz1ckUzJR/RrVjWhmK5XM8YXaAmJilJ3TSyx3l310lmJl197Dff3h+60kV5RIYSoQAYhgdZH4kyqXUSiLCi7+ioTfkXqkfjHds1D7tXL5LEJWCejJ2kpHOWmSfOqM2zFe7NgghUeudpV/C8h4nlaHJ5N0Eurq3Tv5mjzbqe/vGBhCCN08zgyKy1zaf4yRn4zBhR+YiXA0IoZ2Wnsj+iNK3kjjLYExpI7SPKtZXr+nZEKW4wSdZwWqd49iO0bnZk+M3aH2DDyWGFx2lwtSz8T3UZpRu46BJ87DEQ4i/QFyFP3FyzrAgMBAAGjUzBRMB0GA1UdDgQWBBT3n7rWstSJBczX9UKAubBQEn6hnjAfBgNVHSMEGDAWgBT3n7rWstSJBczX9UKAubBQEn6hnjAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4IBAQCLvBYa9rBBAKbADIUFRWY+YrviSQdVLpl8c76Cj2yvrjMLdB9H1bP5rWCDUM1WBgA1q1cfQ9ADXS2iH0f7L9dUQsfg0pKUdpudPH7GEZg4KfRz22gBiLicD5DyIpuihfpCLBjIOPKcpVR+nlTY7lmdng/UyYBJG5ceyaQY+ZlnijWlIh+S98G32sEf3bINghuj+LtjWDKFxg9w8tbnBNg0MO3gUftBgNJa7+hPWnod/wOMaCOPmA+dVtvvfhZ1IkrQUbP7nRYuifj9uLCD4Y+SFRYJa5i7Y5O0KqRm8AfDAp8yHW14QM6rqFZfES7TGgdLhT/7kL3j8uwSxKIiYfbd";

        /// <summary>
        /// Starting config of the service: section declarations, an empty certificateManager and a
        /// tokenManager whose services element carries attributes. The test later checks that these
        /// attributes survive both enabling and disabling, while the site's producer id and
        /// certificate thumbprint are added and then removed around them.
        /// </summary>
        const string PtsConfig = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""obrotro.deliveryservices"">
      <section name=""certificateManager"" type=""Obrotro.DeliveryServices.Security.Certificates.Configuration.CertificateManagerSection, Obrotro.DeliveryServices.Security"" />
      <section name=""claimsPrincipalFactory"" type=""Obrotro.DeliveryServices.Security.Claims.Configuration.ClaimsPrincipalFactorySection, Obrotro.DeliveryServices.Security"" />
      <section name=""tokenManager"" type=""Obrotro.DeliveryServices.Security.Tokens.Configuration.TokenManagerSection, Obrotro.DeliveryServices.Security"" />
    </sectionGroup>
  </configSections>
  <obrotro.deliveryservices>
    <certificateManager />
    <tokenManager><services certificatePath=""obrotro.deliveryservices/certificateManager"" claimsFactoryPath=""obrotro.deliveryservices/claimsPrincipalFactory"" tokenServicesFactory=""Obrotro.DeliveryServices.Security.Tokens.Saml11.TokenServicesFactory, Obrotro.DeliveryServices.Security.Tokens.Saml11"" /></tokenManager>
  </obrotro.deliveryservices>
</configuration>";

        /// <summary>The service's state and start mode as the service control manager stand-in keeps them.</summary>
        static string Service()
        {
            // Reads the file the Mono registry keeps for the service key under the temp machine
            // folder, which Machine points MONO_REGISTRY_PATH at; key names appear in lower case
            // there, as this path shows.
            var values = XElement.Load(Path.Combine(Machine.Dir, "registry", "LocalMachine", "system", "currentcontrolset", "services", "obrotroprotocoltransition", "values.xml"));
            // Single throws when a named value is missing or present twice, so an absent State or
            // Start fails the test instead of yielding an empty string.
            Func<string, string> value = name => values.Elements("value").Single(v => (string)v.Attribute("name") == name).Value;
            // Gives "State Start". In the service control manager's numbering "4 2" means running
            // with automatic start, and "1 4" means stopped with start disabled.
            return value("State") + " " + value("Start");
        }

        [Fact]
        public void SmartCardKerberosSitesUseTheProtocolTransitionService()
        {
            // Calling any Machine member runs its static constructor first, so the temp registry,
            // the IIS store and the seeded site exist before the registry keys below are written.
            Machine.Ready();
            // Built from the DER bytes alone, so the certificate carries no private key; the test
            // uses only its hash and thumbprint.
            var cert = new X509Certificate2(Convert.FromBase64String(CertDer));
            string exe = Path.Combine(Machine.Dir, "pts", "pts.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            // A copy of the site tool itself fills the executable path so a real file exists
            // there; only the .config beside it is read back. Overwrite is on so a repeated run in
            // the same folder does not throw.
            File.Copy(Machine.Tool, exe, true);
            File.WriteAllText(exe + ".config", PtsConfig);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WindowsInstallerStandIn\Products\{EEC9F265-100F-46EB-895C-76E21482E070}\Components"))
            {
                // Maps the component id to the executable path under the product's Components key,
                // the entry this test prepares for locating the service.
                key.SetValue("{E02E6472-EEBE-4979-812A-E43363E5AC56}", exe);
                key.Flush();
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\ObrotroProtocolTransition"))
            {
                // Start 3 is demand start, so the later changes to 2 (automatic) on enable and 4
                // (disabled) on disable can be told apart from the starting value.
                key.SetValue("Start", 3, RegistryValueKind.DWord);
                key.Flush();
            }
            // Without a server certificate the site cannot use the service: the create fails and
            // what it made is taken down again.
            string create = "-c \"WIDest=1:/T/Pts,AuthenticationPoint=AccessGateway,AGEWebServiceURL=https://ag.example/svc,AGAuthenticationMethod=SmartCardKerberos\"";
            // Uses Run rather than Ok because this create is expected to fail; the same create
            // string is reused once the certificate is bound.
            var failed = Machine.Run(create);
            Assert.Equal(34, failed.Item1);
            Assert.StartsWith("No server certificate is bound to IIS web site 1.", failed.Item3);
            // -i prints paths in lower case, so the absence of "1:/t/pts" shows the registration
            // was rolled back along with the folder checked next.
            Assert.DoesNotContain("1:/t/pts", Machine.Ok("-i"));
            Assert.False(Directory.Exists(Machine.Site("T", "Pts")));

            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            var webServer = new IISObject("IIS://localhost/W3SVC/1");
            // SSLCertHash takes one two-digit lower-case hex string per hash byte, for example
            // bytes 0x0A and 0xFF become "0a" and "ff". SSLStoreName names the machine store where
            // the certificate was just added.
            webServer.setPropertyValue("SSLCertHash", cert.GetCertHash().Select(b => (object)b.ToString("x2")).ToArray());
            webServer.setPropertyValue("SSLStoreName", "My");
            // Handle on the local group that create is expected to fill and remove is expected to
            // delete.
            var ptsUsers = new LocalGroupInfo("ObrotroPTServiceUsers");
            try
            {
                Machine.Ok(create);
                Assert.Equal("4 2", Service());
                // Create adds the application pool's account to the service's user group.
                Assert.True(ptsUsers.HasMember(new NTAccount(@"IIS AppPool\WebInterfaceAppPool")));
                string ptsConfig = File.ReadAllText(exe + ".config");
                Assert.Contains("thumb=\"" + cert.Thumbprint + "\"", ptsConfig);
                // The producer id is built from the location: 1:/T/Pts becomes producer-1-t-pts,
                // with the IIS site id, lower-case path segments and dashes.
                Assert.Contains("producer-1-t-pts", ptsConfig);
                // The attributes of the collections are kept: without them the service turns no token into a logon.
                Assert.Contains("<services certificatePath=\"obrotro.deliveryservices/certificateManager\" claimsFactoryPath=", ptsConfig);
                // Both the service's trusted issuer and the site's relying parties (checked below)
                // name site 1's bound certificate as iis-site-1-cert.
                Assert.Contains("<trustedIssuers decipherId=\"iis-site-1-cert\">", ptsConfig);
                string webConfig = File.ReadAllText(Machine.Site("T", "Pts", "web.config"));
                Assert.Contains("<add key=\"AG_PTS_PRODUCER_ID\" value=\"producer-1-t-pts\" />", webConfig);
                Assert.Contains("name=\"ProtocolTransition\"", webConfig);
                // Issued tokens get a fixed two-minute lifetime: default and maximum are both
                // 00:02:00.
                Assert.Contains("<relyingParties signingId=\"iis-site-1-cert\" defaultLifetime=\"00:02:00\" maxLifetime=\"00:02:00\">", webConfig);

                // Removing the only site that uses the service stops and disables it and deletes
                // the group. The producer and thumbprint leave the service config, while the
                // services attributes stay.
                Machine.Ok("-r \"WICurrent=1:/T/Pts\"");
                Assert.Equal("1 4", Service());
                Assert.False(ptsUsers.Exists());
                ptsConfig = File.ReadAllText(exe + ".config");
                Assert.DoesNotContain("producer-1-t-pts", ptsConfig);
                Assert.DoesNotContain(cert.Thumbprint, ptsConfig);
                Assert.Contains("<services certificatePath=", ptsConfig);

                // -n to and from SmartCardKerberos enables and disables the service for the site.
                Machine.Ok(create.Replace("=SmartCardKerberos", "=SmartCard"));
                // The site is recreated with plain SmartCard so the service starts off; -n then
                // switches the method without recreating the site.
                Machine.Ok("-n \"WICurrent=1:/T/Pts,AGAuthenticationMethod=SmartCardKerberos\"");
                Assert.Equal("4 2", Service());
                Assert.Contains("AGAuthenticationMethod=SmartCardKerberos", File.ReadAllText(Machine.Site("T", "Pts", "conf", "WebInterface.conf")));
                string siteWebConfig = Machine.Site("T", "Pts", "web.config");
                // Adds a binding of the site's own inside system.serviceModel, so disabling can be
                // shown to strip only the service's parts and keep what the site added.
                File.WriteAllText(siteWebConfig, File.ReadAllText(siteWebConfig).Replace("<system.serviceModel>",
                    "<system.serviceModel><bindings><netNamedPipeBinding><binding name=\"SiteOwn\" /></netNamedPipeBinding></bindings>"));
                Machine.Ok("-n \"WICurrent=1:/T/Pts,AGAuthenticationMethod=SmartCard\"");
                Assert.Equal("1 4", Service());
                // The site's web.config loses the service's sections and endpoint, and keeps the rest.
                webConfig = File.ReadAllText(siteWebConfig);
                Assert.DoesNotContain("<obrotro.deliveryservices>", webConfig);
                Assert.DoesNotContain("iis-site-1-cert", webConfig);
                Assert.DoesNotContain("name=\"ProtocolTransition\"", webConfig);
                // The producer id app setting stays in web.config after disabling; only the
                // service sections and endpoint go.
                Assert.Contains("<add key=\"AG_PTS_PRODUCER_ID\" value=\"producer-1-t-pts\" />", webConfig);
                Assert.Contains("<system.web>", webConfig);
                Assert.Contains("<binding name=\"SiteOwn\" />", webConfig);
                Machine.Ok("-n \"WICurrent=1:/T/Pts,AGAuthenticationMethod=SmartCardKerberos\"");
                Assert.Equal("4 2", Service());
                webConfig = File.ReadAllText(Machine.Site("T", "Pts", "web.config"));
                Assert.Contains("name=\"ProtocolTransition\"", webConfig);
                Assert.Contains("<add key=\"AG_PTS_PRODUCER_ID\"", webConfig);
            }
            finally
            {
                // Run, not Ok, so cleanup does not fail the test when the site is already gone or
                // was never made.
                Machine.Run("-r \"WICurrent=1:/T/Pts\"");
                store.Remove(cert);
                store.Close();
                webServer.setPropertyValue("SSLStoreName", "");
                // Deletes the whole product key and the service key, including the values written
                // above.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WindowsInstallerStandIn\Products\{EEC9F265-100F-46EB-895C-76E21482E070}");
                Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\ObrotroProtocolTransition");
            }
        }
    }
}

/*
 * Runs the protocol transition service class in this process against tokens from TokenFixture's
 * services. Each test calls DoTransition with a token and the current process id, then checks the
 * returned handle or the exception, and the lines written to the service log. The constructor
 * narrows PTSAccess.txt to its owner, deletes the log and installs the configured logger. Dispose
 * removes the logger again, so the static provider never outlives a test.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Security.Principal;
using Obrotro.DeliveryServices.Logging.Common;
using Obrotro.DeliveryServices.Logging.Interfaces;
using Obrotro.DeliveryServices.ProtocolTransition.BL;
using Obrotro.DeliveryServices.ProtocolTransition.ClientProxy;
using Obrotro.DeliveryServices.ProtocolTransition.Contract;
using Obrotro.DeliveryServices.ProtocolTransition.WCFServices;
using Obrotro.DeliveryServices.Security.Claims;
using Obrotro.DeliveryServices.Security.Claims.Abstractions;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Messages;
using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Saml11;
using Obrotro.Services.Win32;
using DeliveryServices.Tests;
using Mono.Unix;
using Xunit;

namespace ProtocolTransition.Tests
{
    /// <summary>
    /// Calls the WCF service class in this process (Mono has no working named-pipe client), as a caller
    /// whose process id is this one.
    /// </summary>
    public class ProtocolTransitionServiceTests : IClassFixture<TokenFixture>, IDisposable
    {
        /// <summary>
        /// The exact text the service logs for a failed transition; it is counted and searched for
        /// below.
        /// </summary>
        const string ERROR_LINE = " 1 65 ERROR The protocol transition failed with an exception.";
        readonly ITokenServices services;
        /// <summary>
        /// The configured logger writes beside the test assembly. Deleting this file in the
        /// constructor means each test reads only its own lines.
        /// </summary>
        readonly string log = Path.Combine(Path.GetDirectoryName(typeof(ProtocolTransitionServiceTests).Assembly.Location), "ProtocolTransition.Tests.log");

        public ProtocolTransitionServiceTests(TokenFixture fixture)
        {
            services = fixture.Services;
            // PTSAccess.txt beside the service is readable by its owner only.
            new UnixFileInfo(Path.Combine(Path.GetDirectoryName(typeof(TokenFixture).Assembly.Location), "PTSAccess.txt")).FileAccessPermissions = FileAccessPermissions.UserRead | FileAccessPermissions.UserWrite;
            File.Delete(log);
            // As the service's Program.Main does before it starts the host.
            Logger.LogProvider = (ILogger)new LoggerFactory().CreateObject(ConfigurationManager.GetSection("obrotro.deliveryservices/logger") as LoggerConfigurationSection);
        }

        public void Dispose()
        {
            Logger.LogProvider = null;
        }

        static IClaimsPrincipal User(string name)
        {
            return new ClaimsPrincipalFactoryBase().CreatePrincipal(new GenericIdentity(name, "Kerberos"), new Claim[0]);
        }

        /// <summary>
        /// Requests a token for the "pts" relying party with no claims, so only the user name and
        /// the issuer vary.
        /// </summary>
        string Issue(string issuer, string user)
        {
            var request = new RequestToken { ServiceId = "pts", ServiceUrl = "http://localhost/", RequestTokenTemplate = "default" };
            return services[issuer].TokenRequest(User(user), request).Token;
        }

        static IntPtr DoTransition(string token)
        {
            // The caller's process id tells the service which process should receive the handle.
            return new ProtocolTransitionService().DoTransition(token, (uint)Process.GetCurrentProcess().Id);
        }

        [Fact]
        public void ValidTokenOfAnAllowedUserGivesTheCallerAHandle()
        {
            // PTSAccess.txt is readable by its owner, the account that runs the tests; DOMAIN\user names
            // are translated to user principal names first.
            IntPtr handle = DoTransition(Issue("sts", "WORKGROUP\\" + Environment.UserName));

            // A non-zero handle means the transition succeeded. Closing it must succeed too, which
            // also keeps handles from piling up across runs.
            Assert.NotEqual(IntPtr.Zero, handle);
            Assert.True(NativeMethods.CloseHandle(handle));
            Assert.DoesNotContain(" ERROR ", File.ReadAllText(log));
        }

        [Fact]
        public void EmptyExpiredAndForeignTokensAreRefusedAndLogged()
        {
            // An empty token is refused before any token work, with the parameter named tokenStr.
            ArgumentNullException e = Assert.Throws<ArgumentNullException>(() => DoTransition(""));
            Assert.Equal("tokenStr", e.ParamName);

            DateTime past = DateTime.UtcNow.AddHours(-1);
            // Expired fifty minutes ago: issued an hour back for ten minutes.
            string expired = new Token("sts", User(Environment.UserName + "@localhost"), past, past.AddMinutes(10), "http://localhost/", "default", services["sts"].RelyingParties["pts"], null).Serialize();
            Assert.Throws<ExpiredException>(() => DoTransition(expired));
            Assert.Throws<IssuerNotTrustedException>(() => DoTransition(Issue("rogue", Environment.UserName + "@localhost")));

            string text = File.ReadAllText(log);
            // Splitting on the error line yields one piece more than its occurrences. The count
            // must be 3 because each refusal (empty, expired, untrusted issuer) logs it once.
            Assert.Equal(3, text.Split(new[] { ERROR_LINE }, StringSplitOptions.None).Length - 1);
            Assert.Contains(typeof(ExpiredException).FullName, text);
            Assert.Contains(typeof(IssuerNotTrustedException).FullName, text);
        }

        [Fact]
        public void UserThatMayNotReadPTSAccessIsRefusedAndLogged()
        {
            // nobody is not the owner of PTSAccess.txt, which only its owner may read, so the
            // access check fails.
            SecurityException e = Assert.Throws<SecurityException>(() => DoTransition(Issue("sts", "nobody@localhost")));

            Assert.Equal("AccessCheckFailed", e.Message);
            string text = File.ReadAllText(log);
            // The warning names the user without the @localhost part.
            Assert.Contains(" 2 65 WARNING The user nobody failed the access check of the Protocol Transition Service.", text);
            Assert.Contains(ERROR_LINE, text);
        }

        [Fact]
        public void ClientProxyUsesTheEndpointThatTheSiteManagerWrites()
        {
            ProtocolTransitionServiceProxy proxy = new ProtocolTransitionServiceProxy();
            // The proxy's address must match the URI of the site manager's controller, so client
            // and service agree on the endpoint.
            Assert.Equal(new ProtocolTransitionServiceController().ServiceUri, proxy.Endpoint.Address.Uri);
            Assert.Equal(typeof(IProtocolTransitionService), proxy.Endpoint.Contract.ContractType);
        }
    }
}

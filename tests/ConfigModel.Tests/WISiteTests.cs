/*
 * Loads a WI site built from the Conf text and checks the parsed farm, servers and authentication.
 * It then adds a second farm and anonymous logon as the console's dialogs would, and saves.
 * Finally it checks both the written text and a fresh reload from disk.
 */
using System.Collections.Generic;
using System.Linq;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Routing.Server;
using Xunit;

namespace ConfigModel.Tests
{
    [Collection("registry")]
    public class WISiteTests
    {
        /// <summary>
        /// Two servers precede the farm options, which apply to both; the leading comment line is
        /// checked after saving to show it is kept.
        /// </summary>
        const string Conf =
            "# Web Interface site\r\n" +
            "Farm1=alpha,beta,Name:Main,XMLPort:8080,Transport:HTTPS,SSLRelayPort:443,BypassDuration:10,LoadBalance:On,TicketTimeToLive:200,RADETicketTimeToLive:200\r\n" +
            "Farm1Groups=Sales,Support\r\n" +
            "WIAuthenticationMethods=Explicit\r\n";

        /// <summary>
        /// A List rather than an array, so farms can be indexed by position after reload.
        /// </summary>
        static List<MPSFarmConfig> Farms(Configuration cfg)
        {
            return cfg.MPSFarmConfigs.Cast<MPSFarmConfig>().ToList();
        }

        [Fact]
        public void LoadChangeSaveAndReloadWISite()
        {
            string dir = Sites.MakeFolder("WebInterface", "WebInterface.conf", Conf);
            LocalSite site = Sites.Load(dir, "WI");

            Assert.Equal("Test Site", site.CompoundDisplayName);
            // The bootstrap file names the WebInterface authentication point, which is expected to
            // give AuthPointWI.
            Assert.IsType<AuthPointWI>(site.AuthPoint);
            WIConfiguration cfg = Assert.IsType<WIConfiguration>(site.Configuration);
            Assert.Empty(cfg.ErrorLog.Cast<object>());
            MPSFarmConfig farm = Farms(cfg).Single();
            Assert.Equal("Main", farm.Name);
            // BypassDuration:10 in the file reads back as 600, sixty times the stored number.
            Assert.Equal(600, farm.FailedServerBypassDuration);
            Assert.True(farm.UseLoadBalancing);
            Assert.Equal(new[] { "Sales", "Support" }, farm.UserGroups);
            MPSConnectionConfig[] servers = farm.Connections.Cast<MPSConnectionConfig>().ToArray();
            Assert.Equal(new[] { "alpha", "beta" }, servers.Select(s => s.Address));
            // XMLPort and Transport from the farm line apply to each server listed in it.
            Assert.All(servers, s => { Assert.Equal(8080, s.Port); Assert.Equal(XMLServiceTransport.HTTPS, s.Transport); });
            Assert.True(cfg.AuthenticationConfiguration.ExplicitUDP.Enabled);
            Assert.False(cfg.AuthenticationConfiguration.Anonymous.Enabled);

            // A second farm and anonymous logon, as the console's dialogs set them.
            MPSFarmConfig second = cfg.CreateMPSFarmConfig();
            second.Name = "Backup";
            MPSConnectionConfig conn = second.CreateMPSConnectionConfig("gamma");
            conn.Port = 81;
            second.Connections = new[] { conn };
            // The loaded farm is listed first, so it stays Farm1 and the new one is written as
            // Farm2.
            cfg.MPSFarmConfigs = new[] { farm, second };
            cfg.AuthenticationConfiguration.Anonymous.Enabled = true;
            site.SaveAllConfigurations();

            string text = Sites.Conf(dir, "WebInterface.conf");
            // Only the port was set on the new connection, so Transport:HTTP is expected as the
            // default written.
            Assert.Contains("Farm2=gamma,Name:Backup,XMLPort:81,Transport:HTTP", text);
            // The methods are expected in this order, Anonymous before Explicit, whatever order
            // they were enabled in.
            Assert.Contains("WIAuthenticationMethods=Anonymous,Explicit", text);
            Assert.Contains("# Web Interface site", text);

            // A reload from disk is expected to keep the farms in list order and explicit logon
            // still on.
            WIConfiguration again = (WIConfiguration)Sites.Load(dir, "WI").Configuration;
            Assert.Equal(new[] { "Main", "Backup" }, Farms(again).Select(f => f.Name));
            Assert.Equal(81, Farms(again)[1].Connections.Cast<MPSConnectionConfig>().Single().Port);
            Assert.True(again.AuthenticationConfiguration.Anonymous.Enabled);
            Assert.True(again.AuthenticationConfiguration.ExplicitUDP.Enabled);
        }
    }
}

/*
 * Loads a PNA site from a temporary folder holding WebInterface.conf and the client config.xml,
 * then checks how the client XML is read. It changes two settings, saves, and reloads to check
 * that they round-trip while the untouched settings survive the rewrite. Being in the registry
 * collection keeps it from running alongside the other classes that register the mock site
 * manager.
 */
using System.Linq;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient.UI;
using Xunit;

namespace ConfigModel.Tests
{
    [Collection("registry")]
    public class PNASiteTests
    {
        /// <summary>
        /// Each element is read back by the test: Desktop ignore, the programs root folder named
        /// Apps, an https enumeration address, sson listed before prompt, and a password-change
        /// block that must parse with an empty error log.
        /// </summary>
        internal const string ClientXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
            "<PNAgent_Configuration>\r\n" +
            "  <FolderDisplay><StartMenuDisplay><Enabled>true</Enabled><RootFolder root=\"programs\">Apps</RootFolder></StartMenuDisplay></FolderDisplay>\r\n" +
            "  <DesktopIntegration><StartMenu>add</StartMenu><Desktop>ignore</Desktop></DesktopIntegration>\r\n" +
            "  <Request><Enumeration><Location replaceServerLocation=\"true\">https://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location></Enumeration></Request>\r\n" +
            "  <Logon><LogonMethod>sson</LogonMethod><LogonMethod>prompt</LogonMethod></Logon>\r\n" +
            "  <ChangePassword><Allow>Expired-Only</Allow><Method>Proxy</Method></ChangePassword>\r\n" +
            "</PNAgent_Configuration>\r\n";

        [Fact]
        public void LoadChangeSaveAndReloadPNASite()
        {
            string dir = Sites.MakeFolder("WebInterface", "WebInterface.conf", "Farm1=alpha,Name:Main\r\n", "config.xml", ClientXml);
            LocalSite site = Sites.Load(dir, "PNA");

            Assert.IsType<PNAConfiguration>(site.Configuration);
            PNAClientConfiguration client = site.ClientConfiguration;
            Assert.Empty(client.ErrorLog.Cast<object>());
            Assert.Equal(DesktopIntegrationOptions.IGNORE, client.DIConfig.Desktop);
            Assert.Equal("Apps", client.ShortcutDisplayConfig.MenuConfig.FolderName.Value);
            Assert.True(client.ShortcutDisplayConfig.MenuConfig.InProgramsMenu);
            // UseHTTPS is expected to follow the https scheme of the enumeration Location.
            Assert.True(client.UseHTTPS);
            // sson is the first LogonMethod, so single sign-on is expected as the default, with
            // prompt only enabled.
            Assert.True(client.LogonConfig.SingleSignOn.DefaultMethod);
            Assert.True(client.LogonConfig.Prompt.Enabled);

            client.DIConfig.Desktop = DesktopIntegrationOptions.REPLACE;
            client.ShortcutDisplayConfig.MenuConfig.FolderName.Value = "Work";
            // Saving is expected to write the enum value in lower case, REPLACE becoming
            // "replace".
            site.SaveAllConfigurations();

            string xml = Sites.Conf(dir, "config.xml");
            Assert.Contains("<Desktop>replace</Desktop>", xml);
            Assert.Contains(">Work</RootFolder>", xml);
            // A fresh load from disk sees only what was written, so the checks below also prove
            // that the untouched settings were kept.
            PNAClientConfiguration again = Sites.Load(dir, "PNA").ClientConfiguration;
            Assert.Empty(again.ErrorLog.Cast<object>());
            Assert.Equal(DesktopIntegrationOptions.REPLACE, again.DIConfig.Desktop);
            Assert.Equal("Work", again.ShortcutDisplayConfig.MenuConfig.FolderName.Value);
            Assert.True(again.UseHTTPS);
            Assert.True(again.LogonConfig.SingleSignOn.DefaultMethod);
            Assert.True(again.LogonConfig.Prompt.Enabled);
        }
    }
}

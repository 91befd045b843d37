/*
 * Drives the client proxy and PNA application type dialogs of a site and checks the lines they
 * write to WebInterface.conf. Each Run triggers an action by its string key and passes the dialogs
 * it opens, in order, to the handlers given. A button click inside one handler that opens a dialog
 * or message box is therefore met by the next handler in the list.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Xunit;
using static ConsoleSecureAccess.Tests.Host;

namespace ConsoleSecureAccess.Tests
{
    [Collection("console")]
    public class ClientTests
    {
        /// <summary>
        /// Written as config.xml beside WebInterface.conf for sites loaded as PNA, here and in the
        /// secure access tests.
        /// </summary>
        internal const string PNAClient = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PNAgent_Configuration><Logon><LogonMethod>prompt</LogonMethod></Logon></PNAgent_Configuration>\r\n";

        [Fact]
        public void ClientProxySavesRulesAndDefault()
        {
            // The seeded rule reads address/mask, proxy type, host:port, then the default rule
            // *,Auto,-; the form lists it as address|mask|type text|host|port.
            string dir = MakeSite("WebInterface.conf", "ClientProxy=10.0.0.0/255.0.0.0,Socks,proxy.example.com:1080,*,Auto,-\r\n");
            Run(Load(dir, "WI"), "Task_ClientProxy_Name",
                form =>
                {
                    Assert.Equal("10.0.0.0|255.0.0.0|" + Text("ClientProxy_Socks") + "|proxy.example.com|1080", Rows(form)[0]);
                    // Add opens the add dialog; once it closes, the new rule is row 1 and the
                    // default rule row 2, so Edit changes the default before OK writes the file.
                    Click(form, "u_AddButton");
                    Select(form, 2);
                    Click(form, "u_EditButton");
                    Click(form, "u_okButton");
                },
                add =>
                {
                    Find<Control>(add, "u_AddressValue").Text = "192.168.0.0";
                    Choose(add, "u_proxyValue", "ClientProxy_Https");
                    Find<TextBox>(add, "u_proxyAddrValue").Text = "secure.example.com";
                    Find<TextBox>(add, "u_proxyPortValue").Text = "port";
                    // OK with no mask yet shows the invalid-mask message and keeps the dialog
                    // open; after the mask is set, the non-numeric port brings the invalid-port
                    // message, and only 8080 lets the dialog close.
                    Click(add, "u_okButton");
                    Find<Control>(add, "u_MaskValue").Text = "255.255.0.0";
                    Click(add, "u_okButton");
                    Find<TextBox>(add, "u_proxyPortValue").Text = "8080";
                    Click(add, "u_okButton");
                },
                Message("MessageBox_ClientProxy_InvalidMask_Message"),
                Message("MessageBox_ClientProxy_InvalidProxyPort_Message"),
                edit =>
                {
                    Choose(edit, "u_proxyValue", "ClientProxy_None");
                    Click(edit, "u_okButton");
                });
            // The HTTPS choice is stored as Secure, the new rule goes before the default, and the
            // default's type changes from Auto to None.
            Assert.Contains("ClientProxy=10.0.0.0/255.0.0.0,Socks,proxy.example.com:1080,192.168.0.0/255.255.0.0,Secure,secure.example.com:8080,*,None,-\r\n", Conf(dir));

            // Shown again; Cancel keeps the file.
            string before = Conf(dir);
            Run(Load(dir, "WI"), "Task_ClientProxy_Name",
                form =>
                {
                    // Row 1 is the added rule, its Secure type shown again as the HTTPS text.
                    Assert.Equal(Text("ClientProxy_Https"), Rows(form)[1].Split('|')[2]);
                    Select(form, 0);
                    Click(form, "u_RemoveButton");
                    Click(form, "u_cancelButton");
                });
            Assert.Equal(before, Conf(dir));
        }

        [Fact]
        public void PNAApplicationTypeAndClientProxyUseTheSiteFiles()
        {
            // No ClientProxy line is seeded, yet the list has a row 0 for Edit; the line written
            // ends without the trailing - field that the WI site's line has.
            string dir = MakeSite("WebInterface.conf", "Farm1=alpha,Name:Main\r\n", "config.xml", PNAClient);
            LocalSite site = Load(dir, "PNA");
            Run(site, "Task_ClientProxy_Name",
                form =>
                {
                    Select(form, 0);
                    Click(form, "u_EditButton");
                    Click(form, "u_okButton");
                },
                edit =>
                {
                    Choose(edit, "u_proxyValue", "ClientProxy_Socks");
                    Find<TextBox>(edit, "u_proxyAddrValue").Text = "bad address!";
                    Find<TextBox>(edit, "u_proxyPortValue").Text = "1080";
                    // The address with a space and ! is refused with the invalid-address message;
                    // the port stays 1080 for the second OK.
                    Click(edit, "u_okButton");
                    Find<TextBox>(edit, "u_proxyAddrValue").Text = "socks.example.com";
                    Click(edit, "u_okButton");
                },
                Message("MessageBox_ClientProxy_InvalidProxyAddress_Message"));
            Assert.Contains("ClientProxy=*,Socks,socks.example.com:1080\r\n", Conf(dir));

            // Reuses the loaded site; with no ApplicationAccessMethods line the ICA radio starts
            // checked, and choosing RADE is saved as Streaming.
            Run(site, "Task_PNA_AppType_Name",
                form =>
                {
                    Assert.True(Find<RadioButton>(form, "u_IcaAppsRadio").Checked);
                    Find<RadioButton>(form, "u_RadeAppsRadio").Checked = true;
                    Click(form, "u_okButton");
                });
            Assert.Contains("ApplicationAccessMethods=Streaming\r\n", Conf(dir));
            // A freshly loaded site shows RADE checked, so the choice comes back from the file.
            Run(Load(dir, "PNA"), "Task_PNA_AppType_Name",
                form =>
                {
                    Assert.True(Find<RadioButton>(form, "u_RadeAppsRadio").Checked);
                    Click(form, "u_cancelButton");
                });
        }
    }
}

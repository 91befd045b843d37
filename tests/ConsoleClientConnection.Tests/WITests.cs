/*
 * Checks that a WI site's client connection and workspace control dialogs write their choices to
 * WebInterface.conf and show them again when opened later. Each test builds a site folder holding
 * only WebInterface.conf and runs a site action through Screens.Run. It asserts whole key=value
 * lines in the saved file, then reopens the dialog on a freshly loaded site to compare the
 * controls. A final cancel must leave the file unchanged.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ConfigModel.Tests.Sites;
using static ConsoleClientConnection.Tests.Screens;

namespace ConsoleClientConnection.Tests
{
    /// <summary>
    /// Shares the collection with the other console tests, so xUnit never runs their dialogs at the
    /// same time.
    /// </summary>
    [Collection("console")]
    public class WITests
    {
        // The WebInterface.conf that the site manager gives a new site.
        const string SiteConf = "Farm1=srv1,Name:Main,XMLPort:8080,Transport:HTTP,SSLRelayPort:443\r\nAuthenticationPoint=WebInterface\r\nApplicationAccessMethods=Remote\r\nVersion=5.3.0.34\r\n";

        [Fact]
        public void SessionPreferencesAreSavedAndShownAgain()
        {
            // A WI site folder with WebInterface.conf as its only file.
            string dir = MakeFolder("WebInterface", "WebInterface.conf", SiteConf);
            Run(Load(dir, "WI"), "Task_MCMWI_ClientConnection_Name", form =>
            {
                Check(Page(form, "User customizations"), "u_EnableKiosk", true);
                Find<NumericUpDown>(Page(form, "Web sessions"), "u_Duration").Value = 45;
                Check(Page(form, "Persistent URLs"), "u_AllowBookmarks", true);
                Control performance = Page(form, "Connection performance");
                Check(performance, "u_EnBandwidth", true);
                Check(performance, "u_AllowCustomAudio", true);
                Control display = Page(form, "Display");
                Check(display, "u_AllowCustomWindowSize", false);
                Check(display, "u_AllowFontSmoothing", false);
                Control resources = Page(form, "Local resources");
                // Index 1 is saved as TransparentKeyPassthrough=Remote and shown again as the
                // ClientConnect_Remote text.
                Find<ComboBox>(resources, "u_ApplyKeysWhen").SelectedIndex = 1;
                Check(resources, "u_AllowCustomWindowsKeys", true);
                Check(resources, "u_EnablePDASync", true);
                Check(resources, "u_ProvideToAll", true);
                Check(Page(form, "Client name"), "u_overrideIcaClientname", true);
                Click(form, "u_okButton");
            });
            string conf = Conf(dir, "WebInterface.conf");
            // Appending "\r\n" makes each match end at the end of a line, so
            // "WebSessionTimeout=45" cannot match a value such as 450.
            foreach (string line in new[] { "KioskMode=On", "WebSessionTimeout=45", "EnablePassthroughURLs=On", "AllowBandwidthSelection=On",
                "AllowCustomizeAudio=On", "AllowCustomizeWinSize=Off", "AllowFontSmoothing=Off", "TransparentKeyPassthrough=Remote",
                "AllowCustomizeTransparentKeyPassthrough=On", "EnableVirtualCOMPortEmulation=On", "SpecialFolderRedirection=On", "OverrideIcaClientname=On" })
                Assert.Contains(line + "\r\n", conf);

            // Shown again; a timeout below the site's minimum (one minute) is held at the minimum.
            Run(Load(dir, "WI"), "Task_MCMWI_ClientConnection_Name", form =>
            {
                Assert.True(IsChecked(Page(form, "User customizations"), "u_EnableKiosk"));
                Assert.Equal(Text("ClientConnect_Remote"), Find<ComboBox>(Page(form, "Local resources"), "u_ApplyKeysWhen").Text);
                Assert.False(IsChecked(Page(form, "Display"), "u_AllowFontSmoothing"));
                NumericUpDown timeout = Find<NumericUpDown>(Page(form, "Web sessions"), "u_Duration");
                Assert.Equal(45, timeout.Value);
                // Typed in, as the keyboard does it (UserEdit), so that the text is parsed.
                typeof(UpDownBase).GetProperty("UserEdit", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timeout, true);
                // Zero is below the control's minimum; reading Value parses the typed text and
                // clamps it to 1.
                timeout.Text = "0";
                Assert.Equal(1, timeout.Value);
                Click(form, "u_okButton");
            });
            // The clamped value, not the typed one, is what OK saves.
            Assert.Contains("WebSessionTimeout=1\r\n", Conf(dir, "WebInterface.conf"));

            // Cancel keeps the file.
            conf = Conf(dir, "WebInterface.conf");
            // A changed checkbox followed by cancel must leave the file exactly as read just
            // above.
            Run(Load(dir, "WI"), "Task_MCMWI_ClientConnection_Name", form =>
            {
                Check(Page(form, "Client name"), "u_overrideIcaClientname", false);
                Click(form, "u_cancelButton");
            });
            Assert.Equal(conf, Conf(dir, "WebInterface.conf"));
        }

        [Fact]
        public void WorkspaceControlReconnectOptionsAreSavedAndShownAgain()
        {
            string dir = MakeFolder("WebInterface", "WebInterface.conf", SiteConf);
            Run(Load(dir, "WI"), "Task_WI_WorkspaceCtrl_Name", form =>
            {
                // This action's dialog has no page tree, so its controls are found directly on the
                // form.
                Check(form, "u_atLogin", false);
                Check(form, "u_afterLoginDisconnect", true);
                Check(form, "u_afterLoginCustomise", false);
                Click(form, "u_okButton");
            });
            string conf = Conf(dir, "WebInterface.conf");
            // Each checkbox above maps to one of these lines; the "\r\n" appended below keeps each
            // match to a whole line.
            foreach (string line in new[] { "ReconnectAtLogin=None", "ReconnectButton=Disconnected", "AllowCustomizeReconnectButton=Off", "AllowCustomizeReconnectAtLogin=On" })
                Assert.Contains(line + "\r\n", conf);

            Run(Load(dir, "WI"), "Task_WI_WorkspaceCtrl_Name", form =>
            {
                Assert.False(IsChecked(form, "u_atLogin"));
                Assert.True(IsChecked(form, "u_afterLoginDisconnect"));
                Assert.False(IsChecked(form, "u_afterLoginCustomise"));
                // Changed and then cancelled, so the file must stay as saved.
                Check(form, "u_atLogin", true);
                Click(form, "u_cancelButton");
            });
            Assert.Equal(conf, Conf(dir, "WebInterface.conf"));
        }
    }
}

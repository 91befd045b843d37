/*
 * Drives the console's PNA site dialogs for session options and application shortcuts from start
 * to finish. Each test builds a site folder with MakeSite and runs a site action through
 * Screens.Run, whose handler changes controls and clicks OK. It then reads config.xml, flattened
 * by Xml, and WebInterface.conf to check what was written. A second Run on a freshly loaded site
 * checks that the saved values are shown again, changes something, cancels, and asserts the
 * flattened file is unchanged. Refusal cases pass extra Message handlers after the dialog's
 * handler, so each expected message box is matched in the order it appears.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static ConfigModel.Tests.Sites;
using static ConsoleClientConnection.Tests.Screens;

namespace ConsoleClientConnection.Tests
{
    /// <summary>
    /// xUnit runs tests that share a collection one after another; Screens.Run picks new forms from
    /// the process-wide Application.OpenForms, so tests running at once could take each other's
    /// dialogs.
    /// </summary>
    [Collection("console")]
    public class PNATests
    {
        // The configuration files that the site manager gives a new services site.
        const string SiteConf = "Farm1=localhost,Name:Farm1,XMLPort:80,Transport:HTTP,SSLRelayPort:443\r\nAuthenticationPoint=WebInterface\r\nApplicationAccessMethods=Remote\r\nVersion=5.3.0.34\r\n";
        /// <summary>
        /// A minimal config.xml: none of the session or shortcut elements asserted below appear
        /// here, so a match in the saved file can only come from the dialog's save.
        /// </summary>
        const string ClientXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PNAgent_Configuration>\r\n" +
            "  <Request><Enumeration><Location replaceServerLocation=\"true\">http://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location></Enumeration></Request>\r\n" +
            "  <Logon><LogonMethod>prompt</LogonMethod></Logon>\r\n" +
            "  <ChangePassword><Allow>Never</Allow><Method>Direct-Only</Method></ChangePassword>\r\n" +
            "</PNAgent_Configuration>\r\n";

        /// <summary>The site's config.xml without the white space between elements.</summary>
        static string Xml(string dir)
        {
            // Collapses white space between tags so that Contains can match a run of elements
            // however the saver indents them, e.g. "</Logon>\r\n  <ChangePassword>" becomes
            // "</Logon><ChangePassword>".
            return Regex.Replace(Conf(dir, "config.xml"), @">\s+<", "><");
        }

        static string MakeSite()
        {
            // The returned folder path is what Load and Conf take later in the test; it is made
            // before any dialog runs.
            return MakeFolder("WebInterface", "WebInterface.conf", SiteConf, "config.xml", ClientXml);
        }

        [Fact]
        public void SessionOptionsAreSavedAndShownAgain()
        {
            string dir = MakeSite();
            // A single handler, so Run fails if the action shows any second form, such as a
            // message box.
            Run(Load(dir, "PNA"), "Task_PNA_SessionOptions_Name", form =>
            {
                Control display = Page(form, "Window size");
                // Unchecking this preset is what removes Width 1600 from the saved file (asserted
                // below).
                Check(display, "u_1600x1200", false);
                Find<NumericUpDown>(display, "u_Width").Value = 1000;
                Find<NumericUpDown>(display, "u_Height").Value = 700;
                // Adds a custom size of 1000 x 700 to u_CustomSizeList.
                Click(display, "u_Add");
                Check(display, "u_PercentRadio", true);
                Find<NumericUpDown>(display, "u_Percent").Value = 75;
                // The repeated Add with the same 75 % is not kept: the reopened list holds only
                // two items, and no message box appears because no handler exists for one.
                Click(display, "u_Add");
                Click(display, "u_Add");
                Check(display, "u_AllowFontSmoothing", false);
                Control colors = Page(form, "Color and sound");
                Check(colors, "u_TrueColor", true);
                Check(colors, "u_AudioHigh", true);
                Control resources = Page(form, "Local resources");
                Check(resources, "u_KeyRemote", true);
                Check(resources, "u_ProvideSpecialFolderRedirectionToAll", true);
                // With reconnect at login off, both ReconnectFromLogon flags are written false.
                Check(Page(form, "Workspace control"), "u_atLogin", false);
                // OK saves both config.xml and WebInterface.conf before the dialog closes.
                Click(form, "u_okButton");
            });
            string xml = Xml(dir);
            Assert.Contains("<ReconnectFromLogon><Disconnected>false</Disconnected><Active>false</Active></ReconnectFromLogon>", xml);
            // The percent size follows the seamless and fullscreen modes in this order in the
            // saved XML.
            Assert.Contains("<Mode>seamless</Mode><Mode>fullscreen</Mode><Percent>75</Percent>", xml);
            Assert.Contains("<Width>1000</Width><Height>700</Height>", xml);
            Assert.DoesNotContain("<Width>1600</Width>", xml);
            Assert.Contains("<ColorDepth><Options>8</Options></ColorDepth><Audio><Options>high</Options></Audio>", xml);
            Assert.Contains("<TransparentKeyPassthrough><Options>remote</Options></TransparentKeyPassthrough>", xml);
            Assert.Contains("<SpecialFolderRedirection modifiable=\"false\"><Enabled>true</Enabled>", xml);
            // Font smoothing is the one choice from this dialog that is checked in
            // WebInterface.conf rather than config.xml.
            Assert.Contains("AllowFontSmoothing=Off\r\n", Conf(dir, "WebInterface.conf"));

            // Load reads the site again from the folder, so the dialog shows only what was saved
            // to disk.
            Run(Load(dir, "PNA"), "Task_PNA_SessionOptions_Name", form =>
            {
                Control display = Page(form, "Window size");
                Assert.False(IsChecked(display, "u_1600x1200"));
                // A preset left untouched in the first pass is still checked.
                Assert.True(IsChecked(display, "u_1280x1024"));
                Assert.Equal(new[] { "1000 x 700", "75 %" }, Items(display, "u_CustomSizeList"));
                Assert.True(IsChecked(Page(form, "Color and sound"), "u_TrueColor"));
                Assert.True(IsChecked(Page(form, "Local resources"), "u_KeyRemote"));
                Control workspace = Page(form, "Workspace control");
                Assert.False(IsChecked(workspace, "u_atLogin"));
                // Changed and then cancelled, so the comparison below proves cancel writes nothing
                // to config.xml.
                Check(workspace, "u_atLogin", true);
                Click(form, "u_cancelButton");
            });
            Assert.Equal(xml, Xml(dir));
        }

        /// <summary>
        /// Returns the ListView's item texts in display order; Find fails unless exactly one
        /// control has this name.
        /// </summary>
        static string[] Items(Control root, string list)
        {
            ListView view = Find<ListView>(root, list);
            string[] items = new string[view.Items.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = view.Items[i].Text;
            return items;
        }

        [Fact]
        public void ShortcutPlacesAndRemovalAreSavedAndShownAgain()
        {
            string dir = MakeSite();
            // Saves shortcut placement and removal choices, then reopens to see them again.
            Run(Load(dir, "PNA"), "Task_PNA_AppShortcuts_Name", form =>
            {
                Control menu = Page(form, "Start menu");
                Check(menu, "u_UseAdmin", true);
                Check(menu, "u_PlaceAlways", true);
                Check(menu, "u_StartMenuFolderCb", true);
                // A backslash separates the subfolders here; the refusal test shows a forward
                // slash is rejected.
                Find<TextBox>(menu, "u_FolderName").Text = @"Apps\Work";
                Control desktop = Page(form, "Desktop");
                Check(desktop, "u_UseApp", true);
                Check(Page(form, "Notification area"), "u_DisplayInSyssTray", false);
                Control removal = Page(form, "Shortcut removal");
                Check(removal, "u_RemovePNAShortcuts", true);
                Check(removal, "u_OnExit", true);
                Check(removal, "u_PNAAndUser", true);
                // Written as the directoryDepth attribute of RefreshApp.
                Find<NumericUpDown>(removal, "u_FolderDepth").Value = 3;
                Click(form, "u_okButton");
            });
            string xml = Xml(dir);
            // u_OnExit turns on Exit only; Logoff stays false.
            Assert.Contains("<FileCleanup><Logoff>false</Logoff><Exit>true</Exit><RefreshApp directoryDepth=\"3\">true</RefreshApp></FileCleanup>", xml);
            Assert.Contains("<Enabled modifiable=\"false\" forcedefault=\"true\">true</Enabled><RootFolder root=\"programs\">Apps\\Work</RootFolder>", xml);
            Assert.Contains("<SystemTrayDisplay><Enabled>false</Enabled></SystemTrayDisplay>", xml);
            // The desktop and Start menu choices made above are written as these two values.
            Assert.Contains("<DesktopIntegration><StartMenu>ignore</StartMenu><Desktop>replace</Desktop></DesktopIntegration>", xml);

            Run(Load(dir, "PNA"), "Task_PNA_AppShortcuts_Name", form =>
            {
                Control menu = Page(form, "Start menu");
                Assert.True(IsChecked(menu, "u_PlaceAlways"));
                Assert.Equal(@"Apps\Work", Find<TextBox>(menu, "u_FolderName").Text);
                Assert.True(IsChecked(Page(form, "Desktop"), "u_UseApp"));
                Assert.False(IsChecked(Page(form, "Notification area"), "u_DisplayInSyssTray"));
                Control removal = Page(form, "Shortcut removal");
                Assert.True(IsChecked(removal, "u_OnExit"));
                Assert.Equal(3, Find<NumericUpDown>(removal, "u_FolderDepth").Value);
                // Unchecked and then cancelled, so the XML must match the first save exactly.
                Check(removal, "u_RemovePNAShortcuts", false);
                Click(form, "u_cancelButton");
            });
            Assert.Equal(xml, Xml(dir));
        }

        [Fact]
        public void ShortcutFolderThatIsEmptyOrNoPathIsRefused()
        {
            string dir = MakeSite();
            // Four handlers: the shortcut dialog, then the three message boxes it raises, in that
            // order; Run fails if any of them never appears.
            Run(Load(dir, "PNA"), "Task_PNA_AppShortcuts_Name",
                form =>
                {
                    Control menu = Page(form, "Start menu");
                    Check(menu, "u_UseAdmin", true);
                    Check(menu, "u_StartMenuFolderCb", true);
                    // OK with the Start menu folder on but no name raises the first message; its
                    // handler closes it and the dialog stays open.
                    Click(form, "u_okButton");
                    // A forward slash in the folder name raises the invalid path message.
                    Find<TextBox>(menu, "u_FolderName").Text = "Apps/Work";
                    Click(form, "u_okButton");
                    Find<TextBox>(menu, "u_FolderName").Text = "Apps";
                    Control desktop = Page(form, "Desktop");
                    // Giving the desktop a custom folder with no name raises the third message.
                    Check(desktop, "u_UseBoth", true);
                    Check(desktop, "u_UseCustomFolder", true);
                    Click(form, "u_okButton");
                    // After the third refusal the dialog must still be open, since no save
                    // happened.
                    Assert.True(form.Visible);
                    Find<TextBox>(desktop, "u_FolderName").Text = "Desk";
                    // With both names filled in, OK saves and closes the dialog.
                    Click(form, "u_okButton");
                },
                Message("MessageBox_PNAAppShortcut_StartSubmenuNameRequired_Message"),
                Message("MessageBox_PNAAppShortcut_InvalidPath_Message"),
                Message("MessageBox_PNAAppShortcut_DesktopFolderNameRequired_Message"));
            string xml = Xml(dir);
            // Only the final accepted names are saved.
            Assert.Contains("<RootFolder root=\"programs\">Apps</RootFolder>", xml);
            Assert.Contains("<Icon><Name>Desk</Name></Icon>", xml);
        }
    }
}

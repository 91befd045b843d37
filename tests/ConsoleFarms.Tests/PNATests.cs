/*
 * Exercises PNA site dialogs built directly on a site's live configuration instead of through the
 * actions pane. Action shows a form through UI.ShowDialog, lets a drive callback operate it, and
 * saves all of the site's configurations only when the dialog returns OK. Nested dialogs opened by
 * buttons get handlers registered with UI.Expect before the click that opens them. After each save
 * the tests read WebInterface.conf or parse config.xml, then reload the site from its path and
 * reopen the form to see the saved values again, cancelling at the end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.WIForms.ManageFarms;
using Obrotro.WI.SnapIn.WIForms.PNAAppRefresh;
using Obrotro.WI.SnapIn.WIForms.PNAServerSettings;
using Xunit;

namespace ConsoleFarms.Tests
{
    public class PNATests
    {
        // A PNA site with one farm, Main.
        static LocalSite CreateSite()
        {
            return Sites.Load(Sites.Create("PNA", ",XMLService=alpha,FarmName=Main"));
        }

        /// <summary>
        /// Parsed so that assertions can use XPath rather than text matching.
        /// </summary>
        static XmlDocument Xml(LocalSite site)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Sites.Conf(site, "config.xml"));
            return xml;
        }

        /// <summary>A PNA site action: the form on the site's live configuration, saved on OK.</summary>
        static DialogResult Action<T>(LocalSite site, Func<PNAConfiguration, T> create, Action<T> drive) where T : Form
        {
            // The cast fails for a site that is not PNA; the form edits the in-memory
            // configuration, and files are written only on OK.
            DialogResult result = UI.ShowDialog(create((PNAConfiguration)site.Configuration), drive);
            if (result == DialogResult.OK)
                site.SaveAllConfigurations();
            return result;
        }

        [Fact]
        public void ManageFarmsWithContentRedirectionAndCommunicationSettings()
        {
            LocalSite site = CreateSite();
            // The lambda captures the local site, so after the reload below it builds the form
            // with the reloaded site's name.
            Func<PNAConfiguration, PNAManageFarmsForm> open = config => new PNAManageFarmsForm(site.CompoundDisplayName, config);

            Action(site, open, form =>
            {
                Control farms = UI.Find<Control>(form, "u_FarmsList");
                // Registered before the Edit click that opens the farm dialog; the add server
                // handler inside is likewise set up before its Add click.
                UI.Expect<EditFarmForm>(edit =>
                {
                    UI.Expect<AddServerForm>(server => { UI.Find<TextBox>(server, "u_ServerName").Text = "beta"; UI.Ok(server); });
                    UI.Click(UI.Find<Control>(edit, "u_ServersCtrl"), "u_AddButton");
                    // Saved as XMLPort:8080 in the farm line.
                    UI.Find<TextBox>(edit, "u_serverPortValue").Text = "8080";
                    UI.Ok(edit);
                });
                UI.ListButton(farms, "Main", "u_EditButton");
                UI.Expect<PNAAdvancedSettingsForm>(adv =>
                {
                    // Content redirection starts on; clearing it is saved as
                    // EnableFileTypeAssociation=Off.
                    Assert.True(UI.Find<CheckBox>(adv, "u_contentRedirectionCheckBox").Checked);
                    UI.Find<CheckBox>(adv, "u_contentRedirectionCheckBox").Checked = false;
                    UI.Find<NumericUpDown>(adv, "u_attemptsValue").Value = 4;
                    UI.Ok(adv);
                });
                UI.Click(form, "u_advancedButton");
                UI.Ok(form);
            });

            string conf = Sites.Conf(site, "WebInterface.conf");
            // The added server follows the existing one, comma separated, in the farm's line.
            Assert.Contains("Farm1=alpha,beta,Name:Main,XMLPort:8080,Transport:HTTP", conf);
            Assert.Contains("EnableFileTypeAssociation=Off", conf);
            Assert.Contains("ServerCommunicationAttempts=4", conf);

            // Reloaded from disk, so the second pass sees only what was saved.
            site = Sites.Load(site.SitePath);
            Action(site, open, form =>
            {
                // One row for the single farm, its cells joined by "|" and its servers by ", ".
                Assert.Equal(new[] { "Main|8080|HTTP||alpha, beta" }, UI.Rows(UI.Find<Control>(form, "u_FarmsList")));
                UI.Expect<PNAAdvancedSettingsForm>(adv =>
                {
                    Assert.False(UI.Find<CheckBox>(adv, "u_contentRedirectionCheckBox").Checked);
                    Assert.Equal(4, UI.Find<NumericUpDown>(adv, "u_attemptsValue").Value);
                    // Changed to 7 and then cancelled, so the next opening must show 4 again.
                    UI.Find<NumericUpDown>(adv, "u_attemptsValue").Value = 7;
                    UI.Cancel(adv);
                });
                UI.Click(form, "u_advancedButton");
                // The cancelled count is not shown again, nor saved by the next OK.
                UI.Expect<PNAAdvancedSettingsForm>(adv =>
                {
                    Assert.Equal(4, UI.Find<NumericUpDown>(adv, "u_attemptsValue").Value);
                    UI.Ok(adv);
                });
                UI.Click(form, "u_advancedButton");
                UI.Ok(form);
            });
            // After the outer OK the file still holds the count from the first save.
            Assert.Contains("ServerCommunicationAttempts=4", Sites.Conf(site, "WebInterface.conf"));
        }

        [Fact]
        public void ServerSettingsWithBackupUrlsAndRedirection()
        {
            LocalSite site = CreateSite();
            // The form gets both the site configuration and its ClientConfiguration.
            Func<PNAConfiguration, ServerSettingsForm> open = config => new ServerSettingsForm(site.CompoundDisplayName, config, config.ClientConfiguration);

            Action(site, open, form =>
            {
                UI.Find<CheckBox>(form, "u_UseSSL").Checked = true;
                UI.Find<CheckBox>(form, "u_refreshCheckbox").Checked = true;
                // 12 * 3600 = 43200 is written as a Period of 12 in config.xml (asserted below).
                UI.Find<DurationPicker>(form, "u_refreshValue").Duration = 12 * 3600;
                UI.Find<CheckBox>(form, "u_allowuserCheckbox").Checked = false;

                UI.Expect<FailoverForm>(failover =>
                {
                    Control list = UI.Find<Control>(failover, "u_BackupPaths");
                    // Two backup paths are added in order, each through its own add dialog.
                    foreach (string url in new[] { "http://backup1.example.com/Sites/PNA/", "https://backup2.example.com/Sites/PNA/" })
                    {
                        UI.Expect<AddBackupPathForm>(add => { UI.Find<TextBox>(add, "u_Prefix").Text = url; UI.Ok(add); });
                        UI.Click(list, "u_AddButton");
                    }
                    // A path ending in a file name is refused with the invalid backup path
                    // message; cancelling leaves only the two accepted paths.
                    UI.Expect<AddBackupPathForm>(add =>
                    {
                        UI.Find<TextBox>(add, "u_Prefix").Text = "http://backup3.example.com/Sites/PNA/config.xml";
                        UI.Refused(add, "MessageBox_PNAServer_InvalidBackupPath_Message");
                        UI.Cancel(add);
                    });
                    UI.Click(list, "u_AddButton");
                    // Moving the second path up reverses the order, which the saved Failover list
                    // must show.
                    UI.ListButton(list, "https://backup2.example.com/Sites/PNA/", "u_MoveUpButton");
                    UI.Ok(failover);
                });
                UI.Click(form, "u_FailoverButton");

                UI.Expect<RedirectionForm>(redirect =>
                {
                    UI.Find<RadioButton>(redirect, "u_Immediate").Checked = true;
                    UI.Find<TextBox>(redirect, "u_Prefix").Text = "not a url";
                    // Text that is not a URL is refused, and the dialog stays open for a corrected
                    // value.
                    UI.Refused(redirect, "MessageBox_PNAServer_InvalidRedirectServerURL_Message");
                    UI.Find<TextBox>(redirect, "u_Prefix").Text = "https://other.example.com/Sites/PNA/config.xml";
                    UI.Ok(redirect);
                });
                UI.Click(form, "u_RedirectButton");
                UI.Ok(form);
            });

            XmlDocument xml = Xml(site);
            // Cast to XmlElement for GetAttribute; a missing node makes the test fail on null.
            XmlElement location = (XmlElement)xml.SelectSingleNode("//ConfigurationFile/Location");
            Assert.Equal("https://other.example.com/Sites/PNA/config.xml", location.InnerText);
            // The immediate choice is saved as RedirectNow="true", along with modifiable="false".
            Assert.Equal(new[] { "true", "false" }, new[] { location.GetAttribute("RedirectNow"), location.GetAttribute("modifiable") });
            Assert.Equal("12", xml.SelectSingleNode("//ConfigurationFile/Refresh/Poll/Period").InnerText);
            Assert.Equal(new[] { "https://backup2.example.com/Sites/PNA/", "http://backup1.example.com/Sites/PNA/" },
                xml.SelectNodes("//Failover/Location").Cast<XmlNode>().Select(n => n.InnerText));
            // Turning on u_UseSSL is checked through the scheme of the enumeration location.
            Assert.StartsWith("https://", xml.SelectSingleNode("//Request/Enumeration/Location").InnerText);
            site = Sites.Load(site.SitePath);
            Action(site, open, form =>
            {
                Assert.True(UI.Find<CheckBox>(form, "u_UseSSL").Checked);
                Assert.Equal(12 * 3600, UI.Find<DurationPicker>(form, "u_refreshValue").Duration);
                Assert.False(UI.Find<CheckBox>(form, "u_allowuserCheckbox").Checked);
                UI.Expect<FailoverForm>(failover =>
                {
                    Assert.Equal(new[] { "https://backup2.example.com/Sites/PNA/", "http://backup1.example.com/Sites/PNA/" },
                        UI.Rows(UI.Find<Control>(failover, "u_BackupPaths")));
                    // Every nested dialog and the form itself are cancelled, so this pass saves
                    // nothing.
                    UI.Cancel(failover);
                });
                UI.Click(form, "u_FailoverButton");
                UI.Expect<RedirectionForm>(redirect =>
                {
                    Assert.True(UI.Find<RadioButton>(redirect, "u_Immediate").Checked);
                    Assert.Equal("https://other.example.com/Sites/PNA/config.xml", UI.Find<TextBox>(redirect, "u_Prefix").Text);
                    UI.Cancel(redirect);
                });
                UI.Click(form, "u_RedirectButton");
                UI.Cancel(form);
            });
        }

        [Fact]
        public void ApplicationRefreshSettings()
        {
            LocalSite site = CreateSite();
            // This form takes only the ClientConfiguration.
            Func<PNAConfiguration, AppRefreshForm> open = config => new AppRefreshForm(site.CompoundDisplayName, config.ClientConfiguration);
            // The order matters: indices 0 and 2 map to OnApplicationStart and
            // OnApplicationEnumeration, and index 4 is u_periodically.
            string[] boxes = { "u_pnaStart", "u_pnaStartCustomise", "u_ResourceRequest", "u_ResourceRequestCustomise", "u_periodically", "u_periodCustomise" };
            // Set in the first pass and read in both, so the test holds whatever starting values
            // the new site has.
            bool[] before = null;

            Action(site, open, form =>
            {
                before = boxes.Select(b => UI.Find<CheckBox>(form, b).Checked).ToArray();
                // Flips every box, so each saved value differs from the starting one.
                foreach (string b in boxes)
                    UI.Find<CheckBox>(form, b).Checked = !UI.Find<CheckBox>(form, b).Checked;
                // Forced on whatever the flip left, e.g. if it started checked the flip cleared
                // it, so the poll period below is saved.
                UI.Find<CheckBox>(form, "u_periodically").Checked = true;
                // 3 * 3600 = 10800 is written as a Period of 3.
                UI.Find<DurationPicker>(form, "u_intervalValue").Duration = 3 * 3600;
                UI.Ok(form);
            });
            XmlNode refresh = Xml(site).SelectSingleNode("//Request/Enumeration/Refresh");
            // bool.ToString gives "True" or "False", lower-cased here to match the XML text.
            Assert.Equal((!before[0]).ToString().ToLower(), refresh.SelectSingleNode("OnApplicationStart").InnerText);
            Assert.Equal((!before[2]).ToString().ToLower(), refresh.SelectSingleNode("OnApplicationEnumeration").InnerText);
            Assert.Equal("3", refresh.SelectSingleNode("Poll/Period").InnerText);

            site = Sites.Load(site.SitePath);
            Action(site, open, form =>
            {
                bool[] after = boxes.Select(b => UI.Find<CheckBox>(form, b).Checked).ToArray();
                // The first four boxes come back flipped; index 5 is not compared.
                Assert.Equal(before.Take(4).Select(b => !b), after.Take(4));
                Assert.True(after[4]);
                Assert.Equal(3 * 3600, UI.Find<DurationPicker>(form, "u_intervalValue").Duration);
                UI.Cancel(form);
            });
        }
    }
}

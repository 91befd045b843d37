/*
 * Tests the console's server-farm screen on a real WI site, with the dialogs driven as a user
 * drives them. `CreateSite` creates and loads the site. `ManageFarms` shows the screen on the
 * site's live configuration and saves it only when the screen closes with OK. Each `UI.Expect`
 * queues the driver for the next dialog of that type, so it must come before the click that opens
 * that dialog. Drivers nested inside a dialog queue that dialog's sub-dialogs in the same way.
 * After each run the test reads `conf/WebInterface.conf` back to check what was written.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.WIForms.ManageFarms;
using Xunit;

namespace ConsoleFarms.Tests
{
    public class WIFarmsTests
    {
        // A WI site with one farm, Main, of two servers.
        static LocalSite CreateSite()
        {
            // The definition text follows the `WIDest` path inside the `-c` argument, and the
            // returned path without the IIS site id is used to load the site.
            return Sites.Load(Sites.Create("WI", ",XMLService=alpha;beta:8080,FarmName=Main"));
        }

        /// <summary>The "Manage server farms" action: the form on the site's live configuration, saved on OK.</summary>
        static DialogResult ManageFarms(LocalSite site, System.Action<ManageFarmsForm> drive)
        {
            // The form is given `site.Configuration` itself, so the saving below writes whatever
            // the form changed in it.
            DialogResult result = UI.ShowDialog(new ManageFarmsForm(site.CompoundDisplayName, site.Configuration), drive);
            // Cancel skips the save, which is why the refusal test expects the file unchanged.
            if (result == DialogResult.OK)
                site.SaveAllConfigurations();
            return result;
        }

        [Fact]
        public void AddEditReorderAndRemoveFarmsAndTheirServers()
        {
            LocalSite site = CreateSite();

            DialogResult result = ManageFarms(site, form =>
            {
                Control farms = UI.Find<Control>(form, "u_FarmsList");
                // A row holds name, XML port, transport, SSL relay port and servers, joined by
                // `|`; the SSL column is empty for HTTP.
                Assert.Equal(new[] { "Main|8080|HTTP||alpha, beta" }, UI.Rows(farms));

                // Queued before the `u_AddButton` click below, because the timer takes a dialog
                // only if it is at the head of the queue when it appears.
                UI.Expect<AddFarmForm>(add =>
                {
                    UI.Find<TextBox>(add, "u_FarmName").Text = "Backup";
                    UI.Expect<AddServerForm>(server => { UI.Find<TextBox>(server, "u_ServerName").Text = "delta"; UI.Ok(server); });
                    // The server sub-dialog was queued on the line above, inside the add-farm
                    // driver, so it runs while the add-farm dialog is still open.
                    UI.Click(UI.Find<Control>(add, "u_ServersCtrl"), "u_AddButton");
                    UI.Find<TextBox>(add, "u_serverPortValue").Text = "8081";
                    UI.Find<ComboBox>(add, "u_transportCombo").SelectedItem = XMLTransportType.SslRelay;
                    UI.Find<TextBox>(add, "u_sslportValue").Text = "444";
                    UI.Ok(add);
                });
                UI.Click(farms, "u_AddButton");
                UI.Expect<AddFarmForm>(add =>
                {
                    UI.Find<TextBox>(add, "u_FarmName").Text = "Old";
                    UI.Expect<AddServerForm>(server => { UI.Find<TextBox>(server, "u_ServerName").Text = "gamma"; UI.Ok(server); });
                    UI.Click(UI.Find<Control>(add, "u_ServersCtrl"), "u_AddButton");
                    UI.Ok(add);
                });
                UI.Click(farms, "u_AddButton");
                // Farms were Main, Backup, Old; moving Backup up gives the order Backup, Main,
                // Old, which the saved `Farm1` to `Farm3` numbers follow.
                UI.ListButton(farms, "Backup", "u_MoveUpButton");

                UI.Expect<EditFarmForm>(edit =>
                {
                    Control servers = UI.Find<Control>(edit, "u_ServersList");
                    // `ListButton` selects the row whose first column matches, so beta then alpha
                    // becomes the server order.
                    UI.ListButton(servers, "beta", "u_MoveUpButton");
                    UI.Expect<EditServerForm>(server => { UI.Find<TextBox>(server, "u_ServerName").Text = "alpha2"; UI.Ok(server); });
                    // alpha is the second row after the move and is renamed alpha2 in place,
                    // giving beta, alpha2.
                    UI.ListButton(servers, "alpha", "u_EditButton");
                    UI.Find<CheckBox>(edit, "u_loadBalLabel").Checked = false;
                    // 1200 seconds is saved as `BypassDuration:20`, that is 20 minutes.
                    UI.Find<DurationPicker>(edit, "u_bypassDurationValue").Duration = 1200;
                    UI.Expect<ConfigureTicketingForm>(tickets => { UI.Find<DurationPicker>(tickets, "u_ttlValue").Duration = 300; UI.Ok(tickets); });
                    UI.Click(edit, "u_ConfigureTicketingButton");
                    UI.Ok(edit);
                });
                UI.ListButton(farms, "Main", "u_EditButton");

                UI.Expect<AdvancedSettingsForm>(adv =>
                {
                    UI.Find<CheckBox>(adv, "u_socPoolingCheckbox").Checked = false;
                    UI.Type(UI.Find<NumericUpDown>(adv, "u_attemptsValue"), "5");
                    // 2 in the minutes that the default of 60 seconds shows
                    UI.Type(UI.Find<NumericUpDown>(UI.Find<DurationPicker>(adv, "u_timeoutValue"), "u_Duration"), "2");
                    UI.Ok(adv);
                });
                UI.Click(form, "u_advancedButton");
                // OK on the main screen comes last, after every queued dialog has been driven and
                // closed.
                UI.Ok(form);
            });

            Assert.Equal(DialogResult.OK, result);
            string conf = Sites.Conf(site, "WebInterface.conf");
            // Backup has only the port, transport and SSL relay port that its add dialog set, and
            // no Main-only keys such as `LoadBalance`.
            Assert.Contains("Farm1=delta,Name:Backup,XMLPort:8081,Transport:SSL,SSLRelayPort:444", conf);
            Assert.Contains("Farm2=beta,alpha2,Name:Main,XMLPort:8080,Transport:HTTP,SSLRelayPort:443,BypassDuration:20,LoadBalance:Off,AuthenticationTickets:On,TicketTimeToLive:300,RADETicketTimeToLive:200", conf);
            // Old was left at its defaults, so its port is 80.
            Assert.Contains("Farm3=gamma,Name:Old,XMLPort:80", conf);
            Assert.Contains("PooledSockets=Off", conf);
            Assert.Contains("Timeout=120", conf);
            Assert.Contains("ServerCommunicationAttempts=5", conf);

            // Reopened on the reloaded site, the screen shows what was saved; a saved farm is removed.
            site = Sites.Load(site.SitePath);
            result = ManageFarms(site, form =>
            {
                Control farms = UI.Find<Control>(form, "u_FarmsList");
                // Transport `SSL` in the file is shown as `SSL Relay`, with its port 444 in the
                // SSL column.
                Assert.Equal(new[] { "Backup|8081|SSL Relay|444|delta", "Main|8080|HTTP||beta, alpha2", "Old|80|HTTP||gamma" }, UI.Rows(farms));
                UI.Expect<AdvancedSettingsForm>(adv =>
                {
                    Assert.False(UI.Find<CheckBox>(adv, "u_socPoolingCheckbox").Checked);
                    Assert.Equal(5, UI.Find<NumericUpDown>(adv, "u_attemptsValue").Value);
                    Assert.Equal(120, UI.Find<DurationPicker>(adv, "u_timeoutValue").Duration);
                    UI.Cancel(adv);
                });
                UI.Click(form, "u_advancedButton");
                // Removal happens after the advanced dialog was cancelled, so only this removal
                // should change the file.
                UI.ListButton(farms, "Old", "u_RemoveButton");
                UI.Ok(form);
            });
            Assert.Equal(DialogResult.OK, result);
            conf = Sites.Conf(site, "WebInterface.conf");
            // The removed farm's line stays only as a comment.
            Assert.DoesNotContain(conf.Split('\n'), line => line.StartsWith("Farm3="));
            // The leading newline makes sure Main's line starts a line and is not part of a
            // commented one.
            Assert.Contains("\nFarm2=beta,alpha2,Name:Main", conf);
        }

        [Fact]
        public void AFarmWithoutNameOrServerOrWithABadPortIsRefused()
        {
            LocalSite site = CreateSite();
            string before = Sites.Conf(site, "WebInterface.conf");

            DialogResult result = ManageFarms(site, form =>
            {
                Control farms = UI.Find<Control>(form, "u_FarmsList");
                UI.Expect<AddFarmForm>(add =>
                {
                    // OK with an empty name is refused first; each later refusal fixes one field
                    // and meets the next check.
                    UI.Refused(add, "MessageBox_ManageFarms_FarmNameRequired_Message");
                    UI.Find<TextBox>(add, "u_FarmName").Text = "Main";
                    UI.Refused(add, "MessageBox_ManageFarms_FarmNameAlreadyExists_Message");
                    UI.Find<TextBox>(add, "u_FarmName").Text = "Second";
                    UI.Refused(add, "MessageBox_ManageFarms_ServerRequired_Message");

                    Control servers = UI.Find<Control>(add, "u_ServersCtrl");
                    UI.Expect<AddServerForm>(server => { UI.Find<TextBox>(server, "u_ServerName").Text = "delta"; UI.Ok(server); });
                    UI.Click(servers, "u_AddButton");
                    UI.Expect<AddServerForm>(server =>
                    {
                        // Only the case differs from `delta`, so the duplicate check on server
                        // names ignores case.
                        UI.Find<TextBox>(server, "u_ServerName").Text = "DELTA";
                        UI.Refused(server, "MessageBox_ManageFarms_ServerNameAlreadyExists_Message");
                        UI.Cancel(server);
                    });
                    UI.Click(servers, "u_AddButton");

                    // 70000 is above the largest TCP port, 65535.
                    UI.Find<TextBox>(add, "u_serverPortValue").Text = "70000";
                    UI.Refused(add, "MessageBox_LocalSiteTask_InvalidPortNumber_Message");
                    UI.Cancel(add);
                });
                UI.Click(farms, "u_AddButton");
                // Cancelling the add dialog leaves Main as the only row.
                Assert.Single(UI.Rows(farms));

                UI.ListButton(farms, "Main", "u_RemoveButton");
                // With no farm left, OK is refused and the screen stays open until the Cancel
                // below.
                UI.Refused(form, "MessageBox_ManageFarms_FarmDetailsRequired_Message");
                UI.Cancel(form);
            });

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(before, Sites.Conf(site, "WebInterface.conf"));
            // After the cancelled run the loaded configuration still lists only Main.
            Assert.Equal(new[] { "Main" }, site.Configuration.MPSFarmConfigs.Cast<Obrotro.WI.ConfigModel.MPSFarmConfig>().Select(f => f.Name));
        }
    }
}

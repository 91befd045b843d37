/*
 * Drives the console's local-site tasks for IIS hosting, repair and removal on sites made by
 * Machine.CreateSite, answering each dialog through Machine.Run's ordered handlers. The results
 * are then checked in the sites view, on disk, in the IIS directory entries and in the registry.
 * Each test works on its own path and uninstalls whatever site is left in a finally block, so one
 * failed assertion does not leave a site behind at a path that a later run reuses.
 */
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ManagementConsoleHost;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Xunit;
using static ConsoleMaintenance.Tests.Machine;

namespace ConsoleMaintenance.Tests
{
    /// <summary>
    /// The site maintenance group: IIS hosting, repair and remove, run through the real SiteMgr.exe
    /// and checked on disk, in the IIS stand-in's store, in the registry and in the console's view.
    /// </summary>
    public class SiteMaintenanceTests
    {
        /// <summary>
        /// Each action holds the resource key of the actions pane's group first and then that of
        /// the drop-down item, the form Machine.Run needs to find the menu item by its localized
        /// text.
        /// </summary>
        static readonly string[] Hosting = { "TaskSubMenu_LocalSiteTasks_Name", "Task_ManageIISHosting_Name" };
        static readonly string[] Repair = { "TaskSubMenu_LocalSiteTasks_Name", "Task_RepairSite_Name" };
        static readonly string[] Remove = { "TaskSubMenu_LocalSiteTasks_Name", "Task_Remove_Name" };

        [Fact]
        public void ManageIisHostingMovesTheSiteToAnotherIisSiteAndPathAndDropsTheDefaultFlag()
        {
            // CreateSite puts the site on IIS site 1 as its default site, which is why the
            // dialog's first three asserts expect "Default Web Site", this path and a checked
            // default box.
            LocalSite site = CreateSite(SiteType.WI, "/t/hosted");
            string oldFolder = site.LocalPath;
            try
            {
                using (ConsoleWindow window = Start(site))
                {
                    // The first handler gets the hosting dialog and the second the backup question
                    // that follows OK; answering yes lets the move go ahead, and Run fails if
                    // either dialog does not open.
                    Run(window, Hosting, form =>
                    {
                        ComboBox webSites = Find<ComboBox>(form, "u_iisSiteComboBox");
                        Assert.Equal("Default Web Site", ((IISSite)webSites.SelectedItem).Description);
                        Assert.Equal("/t/hosted", Find<TextBox>(form, "u_iisPathTextBox").Text.TrimEnd('/'));
                        Assert.True(Find<CheckBox>(form, "u_defaultPageCheckBox").Checked);
                        // Site 2, "Intranet", is the one Machine's static constructor adds with
                        // the binding ":8080:", hence the port in the URL expected below.
                        webSites.SelectedItem = webSites.Items.Cast<IISSite>().Single(s => s.Description == "Intranet");
                        Find<TextBox>(form, "u_iisPathTextBox").Text = "portal/sales";
                        Find<CheckBox>(form, "u_defaultPageCheckBox").Checked = false;
                        Click(form, "u_okButton");
                    }, Answer("MessageBox_LocalSiteTask_BackupCustomisations_Message", "yesButton"));

                    // The view drops the old path and lists the new one, whose second column holds
                    // the URL built from host name, port 8080 and the new path.
                    Assert.Null(Item(window, "/t/hosted"));
                    Assert.Equal("http://" + Dns.GetHostName() + ":8080/portal/sales", Item(window, "/portal/sales").SubItems[1].Text);
                }
                // Site calls FindSites again, so these values come from the registered sites after
                // the move rather than from the object made before it.
                site = Site("/portal/sales");
                Assert.Equal(2, site.IISSite.ID);
                Assert.False(site.IsDefaultSite);
                Assert.True(File.Exists(Path.Combine(Intranet, "portal", "sales", "conf", "WebInterface.conf")));
                Assert.True(DirectoryEntry.Exists("IIS://localhost/W3SVC/2/ROOT/portal/sales"));
                Assert.False(DirectoryEntry.Exists("IIS://localhost/W3SVC/1/ROOT/t/hosted"));
                // A move removes the old folder as well as the old IIS virtual directory, not just
                // the registration.
                Assert.False(Directory.Exists(oldFolder));
            }
            finally
            {
                (Site("/portal/sales") ?? Site("/t/hosted"))?.Uninstall();
            }
        }

        [Fact]
        public void ManageIisHostingRefusesABadPathAndKeepsTheSiteUnlessTheMoveIsConfirmed()
        {
            LocalSite site = CreateSite(SiteType.WI, "/t/stay");
            try
            {
                using (ConsoleWindow window = Start(site))
                {
                    Run(window, Hosting, form =>
                    {
                        // A blank path brings the path-required message and a path with "!" the
                        // invalid-name one; the dialog stays open after each, so the handler can
                        // try again.
                        Find<TextBox>(form, "u_iisPathTextBox").Text = " ";
                        Click(form, "u_okButton");
                        Find<TextBox>(form, "u_iisPathTextBox").Text = "t/stay!";
                        Click(form, "u_okButton");
                        Assert.True(form.Visible);
                        Find<TextBox>(form, "u_iisPathTextBox").Text = "t/elsewhere";
                        // A valid new path still asks about backing up customisations, and
                        // answering no leaves the site where it was.
                        Click(form, "u_okButton");
                    },
                    Answer("MessageBox_LocalSiteTask_PathRequired_Message", "okButton"),
                    Answer("MessageBox_LocalSiteTask_InvalidSitePathName_Message", "okButton"),
                    Answer("MessageBox_LocalSiteTask_BackupCustomisations_Message", "noButton"));
                    Assert.NotNull(Item(window, "/t/stay"));

                    // With a single handler, Run fails if Cancel brings up any question; the
                    // changed path must be dropped.
                    Run(window, Hosting, form =>
                    {
                        Find<TextBox>(form, "u_iisPathTextBox").Text = "t/elsewhere";
                        Click(form, "u_cancelButton");
                    });
                    Assert.NotNull(Site("/t/stay"));
                    Assert.Null(Site("/t/elsewhere"));

                    // Only the default flag changes: no question, the site stays where it is.
                    Run(window, Hosting, form =>
                    {
                        // The single handler means any message box here would reach Run's
                        // "Unexpected form" handler and fail the test.
                        Find<CheckBox>(form, "u_defaultPageCheckBox").Checked = false;
                        Click(form, "u_okButton");
                    });
                    Assert.False(Site("/t/stay").IsDefaultSite);
                }
            }
            finally
            {
                Site("/t/stay")?.Uninstall();
            }
        }

        [Fact]
        public void RepairBringsBackMissingFilesOnlyWhenConfirmed()
        {
            LocalSite site = CreateSite(SiteType.WI, "/t/repair");
            // The page is removed before the console starts, so repair has a missing file to bring
            // back.
            string page = Path.Combine(site.LocalPath, "default.htm");
            try
            {
                File.Delete(page);
                using (ConsoleWindow window = Start(site))
                {
                    // The repair question is formatted with the site's compound display name, and
                    // Answer compares the whole formatted text.
                    Run(window, Repair, Answer("MessageBox_LocalSiteTask_RepairSite_Message", "noButton", site.CompoundDisplayName));
                    Assert.False(File.Exists(page));

                    Run(window, Repair, Answer("MessageBox_LocalSiteTask_RepairSite_Message", "yesButton", site.CompoundDisplayName));
                    Assert.True(File.Exists(page));
                    Assert.NotNull(Item(window, "/t/repair"));
                }
            }
            finally
            {
                Site("/t/repair")?.Uninstall();
            }
        }

        [Fact]
        public void RemoveTakesTheSiteFromDiskIisTheRegistryAndTheViewOnlyWhenConfirmed()
        {
            // A services-type site, so Start selects the services sites node and removal is
            // checked for that type.
            LocalSite site = CreateSite(SiteType.PNA, "/t/gone");
            string folder = site.LocalPath;
            try
            {
                using (ConsoleWindow window = Start(site))
                {
                    Run(window, Remove, Answer("MessageBox_LocalSiteTask_RemoveSite_Message", "noButton", site.CompoundDisplayName));
                    Assert.NotNull(Site("/t/gone"));
                    Assert.NotNull(Item(window, "/t/gone"));

                    // Confirming removal is followed by a success message; the second handler
                    // closes it, and Run asserts that both were used.
                    Run(window, Remove, Answer("MessageBox_LocalSiteTask_RemoveSite_Message", "yesButton", site.CompoundDisplayName),
                        Answer("MessageBox_LocalSiteTask_RemoveSuccess_Message", "okButton"));
                    Assert.Null(Item(window, "/t/gone"));
                }
                Assert.Null(Site("/t/gone"));
                Assert.False(Directory.Exists(folder));
                Assert.False(DirectoryEntry.Exists("IIS://localhost/W3SVC/1/ROOT/t/gone"));
                // The site's registry key sits under Sites by IIS site id and then each path
                // segment.
                Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obrotro\Web Interface\5.3.0\Sites\1\t\gone"));
            }
            finally
            {
                Site("/t/gone")?.Uninstall();
            }
        }
    }
}

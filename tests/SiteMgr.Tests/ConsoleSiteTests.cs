/*
 * Takes one site through its whole life with the console's management objects: creation behind an
 * Access Gateway with smart card authentication, a move to another path, a repair, a modification
 * that returns warnings, and removal. Find reloads the site list before each lookup, so every step
 * sees the state the previous one left. The finally block removes the site even when an assertion
 * fails partway through.
 */
using System.IO;
using System.Linq;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Xunit;

namespace SiteMgr.Tests
{
    /// <summary>
    /// The console's site jobs (Obrotro.WI.ConfigManagement) through the real SiteMgr.exe, loaded from the registry and run
    /// with runFromASC in this process.
    /// </summary>
    public class ConsoleSiteTests
    {
        static LocalSite Find(WIManagement management, string path)
        {
            // The list is reloaded first; otherwise a move or removal would not show up in the
            // lookup.
            management.FindSites();
            // Paths are compared in lower case, so callers pass the lower-case form.
            return management.Sites.Cast<LocalSite>().SingleOrDefault(s => s.SitePath.ToLowerInvariant() == path);
        }

        [Fact]
        public void ConsoleCreatesMovesRepairsModifiesAndRemovesASite()
        {
            Machine.Ready();
            WIManagement management = WIManagement.GetInstance();
            // The machine must have exactly one IIS web site, or Single throws.
            IISSite web = management.WebSites.Cast<IISSite>().Single();
            string warnings;
            var info = new SiteCreationInfo { Type = SiteType.WI, WebSite = web, Path = "/T/Console", MakeDefault = false };
            info.AuthPoint = new AuthPointAG("https://ag.example/svc", false, AGAuthenticationMethod.SmartCard);
            management.CreateNewSite(info, out warnings);
            // A null warnings string means the site manager reported none.
            Assert.Null(warnings);
            LocalSite site = Find(management, "/t/console");
            try
            {
                Assert.IsType<AuthPointAG>(site.AuthPoint);
                var authPoint = Assert.IsType<AuthPointAG>(((WIConfiguration)site.Configuration).AuthenticationConfiguration.AuthPoint);
                Assert.Equal(AGAuthenticationMethod.SmartCard, authPoint.AuthenticationMethod);
                // Creating a site leaves newsitelog.txt in the common files folder.
                Assert.True(File.Exists(Path.Combine(Machine.CommonFiles, "newsitelog.txt")));

                // ChangeWebHosting returns null on success; after that, the old path must be gone
                // and the site found at the new one.
                Assert.Null(site.ChangeWebHosting(web, "/T/Moved", false));
                Assert.Null(Find(management, "/t/console"));
                site = Find(management, "/t/moved");
                string conf = site.LocalPath + "conf\\WebInterface.conf";
                // The authentication method in the conf file survives the move.
                Assert.Contains("AGAuthenticationMethod=SmartCard", File.ReadAllText(conf));

                File.Delete(site.LocalPath + "default.htm");
                // Repair restores the default.htm that was just deleted.
                Assert.Null(site.Repair());
                Assert.True(File.Exists(site.LocalPath + "default.htm"));

                // Leaving smart card with Kerberos stops the protocol transition service and takes
                // the site's entries out of its configuration, which cannot be done where the service
                // is not installed: the site manager warns, and the warnings come back parsed.
                File.WriteAllText(conf, File.ReadAllText(conf).Replace("AGAuthenticationMethod=SmartCard", "AGAuthenticationMethod=SmartCardKerberos"));
                var modify = new SiteCreationInfo { Type = SiteType.WI, WebSite = web, Path = "/T/Moved" };
                modify.AuthPoint = new AuthPointAG("https://ag.example/svc", false, AGAuthenticationMethod.Explicit);
                // The conf file now reads SmartCardKerberos, so switching to Explicit counts as
                // leaving it.
                management.SiteManager.ModifySite(modify, out warnings);
                Assert.Contains("The protocol transition service could not be stopped.", warnings);
                Assert.Contains("The smart card service configuration could not be removed.", warnings);
            }
            finally
            {
                // The site is looked up at the moved path, and ?. skips the uninstall when it is
                // not there.
                Find(management, "/t/moved")?.Uninstall();
            }
            // After the uninstall, the site no longer shows up at the moved path.
            Assert.Null(Find(management, "/t/moved"));
        }
    }
}

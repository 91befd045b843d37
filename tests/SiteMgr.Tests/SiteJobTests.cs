/*
 * Runs the site jobs of SiteMgr.exe through Machine and checks their results in the site's conf
 * files, the IIS store, the -i listing and the management API. The jobs covered are create,
 * remove, change (-n), repair (-m), uninstall (-u), the client CD option, extra parameters, setup
 * mode, tool lookup for another version and upgrade of an old configuration. Most tests work under
 * /T on IIS site 1 and remove what they made in a finally block, using Run so cleanup cannot fail
 * the test. Tests that disturb the seeded default site at 1:/Sites/Web restore it with SeedSite or
 * a fresh create.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using com.obrotro.wi.install;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.remote;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Xunit;

namespace SiteMgr.Tests
{
    /// <summary>
    /// The site jobs of SiteMgr.exe, run as users run them; each test takes down the sites
    /// it makes. -i shows a location's path in lower case (Mono's registry).
    /// </summary>
    public class SiteJobTests
    {
        /// <summary>
        /// Finds the -i line for a location, or null when the site is not registered, which the
        /// removal tests rely on.
        /// </summary>
        static string InfoLine(string location)
        {
            // Matching the lower-case location plus a tab keeps 1:/t/wi from matching a longer
            // path such as 1:/t/wide. Splitting on '\n' can leave a trailing '\r', which is why
            // callers trim before checking line ends.
            return Machine.Ok("-i").Split('\n').FirstOrDefault(l => l.StartsWith(location.ToLowerInvariant() + "\t"));
        }

        /// <summary>
        /// Reads T/&lt;site&gt;/conf/&lt;name&gt; under the web root.
        /// </summary>
        static string Conf(string site, string name) { return File.ReadAllText(Machine.Site("T", site, "conf", name)); }

        /// <summary>
        /// Builds, for example, -r "WICurrent=1:/T/WI" from the prefix WI; the exit code is ignored
        /// so cleanup never throws.
        /// </summary>
        static void Remove(string prefix, string location) { Machine.Run("-r \"" + prefix + "Current=" + location + "\""); }

        [Fact]
        public void CreateMakesSitesOfEachTypeThatListAndLoadInTheConsole()
        {
            try
            {
                // Two servers separated by ';' with the port on the second end up as one farm
                // line, srv1;srv2:8080 giving
                // "Farm1=srv1,srv2,Name:Main,XMLPort:8080,Transport:HTTP".
                Machine.Ok("-c \"WIDest=1:/T/WI,XMLService=srv1;srv2:8080,FarmName=Main,SiteName=Portal\"");
                Machine.Ok("-c \"PNADest=1:/T/PNA\"");
                Machine.Ok("-c \"DACDest=1:/T/DAC,AuthenticationPoint=AccessGateway,AGEWebServiceURL=https://ag.example/svc,AGAuthenticationMethod=SmartCard\"");

                Assert.Contains("SiteName=Portal", Conf("WI", "bootstrap.conf"));
                Assert.Contains("Farm1=srv1,srv2,Name:Main,XMLPort:8080,Transport:HTTP", Conf("WI", "WebInterface.conf"));
                Assert.Contains("<PNAgent_Configuration>", Conf("PNA", "config.xml"));
                Assert.Contains("AGAuthenticationMethod=SmartCard", Conf("DAC", "WebInterface.conf"));
                Assert.Contains("AGAuthServiceURL=https://ag.example/svc", Conf("DAC", "bootstrap.conf"));
                Assert.Contains("Access denied", File.ReadAllText(Machine.Site("T", "WI", "html", "accessDeniedError.html")));
                Assert.Contains("\"Obrotro Web Interface\"", File.ReadAllText(Machine.Site("T", "WI", "web.config")));

                // The IIS application's Path is the site folder holding default.htm, and the
                // Clients virtual directory under it points into the common files.
                IISObject app = IISObject.get(new IISLocation("1:/T/WI"));
                Assert.True(File.Exists(Path.Combine(app.getStringPropertyValue("Path"), "default.htm")));
                Assert.Equal("WebInterfaceAppPool", app.getStringPropertyValue("AppPoolId"));
                Assert.Equal(Machine.CommonFiles + "\\Clients", IISObject.get(new IISLocation("1:/T/WI/Clients")).getStringPropertyValue("Path"));
                Assert.Contains("401,1,File,", string.Join(";", app.getArrayPropertyValue("HttpErrors")));
                // 0x68 is 0x08 + 0x20 + 0x40, the metabase bits for requiring SSL, negotiating a
                // client certificate and requiring a client certificate on the smart card login
                // page.
                Assert.Equal(0x68, IISObject.get(new IISLocation("1:/T/DAC/auth/smartcardlogin.aspx")).getIntegerPropertyValue("AccessSSLFlags"));

                Assert.StartsWith("1:/t/wi\tWI\t", InfoLine("1:/T/WI"));
                Assert.StartsWith("1:/t/pna\tPNA\t", InfoLine("1:/T/PNA"));
                Assert.StartsWith("1:/t/dac\tDAC\t", InfoLine("1:/T/DAC"));

                // Loads the sites through the same management API the console uses, so each
                // created site must also be readable by it.
                WIManagement management = WIManagement.GetInstance();
                management.FindSites();
                // Site paths are compared in lower case, as the registry returns them.
                Func<string, LocalSite> site = path => management.Sites.Cast<LocalSite>().Single(s => s.SitePath.ToLowerInvariant() == path);
                Assert.Equal("Main", site("/t/wi").Configuration.MPSFarmConfigs.Cast<MPSFarmConfig>().Single().Name);
                Assert.IsType<PNAConfiguration>(site("/t/pna").Configuration);
                Assert.NotNull(site("/t/pna").ClientConfiguration);
                Assert.IsType<DACConfiguration>(site("/t/dac").Configuration);
            }
            finally
            {
                Remove("WI", "1:/T/WI");
                Remove("PNA", "1:/T/PNA");
                Remove("DAC", "1:/T/DAC");
            }
        }

        [Fact]
        public void RemoveTakesTheSiteOutOfIisTheRegistryAndTheFileSystem()
        {
            // No finally block here: removing the site is what the test checks, and it runs right
            // after the create.
            Machine.Ok("-c \"WIDest=1:/T/Gone\"");
            Assert.NotNull(InfoLine("1:/T/Gone"));
            Machine.Ok("-r \"WICurrent=1:/T/Gone\"");
            Assert.Null(InfoLine("1:/T/Gone"));
            Assert.False(Directory.Exists(Machine.Site("T", "Gone")));
            Assert.False(IISObject.get(new IISLocation("1:/T/Gone")).exists());
        }

        [Fact]
        public void ChangeMovesASiteWithItsConfigurationAndSetsItsDefaultFlag()
        {
            try
            {
                Machine.Ok("-c \"WIDest=1:/T/Here,SiteName=Here,AuthenticationPoint=AccessGateway,AGEWebServiceURL=https://ag.example/svc,AGPromptPassword=On\"");
                File.AppendAllText(Machine.Site("T", "Here", "conf", "WebInterface.conf"), "Marker=1\r\n");
                // WICurrent with WIDest moves the site. The Marker line appended just before shows
                // that the conf files travel with it.
                Machine.Ok("-n \"WICurrent=1:/T/Here,WIDest=1:/T/There,WIDefaultSite=Yes\"");
                Assert.Null(InfoLine("1:/T/Here"));
                Assert.False(Directory.Exists(Machine.Site("T", "Here")));
                Assert.EndsWith("\tDefault", InfoLine("1:/T/There").TrimEnd());
                Assert.Contains("Marker=1", Conf("There", "WebInterface.conf"));
                // SiteIDRoot is rewritten for the new location, while SiteName keeps the value
                // given at create.
                Assert.Contains("SiteIDRoot=/LM/W3SVC/1/ROOT/T/There", Conf("There", "bootstrap.conf"));
                Assert.Contains("SiteName=Here", Conf("There", "bootstrap.conf"));
                // Making the site the default puts WebInterface.htm first in the default documents
                // of IIS site 1's root, and that page points at /T/There.
                IISObject root = IISObject.get(IISLocation.getIISSiteRoot(1));
                Assert.StartsWith("WebInterface.htm,", root.getStringPropertyValue("DefaultDoc"));
                Assert.Contains("URL=/T/There", File.ReadAllText(Path.Combine(root.getStringPropertyValue("Path"), "WebInterface.htm")));

                Machine.Ok("-n \"WICurrent=1:/T/There,WIDefaultSite=No,XMLService=other,AGAuthenticationMethod=SmartCard\"");
                // With the default flag cleared the last -i field is empty, so only line ends are
                // trimmed and the line must end in a tab.
                Assert.EndsWith("\t", InfoLine("1:/T/There").TrimEnd('\r', '\n'));
                Assert.DoesNotContain("WebInterface.htm", root.getStringPropertyValue("DefaultDoc"));
                Assert.Contains("Farm1=other,", Conf("There", "WebInterface.conf"));
                Assert.Contains("Marker=1", Conf("There", "WebInterface.conf"));
                Assert.Contains("AGAuthenticationMethod=SmartCard", Conf("There", "WebInterface.conf"));
                // AGPromptPassword given at create is stored in WebInterface.conf as
                // AGEPromptPassword and survives a change that does not name it.
                Assert.Contains("AGEPromptPassword=On", Conf("There", "WebInterface.conf"));

                // A change naming only AGPromptPassword updates both conf files and leaves the
                // earlier authentication method in place.
                Machine.Ok("-n \"WICurrent=1:/T/There,AGPromptPassword=Off\"");
                Assert.Contains("AGEPromptPassword=Off", Conf("There", "WebInterface.conf"));
                Assert.Contains("AGPromptPassword=Off", Conf("There", "bootstrap.conf"));
                Assert.Contains("AGAuthenticationMethod=SmartCard", Conf("There", "WebInterface.conf"));
            }
            finally
            {
                Remove("WI", "1:/T/There");
                // The move made /T/There the default site, so the seeded site is registered again
                // as default for the other tests.
                Machine.SeedSite();
            }
        }

        [Fact]
        public void ModifyRepairsMissingFilesAndKeepsTheConfiguration()
        {
            try
            {
                Machine.Ok("-c \"WIDest=1:/T/Fix\"");
                Machine.Ok("-c \"PNADest=1:/T/FixPNA\"");
                File.AppendAllText(Machine.Site("T", "Fix", "conf", "WebInterface.conf"), "Marker=1\r\n");
                File.WriteAllText(Machine.Site("T", "FixPNA", "conf", "config.xml"), "<PNAgent_Configuration><Marker/></PNAgent_Configuration>");
                File.Delete(Machine.Site("T", "Fix", "default.htm"));
                File.Delete(Machine.Site("T", "Fix", "web.config"));

                // Counts script mappings by name prefix in the IIS store file; repair must not add
                // them a second time.
                Func<int> mappings = () => Regex.Matches(File.ReadAllText(Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable)),
                    "name=\"ObrotroWebInterfaceMapping-").Count;
                int before = mappings();

                Machine.Ok("-m \"WICurrent=1:/T/Fix\"");
                Machine.Ok("-m \"PNACurrent=1:/T/FixPNA\"");
                // A nonzero count before the repair keeps the equality check below from passing
                // trivially at zero.
                Assert.NotEqual(0, before);
                Assert.Equal(before, mappings());
                Assert.True(File.Exists(Machine.Site("T", "Fix", "default.htm")));
                Assert.True(File.Exists(Machine.Site("T", "Fix", "web.config")));
                Assert.Contains("Marker=1", Conf("Fix", "WebInterface.conf"));
                // Repair restores deleted files but leaves both sites' edited configuration in
                // place.
                Assert.Contains("<Marker/>", Conf("FixPNA", "config.xml"));
                Assert.NotNull(InfoLine("1:/T/Fix"));
            }
            finally
            {
                Remove("WI", "1:/T/Fix");
                Remove("PNA", "1:/T/FixPNA");
            }
        }

        [Fact]
        public void UninstallRemovesEverySite()
        {
            try
            {
                Machine.Ok("-c \"PNADest=1:/T/Last\"");
                // -u removes every site, the seeded one included, and the site folder root and
                // application pool with them.
                Machine.Ok("-u");
                Assert.Equal("", Machine.Ok("-i").Trim());
                Assert.False(Directory.Exists(Machine.Site("T", "Last")));
                Assert.False(Directory.Exists(Machine.SitePath));
                Assert.False(IISAppPool.getAppPoolObj("WebInterfaceAppPool").exists());
            }
            finally
            {
                // Uninstall removed the seeded site, so the tool recreates it as the default site
                // at the same location.
                Machine.Ok("-c \"WIDest=1:/Sites/Web,WIDefaultSite=Yes\"");
            }
        }

        [Fact]
        public void ClientCDOptionCopiesTheClientsIntoTheCommonFiles()
        {
            // The folder is made under Machine.Dir, the tool's working directory, so the relative
            // name "cd" given to -e resolves to it.
            Directory.CreateDirectory(Path.Combine(Machine.Dir, "cd", "ica"));
            File.WriteAllText(Path.Combine(Machine.Dir, "cd", "ica", "client.msi"), "client");
            try
            {
                Machine.Ok("-e cd -c \"WIDest=1:/T/CD\"");
                Assert.Equal("client", File.ReadAllText(Path.Combine(Machine.CommonFiles, "Clients", "ica", "client.msi")));
                // A client CD folder that does not exist ends with exit code 9.
                Assert.Equal(9, Machine.Run("-e nofolder").Item1);
            }
            finally
            {
                Remove("WI", "1:/T/CD");
            }
        }

        [Fact]
        public void WriteExtraParametersStoresTheRestOfTheCommandLine()
        {
            // Everything after "-wep -" is stored as one string, here "a -b c", in the tool's
            // 5.3.0 registry key.
            Machine.Ok("-wep - a -b c");
            string values = File.ReadAllText(Path.Combine(Machine.Dir, "registry", "LocalMachine", "software", "obrotro", "web interface", "5.3.0", "values.xml"));
            Assert.Contains(">a -b c<", values);
        }

        [Fact]
        public void FromSetupShowsAnErrorInAMessageBox()
        {
            // In setup mode an error is shown in a message box, so the process should still be
            // running after four seconds.
            var psi = new ProcessStartInfo("mono", "\"" + Machine.Tool + "\" -fromsetup -bogus") { UseShellExecute = false, RedirectStandardError = true, WorkingDirectory = Machine.Dir };
            using (Process p = Process.Start(psi))
            {
                bool exited = p.WaitForExit(4000);
                if (!exited) p.Kill();
                // The test passes only when the wait timed out; if the tool did exit, its error
                // output goes into the failure message.
                Assert.False(exited, "SiteMgr -fromsetup ended: " + (exited ? p.StandardError.ReadToEnd() : ""));
            }
        }

        [Fact]
        public void RemoteSitesAndTheSiteToolOfAnotherVersionAreFoundThroughTheRegistry()
        {
            // Registers the same SiteMgr.exe as the site tool of version 5.2.0 so RemoteSiteTool
            // can find it by version.
            Machine.Ready();
            var version = new com.obrotro.wi.util.VersionNumber("5.2.0");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Obrotro\Web Interface\5.2.0"))
            {
                key.SetValue("Site Tool Path", Machine.Tool);
                key.SetValue("Site Tool Class", "com.obrotro.wi.install.SiteMgr");
            }
            try
            {
                // Exit codes come back from the other version's tool: 0 for -iis and 5 for an
                // invalid IIS site id. Version 4.0.0 has no registry key, so the call throws.
                Assert.Equal(0, new RemoteSiteTool(version).runCommand("-iis"));
                Assert.Equal(5, new RemoteSiteTool(version).runCommand("-url 7:/x"));
                Assert.Throws<SiteLibInvocationException>(() => new RemoteSiteTool(new com.obrotro.wi.util.VersionNumber("4.0.0")).runCommand("-iis"));

                Machine.Ok("-c \"WIDest=1:/T/Remote\"");
                var site = new RegisteredSite(new IISLocation("1:/T/Remote"));
                Assert.False(RemoteSite.isRemoteSite(site));
                // A ConfigurationLocation naming a host and port in bootstrap.conf makes the site
                // count as remote.
                File.WriteAllText(Machine.Site("T", "Remote", "conf", "bootstrap.conf"), "ConfigurationLocation=127.0.0.1,Port:1\r\n");
                Assert.True(RemoteSite.isRemoteSite(site));
                Assert.False(RemoteSite.isConfigAvailable(site));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Obrotro\Web Interface\5.2.0");
                Remove("WI", "1:/T/Remote");
            }
        }

        [Fact]
        public void CreateWithAnOldConfigurationUpgradesIt()
        {
            Directory.CreateDirectory(Path.Combine(Machine.Dir, "old"));
            // The old 4.6 conf maps forward: RetryCount=3 becomes ServerCommunicationAttempts=3,
            // and AuthenticationMethods=Explicit,Federated becomes AuthenticationPoint=3rdParty.
            File.WriteAllText(Path.Combine(Machine.Dir, "old", "WebInterface.conf"), "RetryCount=3\r\nAuthenticationMethods=Explicit,Federated\r\nVersion=4.6\r\n");
            File.WriteAllText(Path.Combine(Machine.Dir, "old", "config.xml"), "<PNAgent_Configuration><Request><Enumeration/></Request></PNAgent_Configuration>");
            // Shared suffix naming version 4.6 as the one being upgraded from; both creates append
            // it.
            string upgrade = ",UpgradeFromVersionMajor=4,UpgradeFromVersionMinor=6";
            try
            {
                Machine.Ok("-c \"WIDest=1:/T/Up,WIOldConfPath=old" + upgrade + "\"");
                // The PNA create passes the old folder under both option names, PNAOldConfPath and
                // OldPNAConfPath.
                Machine.Ok("-c \"PNADest=1:/T/UpPNA,PNAOldConfPath=old,OldPNAConfPath=old" + upgrade + "\"");
                string conf = Conf("Up", "WebInterface.conf");
                Assert.Contains("ServerCommunicationAttempts=3", conf);
                Assert.Contains("AuthenticationPoint=3rdParty", conf);
                Assert.Contains("Version=5.3.0.34", conf);
                string xml = Conf("UpPNA", "config.xml");
                Assert.Contains("<ChangePassword>", xml);
                // The upgraded PNA config gains a ChangePassword element and the smart card
                // desktop control URL template.
                Assert.Contains("https://[SERVER_AND_PATH]/smartcard_desktopControl.[FILE_FORMAT]", xml);
            }
            finally
            {
                Remove("WI", "1:/T/Up");
                Remove("PNA", "1:/T/UpPNA");
            }
        }
    }
}

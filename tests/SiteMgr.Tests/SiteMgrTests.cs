/*
 * Machine sets up one shared test machine per process for every test class. Its static constructor
 * points the Mono registry and the IIS store at a temp folder named after the process id, installs
 * IIS and seeds the default WI site. It also copies the shipped common files and registers the
 * tool's path, class and common files location under the 5.3.0 key. Run starts SiteMgr.exe under
 * mono, which inherits that environment, and returns exit code, output and error output; Ok fails
 * the test on a nonzero exit. The test classes here check the read-only commands, the error codes
 * and texts, and the management API that calls the tool.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.registry;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Xunit;

namespace SiteMgr.Tests
{
    /// <summary>
    /// One machine for all tests: a registry folder and an IIS stand-in store in a temp folder, IIS
    /// installed, a WI site at 1:/Sites/Web (its IIS application, its folder with conf\bootstrap.conf, and
    /// its registration as the default site), and the site manager registered as setup registers it.
    /// </summary>
    public static class Machine
    {
        /// <summary>
        /// One folder per process id, so runs in different processes never share a registry or IIS
        /// store.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "sitemgr-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string Tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMgr.exe");
        public static string SitePath { get { return Path.Combine(IisStandIn.IisStore.WwwRoot, "Sites", "Web"); } }

        static Machine()
        {
            Directory.CreateDirectory(Dir);
            // Keeps the previous values so the unload handler can put them back.
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), store = Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable);
            // On unload the variables are restored and the temp folder is deleted with all its
            // contents.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, store);
                Directory.Delete(Dir, true);
            };
            // Set before IisStore.Install and SeedSite so both write into the temp folder; child
            // processes started by Run inherit these variables.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, Path.Combine(Dir, "iis", "store.xml"));
            IisStandIn.IisStore.Install();
            SeedSite();
            // The shipped common files, copied so that a run may add to them (-e).
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "commonfiles");
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                // Keeps the relative part of each shipped file, so commonfiles/Clients/x is copied
                // to Dir/commonfiles/Clients/x. File.Copy without overwrite would throw on an
                // existing file; the folder is new for each process.
                string copy = CommonFiles + file.Substring(shipped.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Registers the tool as setup does, which the management API and RemoteSiteTool then
            // read.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Obrotro\Web Interface\5.3.0"))
            {
                key.SetValue("Site Tool Path", Tool);
                key.SetValue("Site Tool Class", "com.obrotro.wi.install.SiteMgr");
                key.SetValue("Common Files Location", CommonFiles);
                key.Flush();
            }
        }

        public static string CommonFiles { get { return Path.Combine(Dir, "commonfiles"); } }

        /// <summary>The WI site at 1:/Sites/Web, the default site.</summary>
        public static void SeedSite()
        {
            // Registers the site and marks it default, then points its virtual directory at
            // SitePath and writes minimal conf files. Tests call this again to restore the site
            // after moving the default flag.
            RegisteredSite.createSite(new IISLocation("1:/Sites/Web"), "WI");
            new RegisteredSite(new IISLocation("1:/Sites/Web")).setDefaultSite(true);
            string conf = Path.Combine(SitePath, "conf");
            Directory.CreateDirectory(conf);
            IISObject.get("IIsWebVirtualDir", new IISLocation("1:/Sites/Web")).setPropertyValue("Path", SitePath);
            File.WriteAllText(Path.Combine(conf, "bootstrap.conf"), "SiteName=Web\r\nConfigurationLocation=WebInterface.conf\r\nAuthenticationPoint=WebInterface\r\n");
            File.WriteAllText(Path.Combine(conf, "WebInterface.conf"), "AuthenticationPoint=WebInterface\r\n");
        }

        /// <summary>The site's file in the web root, e.g. Site("T/WI", "conf", "bootstrap.conf").</summary>
        public static string Site(params string[] parts)
        {
            // The parts are joined first and then placed under the web root, so several segments
            // may be passed.
            return Path.Combine(IisStandIn.IisStore.WwwRoot, Path.Combine(parts));
        }

        /// <summary>Runs the tool and fails with its error output unless it ends with 0.</summary>
        public static string Ok(string args)
        {
            var r = Run(args);
            // The failure message carries the arguments, exit code and error output.
            Assert.True(r.Item1 == 0, args + ": " + r.Item1 + " " + r.Item3);
            return r.Item2;
        }

        /// <summary>
        /// Has no body; calling it only makes sure the static constructor has run.
        /// </summary>
        public static void Ready() { }

        /// <summary>Runs SiteMgr.exe as its users do; returns exit code, output and error output.</summary>
        public static Tuple<int, string, string> Run(string args, string registry = null)
        {
            Ready();
            // The arguments are appended as given, so callers quote values that contain spaces or
            // commas.
            var psi = new ProcessStartInfo("mono", "\"" + Tool + "\" " + args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Dir
            };
            // MONO_IOMAP=all lets Mono treat paths case-insensitively and accept backslashes, as
            // the tool's Windows-style paths need.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            // A different registry folder lets a test run the tool on a machine without IIS.
            if (registry != null) psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            using (Process p = Process.Start(psi))
            {
                // Error output is read asynchronously while standard output is read to the end, so
                // a full pipe on either stream cannot block the child.
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return Tuple.Create(p.ExitCode, output, err.Result);
            }
        }
    }

    public class CommandTests
    {
        [Fact]
        public void InfoListsTheRegisteredSitesTabSeparated()
        {
            var r = Machine.Run("-i");
            Assert.Equal(0, r.Item1);
            // Six fields: location, type, URL, version, physical path and the default flag.
            string[] fields = r.Item2.TrimEnd('\r', '\n').Split('\t');
            Assert.Equal(6, fields.Length);
            Assert.Equal("1:/sites/web", fields[0].ToLowerInvariant());
            Assert.Equal("WI", fields[1]);
            Assert.Equal(("http://" + System.Net.Dns.GetHostName() + "/Sites/Web").ToLowerInvariant(), fields[2].ToLowerInvariant());
            Assert.Equal("5.3.0.34", fields[3]);
            // The tool prints the path with backslashes; they are turned into slashes to compare
            // with SitePath.
            Assert.Equal(Machine.SitePath, fields[4].Replace('\\', '/'));
            Assert.Equal("Default", fields[5]);
        }

        [Fact]
        public void IisListsTheWebSitesOfTheStore()
        {
            var r = Machine.Run("-iis");
            Assert.Equal(0, r.Item1);
            Assert.Equal("1\tDefault Web Site", r.Item2.Trim());
        }

        [Fact]
        public void UrlPrintsTheGuessedUrl()
        {
            var r = Machine.Run("-url 1:/Sites/Web/auth");
            Assert.Equal(0, r.Item1);
            Assert.Equal("http://" + System.Net.Dns.GetHostName() + "/Sites/Web/auth", r.Item2.Trim());
        }

        [Fact]
        public void QuietAloneDoesNothing()
        {
            // /q alone exits with 0 and writes nothing to either stream.
            var r = Machine.Run("/q");
            Assert.Equal(0, r.Item1);
            Assert.Equal("", r.Item2 + r.Item3);
        }

        [Fact]
        public void VerboseLogHoldsInfoAndPlainLogOnlyWarnings()
        {
            // -v writes a verbose log and -l sets the culture; for fr-CA the log reports the
            // culture as fr.
            Assert.Equal(0, Machine.Run("-v verbose.log -l fr-CA -i").Item1);
            string verbose = File.ReadAllText(Path.Combine(Machine.Dir, "verbose.log"));
            Assert.Contains("Command line options were:", verbose);
            Assert.Contains("Setting current culture to fr", verbose);
            // A log written with -g does not hold the verbose command line line.
            Assert.Equal(0, Machine.Run("-g plain.log -i").Item1);
            Assert.DoesNotContain("Command line options were:", File.ReadAllText(Path.Combine(Machine.Dir, "plain.log")));
        }

        [Fact]
        public void AnUnwritableLogIsOnlyAWarning()
        {
            // A log path in a missing folder only produces a warning on error output; the command
            // still ends with 0.
            var r = Machine.Run("-g \"nofolder\\x.log\" -iis");
            Assert.Equal(0, r.Item1);
            Assert.Contains("The log file nofolder\\x.log cannot be written", r.Item3);
        }

        [Fact]
        public void HelpOpensTheHelpWindowAndWaits()
        {
            // A process still alive after five seconds is taken as the help window waiting; it is
            // killed so the test does not hang.
            var psi = new ProcessStartInfo("mono", "\"" + Machine.Tool + "\" -h") { UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                bool exited = p.WaitForExit(5000);
                if (!exited) p.Kill();
                Assert.False(exited, "SiteMgr -h ended: " + (exited ? p.StandardError.ReadToEnd() : ""));
            }
        }
    }

    public class ErrorTests
    {
        /// <summary>
        /// Each row gives the arguments, the expected exit code and the start of the expected error
        /// text.
        /// </summary>
        [Theory]
        [InlineData("-bogus", 1, "The option -bogus is not valid.")]
        [InlineData("-c \"WIDest=1:/Sites/New,Colour=Blue\"", 4, "The site definition entry Colour=Blue is not valid.")]
        [InlineData("-c \"WIDest=1:/Sites/Web\"", 11, "A site already exists at 1:/")]
        [InlineData("-c \"WIDest=1:/Sites\"", 12, "The location is within, or contains, the site 1:/")]
        [InlineData("-c \"XMLService=a:80;b:81,WIDest=1:/New\"", 10, "The servers a:80 and b:81 of one farm name different ports.")]
        [InlineData("-url 7:/Sites", 5, "The location 7 is not valid.")]
        [InlineData("-i -iis", 2, "This option must be the only option on the command line.")]
        [InlineData("-g", 1, "The option -g is not valid.")]
        public void AnErrorEndsWithItsTextAndExitCode(string args, int exitCode, string text)
        {
            var r = Machine.Run(args);
            Assert.Equal(exitCode, r.Item1);
            Assert.StartsWith(text, r.Item3.Trim());
        }

        [Fact]
        public void WithoutIisTheToolSaysSo()
        {
            // An empty registry folder holds no IIS install, so even -i ends with 254.
            var r = Machine.Run("-i", Path.Combine(Machine.Dir, "empty-registry"));
            Assert.Equal(254, r.Item1);
            Assert.Equal("IIS is not installed.", r.Item3.Trim());
        }
    }

    public class ConsoleJoinTests
    {
        [Fact]
        public void SiteManagementFindsSitesWebSitesAndUrlsThroughSiteMgr()
        {
            Machine.Ready();
            WIManagement management = WIManagement.GetInstance();
            Assert.NotNull(management.SiteManager);

            management.FindSites();
            LocalSite site = Assert.Single(management.Sites);
            Assert.Equal("/sites/web", site.SitePath.ToLowerInvariant());
            Assert.Equal(SiteType.WI, site.Type);
            Assert.True(site.IsDefaultSite);

            IISSite webSite = management.WebSites.Cast<IISSite>().Single();
            Assert.Equal(1, webSite.ID);
            Assert.Equal("Default Web Site", webSite.Description);

            Assert.Equal("http://" + System.Net.Dns.GetHostName() + "/Sites/Web", management.SuggestFullURL(webSite, "/Sites/Web"));
        }

        [Fact]
        public void AnErrorOfSiteMgrComesBackParsedWithItsExitCode()
        {
            Machine.Ready();
            WIManagement management = WIManagement.GetInstance();
            // IIS site 7 does not exist. The tool's exit code 5 and its error text come back
            // inside the exception as a RETURNED_ERROR.
            var ex = Assert.Throws<LocalSiteManagerException>(() => management.SuggestFullURL(new IISSite(7, null), "/Sites"));
            Assert.Same(LocalSiteManagerError.Category.RETURNED_ERROR, ex.Error.ErrorCategory);
            Assert.Equal(5, ex.Error.ExitCode);
            Assert.StartsWith("The location 7 is not valid.", ex.Error.ErrorString);
        }
    }
}

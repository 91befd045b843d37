/*
 * Builds a fresh fake machine under a per-process temp folder and runs Setup.exe, the installed
 * SiteMgr.exe and helper programs under Mono against it. The tests then check exit codes, output,
 * log text, registry values and folders. Machine's static constructor points this process and its
 * children at the fake registry and IIS store, and restores the old values and deletes the folder
 * when the domain unloads. SetupTests calls Machine.Reset before every test, so no test sees
 * another's installation. Some tests drive the option parser and dialogs in this process rather
 * than running Setup.exe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.obrotro.wi.install;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.gui;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Xunit;

namespace Setup.Tests
{
    /// <summary>
    /// The machine that setup installs on, in a temp folder that each test starts afresh: a registry folder
    /// (this process's registry too), an IIS stand-in store with IIS installed, a home folder, and a folder of
    /// host programs put on PATH before the test output folder (which holds Setup.exe, the package, msiexec).
    /// </summary>
    public static class Machine
    {
        /// <summary>
        /// The process id in the name keeps separate test processes from sharing a machine.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "setup-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static string InstallDir { get { return Path.Combine(Dir, "wi"); } }

        static Machine()
        {
            // Mono reads MONO_REGISTRY_PATH once, at the first registry use; the programs run inherit both.
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), store = Environment.GetEnvironmentVariable("IIS_STORE");
            // Set in the static constructor so this happens before any registry use in this
            // process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable("IIS_STORE", Path.Combine(Dir, "iis", "store.xml"));
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable("IIS_STORE", store);
                // An IOException here is ignored, because cleanup at unload must not fail the run.
                try { Directory.Delete(Dir, true); } catch (IOException) { }
            };
        }

        public static void Reset()
        {
            // Deletes the whole previous machine, so registry, IIS store, home and host programs
            // all start empty.
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
            Directory.CreateDirectory(Path.Combine(Dir, "hosts"));
            Assert.Equal(0, Run("IisStandIn.exe", "install").Item1);
        }

        /// <summary>Runs a program of the test output folder (or an installed one) under Mono, as users do.</summary>
        public static Tuple<int, string, string> Run(string exe, string args, string lang = "C.UTF-8")
        {
            // When exe is already an absolute path, as for the installed SiteMgr, Path.Combine
            // returns it unchanged. The path is quoted because it may contain spaces.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Dir
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["HOME"] = Path.Combine(Dir, "home");
            psi.EnvironmentVariables["LANG"] = lang;
            // The hosts folder comes first, so a script a test puts there, such as mmc, shadows
            // any real program of that name.
            psi.EnvironmentVariables["PATH"] = Path.Combine(Dir, "hosts") + ":" + Bin + ":" + Environment.GetEnvironmentVariable("PATH");
            // Without XDG_DATA_HOME, per-user data falls back under the HOME set above, inside the
            // temp folder.
            psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
            using (Process p = Process.Start(psi))
            {
                // Both streams are read before waiting, so a child that fills one pipe cannot
                // deadlock against the wait.
                var output = p.StandardOutput.ReadToEndAsync();
                var error = p.StandardError.ReadToEndAsync();
                // A child still running after two minutes is killed; the assertion below then
                // makes sure it ended.
                if (!p.WaitForExit(120000)) p.Kill();
                Assert.True(p.HasExited);
                // Item1 is the exit code, Item2 standard output and Item3 standard error.
                return Tuple.Create(p.ExitCode, output.Result, error.Result);
            }
        }

        public static Tuple<int, string, string> Setup(string args, string lang = "C.UTF-8") { return Run("Setup.exe", args, lang); }

        public static Tuple<int, string, string> InstalledSiteMgr(string args) { return Run(Path.Combine(InstallDir, "SiteMgr.exe"), args); }

        public static string Value(string name)
        {
            // Returns null when the product's registry key or the value is absent, which the
            // uninstall and failure tests rely on.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obrotro\Web Interface\5.3.0"))
                return key == null ? null : key.GetValue(name) as string;
        }

        public static string InstallLanguage()
        {
            return File.ReadAllText(Path.Combine(Value("Common Files Location"), "InstallLanguage.conf")).Trim();
        }
    }

    public class SetupTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts on a newly reset
        /// machine.
        /// </summary>
        public SetupTests() { Machine.Reset(); }

        [Fact]
        public void AFirstInstallWithoutUIRegistersTheSiteManagerCreatesTheGivenSitesAndTheConsoleFindsThem()
        {
            Assert.Equal(0, Machine.Setup("-noui -p wi -c WIDest=1:/Sites/Web").Item1);

            Assert.Equal(Path.Combine(Machine.InstallDir, "SiteMgr.exe"), Machine.Value("Site Tool Path"));
            Assert.Equal("com.obrotro.wi.install.SiteMgr", Machine.Value("Site Tool Class"));
            Assert.Equal("Language=en", Machine.InstallLanguage());
            var info = Machine.InstalledSiteMgr("-i");
            Assert.Equal(0, info.Item1);
            // SiteMgr -i lists each site as its lowercased site id, then a tab, WI and another
            // tab.
            Assert.StartsWith("1:/sites/web\tWI\t", info.Item2);

            // This runs in the test process, which reads the same fake registry, so it must find
            // the site Setup created.
            WIManagement management = WIManagement.GetInstance();
            management.FindSites();
            Assert.Equal("/sites/web", Assert.Single(management.Sites).SitePath.ToLowerInvariant());
        }

        [Fact]
        public void AnInteractiveInstallInTheSystemLanguageRunsThePackageWithItsUIAndKeepsTheLanguage()
        {
            // -lsys takes the language from LANG, so fr_FR.UTF-8 must be recorded as Language=fr.
            Assert.Equal(0, Machine.Setup("-lsys -p wi -v setup.log", "fr_FR.UTF-8").Item1);
            // Without -noui, the package must be run with the /qf switch, which the log records.
            Assert.Contains(" /qf ", File.ReadAllText(Path.Combine(Machine.Dir, "setup.log")));
            Assert.Equal("Language=fr", Machine.InstallLanguage());
        }

        [Fact]
        public void TheLanguageDialogSetsTheChosenLanguageAndClosingItCancels()
        {
            var env = new SetupActionEnvironment(new SetupOptionFactory());
            using (var form = new LanguageSelection(env))
            {
                form.Show();
                ComboBox languages = form.Controls.OfType<ComboBox>().Single();
                var names = languages.Items.Cast<object>().Select(languages.GetItemText).ToList();
                // The combo box must offer nine languages with distinct display names.
                Assert.Equal(9, names.Distinct().Count());
                languages.SelectedIndex = names.IndexOf("Deutsch");
                form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            }
            Assert.Equal("de", env.getCurrentCulture().Name);
            Assert.False(env.cancelledInGUI());

            using (var form = new LanguageSelection(env))
            {
                form.Show();
                // Closing the dialog without OK marks setup as cancelled.
                form.Close();
            }
            Assert.True(env.cancelledInGUI());
        }

        [Fact]
        public void EachSetupSwitchSetsWhatItsOptionSays()
        {
            var env = new SetupActionEnvironment(new SetupOptionFactory());
            // Each switch is parsed and applied to the environment; the asserts below check one
            // setting per switch.
            new Options(new[] { "-launchasc", "-p", "wi", "-t", "-iis64", "-aspnet", "-noui", "-disablenetfxcheck", "-unpack", "-waitdialog", "1A2B" }, env).actOn(env);
            Assert.True(env.launchASC());
            Assert.Equal("wi", env.getCommonFilesPath());
            Assert.True(env.runFromAutorun());
            Assert.True(env.getAutoSwitchIIS());
            Assert.True(env.getAutoEnableASPNET());
            Assert.False(env.getShowAnyUI());
            Assert.False(env.isInteractive());
            Assert.True(env.getDisableNetfxCheck());
            Assert.NotNull(env.getSelfExtractorDialog());
            Assert.False(env.silentUninstall());
        }

        [Fact]
        public void TheSetupSwitchesReachThePackageAsItsProperties()
        {
            // With -noui the package runs with /qn. The -p, -t and -disablenetfxcheck switches
            // appear as the three quoted properties checked below.
            Assert.Equal(0, Machine.Setup("-noui -p wi -t -disablenetfxcheck -v setup.log").Item1);
            string log = File.ReadAllText(Path.Combine(Machine.Dir, "setup.log"));
            Assert.Contains(" /qn ", log);
            Assert.Contains("WEB_INTERFACE_FOLDER=\"wi\"", log);
            Assert.Contains("RUN_FROM_AUTORUN=\"1\"", log);
            Assert.Contains("DISABLE_NETFX_CHECK=\"1\"", log);
        }

        [Fact]
        public void LaunchAscStartsTheConsoleOnTheInstalledSnapIn()
        {
            string args = Path.Combine(Machine.Dir, "mmc.args"), mmc = Path.Combine(Machine.Dir, "hosts", "mmc");
            // A fake mmc that writes its arguments to a file, found first through PATH.
            File.WriteAllText(mmc, "#!/bin/sh\necho \"$@\" > '" + args + "'\n");
            Process.Start("chmod", "+x \"" + mmc + "\"").WaitForExit();

            Assert.Equal(0, Machine.Setup("-noui -p wi -launchasc").Item1);
            // Setup may return before the console is started, so the file is polled for up to
            // about ten seconds.
            for (int i = 0; i < 100 && !File.Exists(args); i++) Thread.Sleep(100);
            Assert.Equal(Path.Combine(Machine.InstallDir, "Obrotro.WI.SnapIn.dll"), File.ReadAllText(args).Trim());
        }

        [Fact]
        public void RunningSetupAgainRepairsTheInstallationWhereItIs()
        {
            Assert.Equal(0, Machine.Setup("-noui -p wi").Item1);
            // Removing an installed file leaves something that a second run must restore.
            File.Delete(Path.Combine(Machine.InstallDir, "SiteMgr.exe"));

            // No -p is given, so setup must find the existing installation and repair it in place.
            Assert.Equal(0, Machine.Setup("-noui").Item1);
            Assert.Equal(0, Machine.InstalledSiteMgr("-i").Item1);
        }

        [Fact]
        public void UninstallRemovesEverySiteAndTheProduct()
        {
            Assert.Equal(0, Machine.Setup("-noui -p wi -c WIDest=1:/Sites/Web").Item1);
            string site = Path.Combine(Machine.Dir, "iis", "wwwroot", "Sites", "Web");
            Assert.True(Directory.Exists(site));

            Assert.Equal(0, Machine.Setup("-noui -u").Item1);
            Assert.Null(Machine.Value("Site Tool Path"));
            Assert.False(Directory.Exists(Machine.InstallDir));
            Assert.False(Directory.Exists(site));
            using (RegistryKey product = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WindowsInstallerStandIn\Products\{EEC9F265-100F-46EB-895C-76E21482E070}"))
                Assert.Null(product);
        }

        [Fact]
        public void TheHelpOptionShowsSetupsHelpAndEndsSetup()
        {
            var env = new SetupActionEnvironment(new SetupOptionFactory());
            ErrorReporter.setErrorReporter(new SetupErrorReporter());
            string shown = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // The help text is shown in a modal form, so a timer on the same UI thread records
                // its controls' text and closes it. Without this, parseOptions would not return.
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        shown = string.Join("\n", form.Controls.Cast<Control>().Select(c => c.Text));
                        form.Close();
                    }
                };
                timer.Start();
                // Setup.main installs only when parsing gives 0
                Assert.Equal(19, SiteLibTool.parseOptions(new[] { "-h" }, env));
            }
            Assert.Contains("Setup, version 5.3.0.34", shown);
            Assert.Contains("-noui", shown);
        }

        [Fact]
        public void AWrongOptionIsRefusedWithItsMessageAndNothingIsInstalled()
        {
            // An unknown switch ends setup with exit code 1 and its message on standard error.
            var r = Machine.Setup("-noui -bogus");
            Assert.Equal(1, r.Item1);
            Assert.Contains("The option -bogus is not valid.", r.Item3);
            Assert.Null(Machine.Value("Site Tool Path"));
        }

        [Fact]
        public void APackageThatFailsEndsSetupWithTheInstallersCodeAndRegistersNothing()
        {
            // A plain file named taken sits in the working folder, where -p taken points. The
            // package then fails, and setup exits with 38.
            File.WriteAllText(Path.Combine(Machine.Dir, "taken"), "");
            var r = Machine.Setup("-noui -p taken");
            Assert.Equal(38, r.Item1);
            Assert.Contains("The installation package failed with error ", r.Item3);
            Assert.Null(Machine.Value("Site Tool Path"));
            using (RegistryKey products = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WindowsInstallerStandIn\Products"))
                Assert.True(products == null || products.SubKeyCount == 0);
        }

        [Fact]
        public void OptionsStoredForSetupAreCarriedOutAfterThePackageAndThenForgotten()
        {
            // SiteMgr -wep stores options that the next setup run carries out after the package.
            Assert.Equal(0, Machine.Run("SiteMgr.exe", "-wep - -c WIDest=1:/Sites/Extra").Item1);

            Assert.Equal(0, Machine.Setup("-noui -p wi").Item1);
            Assert.StartsWith("1:/sites/extra\tWI\t", Machine.InstalledSiteMgr("-i").Item2);
            // Once carried out, the stored options are removed from the registry.
            Assert.Null(Machine.Value("Extra Parameters"));
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Xunit;

namespace ConsoleAuth.Tests
{
    /// <summary>
    /// One machine for all tests, in a temp folder: a registry folder, IIS (the stand-in) installed,
    /// the site manager's common files, and SiteMgr.exe registered as setup registers it. Sites are
    /// made by SiteMgr.exe -c and loaded as the console loads them (LocalSiteManager).
    /// </summary>
    public static class Sites
    {
        const string Key = @"SOFTWARE\Obrotro\Web Interface\5.3.0";
        static readonly string Root = Path.Combine(Path.GetTempPath(), "consoleauth-tests-" + Process.GetCurrentProcess().Id);
        static readonly string Registry_ = Path.Combine(Root, "registry");
        static readonly string Store = Path.Combine(Root, "iis", "store.xml");
        static readonly string Tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMgr.exe");
        static int count;

        static Sites()
        {
            // Mono reads MONO_REGISTRY_PATH at the first registry use of the domain; the old values
            // are put back for the other test assemblies of this process.
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), store = Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable);
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, store);
                try { Directory.Delete(Root, true); } catch (IOException) { }
            };
            Directory.CreateDirectory(Registry_);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry_);
            Registry.LocalMachine.OpenSubKey("SOFTWARE");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, Store);
            IisStandIn.IisStore.Install();
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "commonfiles");
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(Root, "commonfiles") + file.Substring(shipped.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        static void Register()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("Site Tool Path", Tool);
                key.SetValue("Site Tool Class", "com.obrotro.wi.install.SiteMgr");
                key.SetValue("Common Files Location", Path.Combine(Root, "commonfiles"));
            }
        }

        /// <summary>
        /// Makes a site with SiteMgr.exe -c, as its users do: the definition without its location,
        /// e.g. "WIDest,AuthenticationPoint=WebInterface" gets "WIDest=1:/Sites/S&lt;n&gt;". Returns its location.
        /// </summary>
        public static string Create(string definition)
        {
            Register();
            string location = "1:/Sites/S" + ++count;
            var psi = new ProcessStartInfo("mono", "\"" + Tool + "\" -c \"" + definition.Replace("Dest", "Dest=" + location) + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Root
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry_;
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, definition + ": " + p.ExitCode + " " + err.Result);
            }
            return location;
        }

        /// <summary>The site at the location, as the console lists it.</summary>
        public static LocalSite Load(string location)
        {
            Register();
            return new LocalSiteManager().GetWISites().Single(s => location.EndsWith(s.SitePath, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The site's configuration file (WebInterface.conf, config.xml).</summary>
        public static string Conf(string location, string name = "WebInterface.conf")
        {
            return File.ReadAllText(Path.Combine(Folder(location), "conf", name));
        }

        /// <summary>The site's folder in the web root.</summary>
        public static string Folder(string location)
        {
            return Path.Combine(IisStandIn.IisStore.WwwRoot, location.Substring(3));
        }
    }
}

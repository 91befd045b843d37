using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Xunit;

namespace ConsoleFarms.Tests
{
    /// <summary>
    /// One machine for the tests, in a temp folder: a registry folder (MONO_REGISTRY_PATH), the IIS
    /// stand-in's store (IIS_STORE) and the site manager registered as setup registers it. Sites are
    /// made by SiteMgr.exe -c and loaded as the console loads them.
    /// </summary>
    public static class Sites
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "consolefarms-tests-" + Process.GetCurrentProcess().Id);
        static readonly string Tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMgr.exe");
        static readonly string Registry = Path.Combine(Dir, "registry");
        static int count;

        static Sites()
        {
            // Mono reads MONO_REGISTRY_PATH at the first registry use; both variables get their old
            // values back for the other test assemblies of this process.
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), store = Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable);
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, store);
                try { Directory.Delete(Dir, true); } catch (IOException) { }
            };
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, Path.Combine(Dir, "iis", "store.xml"));
            IisStandIn.IisStore.Install();
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Obrotro\Web Interface\5.3.0"))
            {
                key.SetValue("Site Tool Path", Tool);
                key.SetValue("Site Tool Class", "com.obrotro.wi.install.SiteMgr");
                key.SetValue("Common Files Location", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "commonfiles"));
            }
        }

        /// <summary>Makes a site of the type (WI or PNA) in IIS site 1 with SiteMgr.exe -c, as its users do, and returns its path.</summary>
        public static string Create(string type, string definition = "")
        {
            string path = "1:/T/" + type + (++count);
            var psi = new ProcessStartInfo("mono", "\"" + Tool + "\" -c \"" + type + "Dest=" + path + definition + "\"")
            {
                UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, WorkingDirectory = Dir
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEndAsync();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "SiteMgr -c: " + p.ExitCode + " " + error);
            }
            return path.Substring(2);
        }

        /// <summary>Loads the site (its path without the IIS site id, e.g. /T/WI1) as the console's site list does.</summary>
        public static LocalSite Load(string path)
        {
            return new LocalSiteManager().GetWISites().Single(s => string.Equals(s.SitePath, path, StringComparison.OrdinalIgnoreCase));
        }

        public static string Conf(LocalSite site, string name)
        {
            return File.ReadAllText(Path.Combine(site.LocalPath, "conf", name));
        }
    }
}

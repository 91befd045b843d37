using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;

/// <summary>
/// Test double of the site manager, found by LocalSiteManager through the registry (its type
/// name starts with "Mock", so no version check is made). "-i" lists the sites of Listing.
/// </summary>
public class MockSiteMgr
{
    public static string Listing = "";
    private string output = "";

    public int runFromASC(string commandLine)
    {
        if (commandLine == "-i")
            output = Listing;
        return 0;
    }

    public string getOutputString() { return output; }
    public string getErrorString() { return ""; }
    public string getWarningString() { return ""; }
}

namespace ConfigModel.Tests
{
    /// <summary>
    /// Site folders in temp dirs, and the test registry (MONO_REGISTRY_PATH, set before the
    /// registry is first touched in this process).
    /// </summary>
    public static class Sites
    {
        public const string SiteMgrKey = @"SOFTWARE\Obrotro\Web Interface\5.3.0";
        static readonly string Root = Path.Combine(Path.GetTempPath(), "configmodel-tests-" + Process.GetCurrentProcess().Id);

        static Sites()
        {
            // Mono reads MONO_REGISTRY_PATH once, at the first registry use; the old value is put
            // back for other test assemblies of this process.
            string registryDir = Path.Combine(Root, "registry");
            Directory.CreateDirectory(registryDir);
            string old = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryDir);
            Registry.LocalMachine.OpenSubKey("SOFTWARE");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", old);
            AppDomain.CurrentDomain.DomainUnload += delegate { try { Directory.Delete(Root, true); } catch (IOException) { } };
        }

        public static void ClearRegistry()
        {
            if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obrotro") != null)
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Obrotro");
        }

        /// <summary>
        /// Makes a site folder with conf/bootstrap.conf and the given conf files (name, text pairs).
        /// </summary>
        public static string MakeFolder(string authPoint, params string[] confFiles)
        {
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "conf"));
            File.WriteAllText(Path.Combine(dir, "conf", "bootstrap.conf"),
                "SiteName=Test Site\r\nConfigurationLocation=WebInterface.conf\r\nAuthenticationPoint=" + authPoint + "\r\n");
            for (int i = 0; i < confFiles.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, "conf", confFiles[i]), confFiles[i + 1]);
            return dir;
        }

        public static LocalSite Load(string dir, string type)
        {
            return List(dir, type).Single();
        }

        /// <summary>
        /// Lists one site of the given type in the folder through the registered mock site manager
        /// and returns what the console gets.
        /// </summary>
        public static LocalSite[] List(string dir, string type)
        {
            Register(dir, type);
            try
            {
                return new LocalSiteManager().GetWISites();
            }
            finally
            {
                ClearRegistry();
            }
        }

        /// <summary>Registers the mock site manager, which then lists one site of the given type in the folder.</summary>
        public static void Register(string dir, string type)
        {
            ClearRegistry();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(SiteMgrKey);
            key.SetValue("Site Tool Path", typeof(MockSiteMgr).Assembly.Location);
            key.SetValue("Site Tool Class", "MockSiteMgr");
            key.Close();
            MockSiteMgr.Listing = "1:/Sites/Test\t" + type + "\tYes\t5.3\t" + dir + "\tDefault\r\n";
        }

        public static string Conf(string dir, string name)
        {
            return File.ReadAllText(Path.Combine(dir, "conf", name));
        }
    }
}

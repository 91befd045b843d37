using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ManagementConsoleHost;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Xunit;
using static ConsoleMaintenance.Tests.Machine;

namespace ConsoleMaintenance.Tests
{
    /// <summary>The console's web links: preview, documentation and the wizards' Help button.</summary>
    public class UrlActionTests
    {
        const string HelpBase = "http://support.vendor.example/proddocs/topic/web-interface/";

        /// <summary>
        /// Mono's Process.Start(url) hands the URL to no browser (this Mono finds xdg-open but does not
        /// run it); it runs the file that the URL names, looked up along PATH like a program name. A
        /// script at that place on PATH therefore records that exactly this URL was handed over.
        /// </summary>
        sealed class Opener : IDisposable
        {
            readonly string bin = Path.Combine(Dir, "opener"), record = Path.Combine(Dir, "opened.txt"), path = Environment.GetEnvironmentVariable("PATH");
            int seen;

            public Opener(params string[] urls)
            {
                foreach (string url in urls)
                {
                    string script = Path.Combine(bin, url);
                    Directory.CreateDirectory(Path.GetDirectoryName(script));
                    File.WriteAllText(script, "#!/bin/sh\necho '" + url + "' >> '" + record + "'\n");
                    Process.Start("chmod", "+x '" + script + "'").WaitForExit();
                }
                Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            }

            /// <summary>The next URL that was opened, waiting for it a while.</summary>
            public string Next()
            {
                for (int i = 0; i < 100 && (!File.Exists(record) || File.ReadAllLines(record).Length <= seen); i++)
                    Thread.Sleep(100);
                return File.Exists(record) ? File.ReadAllLines(record).Skip(seen++).FirstOrDefault() : null;
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void PreviewDocumentationAndHelpHandTheirUrlToTheOpenerAndDoNoHarmWithoutOne()
        {
            LocalSite site = CreateSite(SiteType.WI, "/t/preview");
            string preview = "http://" + Dns.GetHostName() + "/t/preview";
            try
            {
                using (ConsoleWindow window = Start(site))
                {
                    Run(window, new[] { "Task_WI_PreviewSite_Name" });
                    Run(window, new[] { "Task_KnowledgeCenter_Name" });
                    using (Opener opener = new Opener(preview, HelpBase + "wi-admin-wrapper-gransden.html", HelpBase + "wi-manage-secure-access-gransden.html"))
                    {
                        Run(window, new[] { "Task_WI_PreviewSite_Name" });
                        Assert.Equal(preview, opener.Next());
                        Run(window, new[] { "Task_EDocs_Name" });
                        Assert.Equal(HelpBase + "wi-admin-wrapper-gransden.html", opener.Next());
                        Run(window, new[] { "Task_SecureAccess_EditProperties_Name" }, wizard =>
                        {
                            Click(wizard, "u_helpButton");
                            Click(wizard, "u_cancelButton");
                        });
                        Assert.Equal(HelpBase + "wi-manage-secure-access-gransden.html", opener.Next());
                    }
                }
            }
            finally
            {
                Site("/t/preview")?.Uninstall();
            }
        }
    }
}

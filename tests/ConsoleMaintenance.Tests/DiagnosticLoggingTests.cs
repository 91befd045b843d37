/*
 * Tests the diagnostic logging screen of a WI site and of a services (PNA) site through the
 * console window. A site is created, the console is started on it, and `Run` opens the logging
 * task named by the menu keys and hands the form to a driver. After each run the test reads
 * `conf/WebInterface.conf` as text and checks the keys written. OK must write the edited values,
 * while Cancel must leave the file byte for byte as it was. The `finally` blocks uninstall each
 * test's site.
 */
using System.IO;
using System.Windows.Forms;
using ManagementConsoleHost;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Xunit;
using static ConsoleMaintenance.Tests.Machine;

namespace ConsoleMaintenance.Tests
{
    /// <summary>The diagnostic logging screens of both site types, read back from conf/WebInterface.conf.</summary>
    public class DiagnosticLoggingTests
    {
        /// <summary>
        /// String resource keys for the sub-menu and the task name, one array per site type.
        /// </summary>
        static readonly string[] WebLogging = { "TaskSubMenu_LocalSiteTasks_Name", "Task_WI_ErrorLog_Name" };
        static readonly string[] ServicesLogging = { "TaskSubMenu_LocalSiteTasks_Name", "Task_PNA_ErrorLog_Name" };

        /// <summary>Sets the duration picker as a user does: the unit first, then the number.</summary>
        static void SetInterval(Form form, int number, string unitKey)
        {
            ComboBox units = Find<ComboBox>(form, "u_Units");
            units.SelectedIndex = units.FindStringExact(Text(unitKey));
            Find<NumericUpDown>(form, "u_Duration").Value = number;
        }

        [Fact]
        public void WebSiteLoggingShowsAndSavesTheDuplicateLimitsAndTheErrorCallbackUrlAndRefusesABadUrl()
        {
            LocalSite site = CreateSite(SiteType.WI, "/t/logging");
            string conf = Path.Combine(site.LocalPath, "conf", "WebInterface.conf");
            // 7200 seconds should show as 2 hours; the CRLF endings match the `\r\n` the
            // assertions below look for.
            File.AppendAllText(conf, "DuplicateLogInterval=7200\r\nDuplicateLogLimit=25\r\n");
            try
            {
                using (ConsoleWindow window = Start(site))
                {
                    Run(window, WebLogging, form =>
                    {
                        Assert.True(Find<CheckBox>(form, "u_SuppressDuplicates").Checked);
                        Assert.Equal(2, Find<NumericUpDown>(form, "u_Duration").Value);
                        Assert.Equal(Text("DurationPicker_Hours"), Find<ComboBox>(form, "u_Units").Text);
                        Assert.Equal(25, Find<NumericUpDown>(form, "u_logLimitValue").Value);
                        Assert.True(Find<RadioButton>(form, "u_default").Checked);
                        Assert.False(Find<TextBox>(form, "u_errorURLValue").Enabled);

                        SetInterval(form, 30, "DurationPicker_Minutes");
                        Find<NumericUpDown>(form, "u_logLimitValue").Value = 50;
                        Find<RadioButton>(form, "u_customise").Checked = true;
                        // Custom is chosen with an empty URL, so this OK is refused with the first
                        // `Answer` message.
                        Click(form, "u_okButton");
                        // A space in the host makes the URL invalid, which gives the second
                        // `Answer` message, and the form stays visible.
                        Find<TextBox>(form, "u_errorURLValue").Text = "http://bad host/";
                        Click(form, "u_okButton");
                        Assert.True(form.Visible);
                        Find<TextBox>(form, "u_errorURLValue").Text = "http://errors.example/callback.aspx";
                        Click(form, "u_okButton");
                    },
                    Answer("MessageBox_ErrorLog_ErrorFallbackURLRequired_Message", "okButton"),
                    Answer("MessageBox_ErrorLog_InvalidErrorFallbackURL_Message", "okButton"));
                    string saved = File.ReadAllText(conf);
                    // 30 minutes is saved as 1800 seconds.
                    Assert.Contains("DuplicateLogInterval=1800\r\n", saved);
                    Assert.Contains("DuplicateLogLimit=50\r\n", saved);
                    Assert.Contains("ErrorCallbackURL=http://errors.example/callback.aspx\r\n", saved);

                    Run(window, WebLogging, form =>
                    {
                        Assert.Equal("http://errors.example/callback.aspx", Find<TextBox>(form, "u_errorURLValue").Text);
                        Find<CheckBox>(form, "u_SuppressDuplicates").Checked = false;
                        Find<RadioButton>(form, "u_default").Checked = true;
                        Click(form, "u_cancelButton");
                    });
                    // The edits in the second run were cancelled, so the file must match the one
                    // saved by the first run.
                    Assert.Equal(saved, File.ReadAllText(conf));
                }
            }
            finally
            {
                // `?.` skips the uninstall when no site is found at the path.
                Site("/t/logging")?.Uninstall();
            }
        }

        [Fact]
        public void ServicesSiteLoggingTurnsDuplicateSuppressionOffAndCancelKeepsTheFile()
        {
            LocalSite site = CreateSite(SiteType.PNA, "/t/agentlog");
            string conf = Path.Combine(site.LocalPath, "conf", "WebInterface.conf");
            try
            {
                using (ConsoleWindow window = Start(site))
                {
                    Run(window, ServicesLogging, form =>
                    {
                        Assert.True(Find<CheckBox>(form, "u_SuppressDuplicates").Checked);
                        Assert.Equal(Text("DurationPicker_Minutes"), Find<ComboBox>(form, "u_Units").Text);
                        Find<CheckBox>(form, "u_SuppressDuplicates").Checked = false;
                        // Turning suppression off disables the limit box.
                        Assert.False(Find<NumericUpDown>(form, "u_logLimitValue").Enabled);
                        Click(form, "u_okButton");
                    });
                    string saved = File.ReadAllText(conf);
                    // Suppression off is saved as interval 0, while the limit keeps the value 10.
                    Assert.Contains("DuplicateLogInterval=0\r\n", saved);
                    Assert.Contains("DuplicateLogLimit=10\r\n", saved);

                    Run(window, ServicesLogging, form =>
                    {
                        Assert.False(Find<CheckBox>(form, "u_SuppressDuplicates").Checked);
                        Find<CheckBox>(form, "u_SuppressDuplicates").Checked = true;
                        SetInterval(form, 3, "DurationPicker_Days");
                        Click(form, "u_cancelButton");
                    });
                    // Turning suppression back on and choosing 3 days is cancelled, so the file
                    // stays as the OK above left it.
                    Assert.Equal(saved, File.ReadAllText(conf));
                }
            }
            finally
            {
                Site("/t/agentlog")?.Uninstall();
            }
        }
    }
}

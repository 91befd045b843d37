/*
 * Drives the client deployment action of a WI site and its property pages, checking the
 * LaunchClients, JavaClientPackages and streaming settings written to WebInterface.conf. ShowPage
 * picks a page of the property dialog by its place in the page tree. The handlers follow the order
 * in which dialogs and message boxes open.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ConsoleSecureAccess.Tests.Host;

namespace ConsoleSecureAccess.Tests
{
    [Collection("console")]
    public class DeployTests
    {
        /// <summary>Shows the page at the index of the property dialog's page tree (top-down).</summary>
        static void ShowPage(Form dialog, int index)
        {
            TreeView tree = First<TreeView>(dialog);
            // Flattens the tree two levels deep, each top node followed by its children: with A
            // (children A1, A2) and B, index 0 is A, 2 is A2 and 3 is B. Nodes below the second
            // level are not counted.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).ElementAt(index);
            Application.DoEvents();
        }

        [Fact]
        public void ClientSelectionAndJavaPackagesAreSaved()
        {
            string dir = MakeSite("WebInterface.conf", "LaunchClients=ICA-Local\r\nJavaClientPackages=ClipBoard,SSL\r\n");
            Run(Load(dir, "WI"), "Task_WI_ClientDeploy_Name",
                form =>
                {
                    ListView clients = First<ListView>(form);
                    // ICA-Local in the file checks only the first of the three clients.
                    Assert.Equal(new[] { true, false, false }, clients.Items.Cast<ListViewItem>().Select(i => i.Checked));
                    clients.Items[0].Checked = false;
                    // OK with no client checked shows the no-client message and keeps the form
                    // open; once item 1 is checked, Properties opens the property dialog.
                    Click(form, "u_okButton");
                    clients.Items[1].Checked = true;
                    Click(form, "u_propertiesButton");
                    Click(form, "u_okButton");
                },
                Message("MessageBox_ClientDeploy_NoClientSelected_Message"),
                properties =>
                {
                    // Page 3 holds the Java packages; the ClipBoard entry of the file shows as the
                    // checked clipboard box.
                    ShowPage(properties, 3);
                    Assert.True(Find<CheckBox>(properties, "u_clipboard").Checked);
                    Find<CheckBox>(properties, "u_clipboard").Checked = false;
                    Find<CheckBox>(properties, "u_audio").Checked = true;
                    Click(properties, "u_okButton");
                });
            string conf = Conf(dir);
            // Item 1 is the Java client; the packages lose ClipBoard, gain Audio and keep SSL.
            Assert.Contains("LaunchClients=ICA-Java\r\n", conf);
            Assert.Contains("JavaClientPackages=Audio,SSL\r\n", conf);
        }

        [Fact]
        public void StreamingDeploymentSavesHeartbeatFallbackAndDetection()
        {
            // With Streaming among the access methods the action opens the property dialog itself,
            // so the first handler gets it.
            string dir = MakeSite("WebInterface.conf", "ApplicationAccessMethods=Remote,Streaming\r\n");
            Run(Load(dir, "WI"), "Task_WI_ClientDeploy_Name",
                properties =>
                {
                    ShowPage(properties, 1);
                    Find<CheckBox>(properties, "u_detectionCheckBox").Checked = false;
                    ShowPage(properties, 3);
                    Find<RadioButton>(properties, "u_SilentFallback").Checked = true;
                    ShowPage(properties, 6);
                    Find<RadioButton>(properties, "u_ManualRadio").Checked = true;
                    Find<TextBox>(properties, "u_Prefix").Text = "heartbeat.aspx";
                    // The relative heartbeat path is refused with the invalid-URL message; the
                    // absolute one is saved as RADESessionURL.
                    Click(properties, "u_okButton");
                    Find<TextBox>(properties, "u_Prefix").Text = "https://wi.example.com/Sites/heartbeat.aspx";
                    Click(properties, "u_okButton");
                },
                Message("MessageBox_ClientDeploy_StreamingClientPage_InvalidURL_Message"));
            string conf = Conf(dir);
            Assert.Contains("RADESessionURL=https://wi.example.com/Sites/heartbeat.aspx\r\n", conf);
            // Silent fallback is written as Auto and the cleared detection box as
            // EnableWizardAutoMode=Off.
            Assert.Contains("JavaFallbackMode=Auto\r\n", conf);
            Assert.Contains("EnableWizardAutoMode=Off\r\n", conf);
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;
using ConfigModel.Tests;
using ManagementConsoleHost;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.View;
using Xunit;
using static ConsoleSecureAccess.Tests.Host;

namespace ConsoleSecureAccess.Tests
{
    [Collection("console")]
    public class SecureAccessTests
    {
        const string Routes = "AlternateAddress=Mapped\r\nClientAddressMap=10.0.0.0/255.0.0.0,Normal,*,Normal\r\n";

        [Fact]
        public void WizardSavesRoutesTranslationsGatewayAndTicketAuthorities()
        {
            string dir = MakeSite("WebInterface.conf", Routes);
            LocalSite site = Load(dir, "WI");
            Run(site, "Task_SecureAccess_EditProperties_Name",
                wizard =>
                {
                    // Normal is shown as the Direct route, and the default rule is listed under
                    // its own text with an empty mask column.
                    Assert.Equal(new[] { "10.0.0.0|255.0.0.0|" + Text("ClientAccessRoute_Direct"), Text("WIForms_SecureAccess_DefaultClientRule") + "||" + Text("ClientAccessRoute_Direct") }, Rows(wizard));
                    // Add opens the add dialog; the new rule becomes row 1, so row 2 is the
                    // default rule that Edit sets to Translated.
                    Click(wizard, "u_AddButton");
                    Select(wizard, 2);
                    Click(wizard, "u_EditButton");
                    Assert.Equal(Text("WIForms_SecureAccess_DefaultClientRule") + "||" + Text("ClientAccessRoute_Translated"), Rows(wizard)[2]);
                    // Translations: none given yet for the translated routes.
                    Click(wizard, "u_nextButton");
                    Click(wizard, "u_nextButton");
                    Click(wizard, "u_AddButton");
                    Click(wizard, "u_nextButton");
                    // Secure gateway: a port out of range is refused.
                    Find<TextBox>(wizard, "u_SGAddress").Text = "gw.example.com";
                    // The message handler for this refusal sits after the translation dialog's
                    // handler in the list; with 8443 the next Next reaches the ticket authorities.
                    Find<TextBox>(wizard, "u_SGPort").Text = "70000";
                    Click(wizard, "u_nextButton");
                    Find<TextBox>(wizard, "u_SGPort").Text = "8443";
                    Click(wizard, "u_nextButton");
                    // Ticket authorities.
                    Click(wizard, "u_AddButton");
                    // Finish writes the file; the STA dialog opened by Add has closed by then.
                    Click(wizard, "u_finishButton");
                },
                add =>
                {
                    Find<Control>(add, "u_ClientIPAddress").Text = "172.16.0.0";
                    // OK before the mask is set shows the invalid-mask message, which the handler
                    // after this one closes.
                    Click(add, "u_okButton");
                    Find<Control>(add, "u_Mask").Text = "255.240.0.0";
                    // The SG translated choice is saved as SGTranslated.
                    Choose(add, "u_AccesMethod", "ClientAccessRoute_SG_Translated");
                    Click(add, "u_okButton");
                },
                Message("MessageBox_SecureAccess_InvalidMask_Message"),
                edit =>
                {
                    Choose(edit, "u_AccesMethod", "ClientAccessRoute_Translated");
                    Click(edit, "u_okButton");
                },
                Message("MessageBox_Translations_ClientTranslationNotConfigured_Message"),
                Message("MessageBox_Translations_GatewayTranslationNotConfigured_Message"),
                translation =>
                {
                    Find<TextBox>(translation, "u_IntAddress").Text = "10.1.1.1";
                    Find<TextBox>(translation, "u_IntPort").Text = "1494";
                    Find<TextBox>(translation, "u_ExtAddress").Text = "203.0.113.5";
                    Find<TextBox>(translation, "u_ExtPort").Text = "2598";
                    // All routes makes the one translation go to both ServerAddressMap and
                    // InternalServerAddressMap.
                    Find<RadioButton>(translation, "u_AllRoutesRadio").Checked = true;
                    Click(translation, "u_okButton");
                },
                Message("MessageBox_SecureAccess_InvalidSGPort_Message"),
                sta =>
                {
                    Find<TextBox>(sta, "u_Prefix").Text = "sta.example.com";
                    Click(sta, "u_okButton");
                    // The bare host name is refused with the invalid-STA-URL message; the full
                    // http URL is saved as CSG_STA_URL1.
                    Find<TextBox>(sta, "u_Prefix").Text = "http://sta.example.com/Scripts/CtxSta.dll";
                    Click(sta, "u_okButton");
                },
                Message("MessageBox_SecureAccess_InvalidSTAURL_Message"));

            string conf = Conf(dir);
            // Rules keep their order, the new one before the default, which now reads Translated.
            Assert.Contains("ClientAddressMap=10.0.0.0/255.0.0.0,Normal,172.16.0.0/255.240.0.0,SGTranslated,*,Translated\r\n", conf);
            Assert.Contains("ServerAddressMap=10.1.1.1:1494,203.0.113.5:2598\r\n", conf);
            Assert.Contains("InternalServerAddressMap=10.1.1.1:1494,203.0.113.5:2598\r\n", conf);
            Assert.Contains("CSG_Server=gw.example.com\r\n", conf);
            Assert.Contains("CSG_ServerPort=8443\r\n", conf);
            Assert.Contains("CSG_STA_URL1=http://sta.example.com/Scripts/CtxSta.dll\r\n", conf);

            // The sites view's secure access pane shows the saved routes, the default one marked.
            using (SecureAccessPane pane = new SecureAccessPane())
            {
                // A fresh load, so the pane reads what was saved rather than the wizard's site
                // object.
                pane.UpdateView(Item(Load(dir, "WI")));
                string[] routes = { "u_DirectRoute", "u_AlternateRoute", "u_TranslatedRoute", "u_SGDirect", "u_SGAltRoute", "u_SGTranslatedRoute" };
                // Enabled are Direct, Translated and SG translated, the three route types in the
                // saved map; only Translated, the default rule's route, is marked default.
                Assert.Equal(new[] { true, false, true, false, false, true }, routes.Select(r => Find<SingleRouteCtrl>(pane, r).RouteEnabled));
                Assert.Equal(new[] { false, false, true, false, false, false }, routes.Select(r => Find<SingleRouteCtrl>(pane, r).Default));
            }
        }

        [Fact]
        public void CancelledWizardLeavesPNASiteUnchanged()
        {
            // A PNA site with the same routes, its config.xml taken from the client tests.
            string dir = MakeSite("WebInterface.conf", Routes, "config.xml", ClientTests.PNAClient);
            LocalSite site = Load(dir, "PNA");
            // Taken before either run, so both runs are compared with the file as made.
            string before = Conf(dir);
            Action<Form> open = wizard =>
            {
                Assert.Equal(2, Rows(wizard).Length);
                Select(wizard, 0);
                Click(wizard, "u_RemoveButton");
                // Closed as by the title bar: the wizard's Cancel path with its confirmation.
                wizard.Close();
            };
            // The confirmation box that closing the wizard opens; after its Yes the file is still
            // unchanged.
            Action<Form> confirm = box => Click(box, "yesButton");
            Run(site, "Task_SecureAccess_EditProperties_Name", open, confirm);
            Assert.Equal(before, Conf(dir));
            // The removed route is back when the wizard opens again; after going on and coming back
            // to the first page, closing still asks.
            Run(site, "Task_SecureAccess_EditProperties_Name", wizard =>
            {
                Assert.Equal(2, Rows(wizard).Length);
                Select(wizard, 1);
                Click(wizard, "u_EditButton");
                // The Translated edit made here is dropped with the rest when the close is
                // confirmed.
                Click(wizard, "u_nextButton");
                Click(wizard, "u_backButton");
                wizard.Close();
            }, edit =>
            {
                Choose(edit, "u_AccesMethod", "ClientAccessRoute_Translated");
                Click(edit, "u_okButton");
            }, confirm);
            Assert.Equal(before, Conf(dir));
        }

        [Fact]
        public void StreamedResourcesTakeTheOpenSecureAccessTabAwayAndRemoteBringsItBack()
        {
            // The site is registered and the console's site manager set before the registry is
            // cleared; the manager is set back to null once the window is disposed.
            Sites.Register(MakeSite("WebInterface.conf", Routes), "WI");
            WIManagement.GetInstance().SiteManager = new LocalSiteManager();
            Sites.ClearRegistry();
            using (ConsoleWindow window = new ConsoleWindow(new MainSnapIn()))
            {
                window.Show();
                TreeView tree = window.Controls.OfType<TreeView>().Single();
                // Selects the XenApp web sites node under the root.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == Text("WIForms_SitesNode_XenAppWebSites"));
                Application.DoEvents();
                TabControl tabs = Find<TabControl>(window, "_workPaneTabControl");
                // Starts on tab 1, not 0, so the later checks for index 0 show that the selection
                // was moved.
                tabs.SelectedIndex = 1;
                // the focus inside the tab, as after a click on its link
                Find<Control>(window, "u_EditClientAddressesLink").Focus();
                // RADE first, which takes the secure access tab away, then ICA, which brings it
                // back; after each the selected tab is 0.
                foreach (string radio in new[] { "u_RadeAppsRadio", "u_IcaAppsRadio" })
                {
                    ToolStripItem action = window.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == Text("Task_WI_AppType_Name"));
                    // Drive rather than Run, because the action is clicked on the window's
                    // toolbar, not taken from a site's action list.
                    Drive(action.PerformClick, form =>
                    {
                        Find<RadioButton>(form, radio).Checked = true;
                        Click(form, "u_okButton");
                    });
                    Application.DoEvents();
                    Assert.Equal(0, tabs.SelectedIndex);
                    Assert.Equal(radio == "u_IcaAppsRadio", tabs.TabPages.Cast<TabPage>().Any(p => p.Name == "tabPageSecureClientAccess"));
                }
            }
            WIManagement.GetInstance().SiteManager = null;
        }
    }
}

/*
 * Runs the console's new-site wizard end to end from the web sites node, the services sites node
 * and the overview node, with the Wizards helpers driving pages and Machine's handlers answering
 * dialogs. Web and services sites go on into guided configuration, whose choices are checked as
 * lines of the text Wizards.Conf returns for the site. Other cases cover the authentication points
 * picked by index in the location combo, a path taken after the console listed its sites, and
 * input that the wizard refuses with its messages while Cancel asks before closing. Each page name
 * passed to Next is the page it is pressed on, so a repeated name marks input the page refused.
 */
using System.Linq;
using System.Windows.Forms;
using ConsoleMaintenance.Tests;
using ManagementConsoleHost;
using Obrotro.WI.ConfigModel;
using Xunit;

namespace ConsoleNewSite.Tests
{
    public class NewSiteTests
    {
        /// <summary>
        /// Resource keys of the tree nodes, resolved to their display text through Machine.Text.
        /// </summary>
        const string WebSites = "WIForms_SitesNode_XenAppWebSites", ServicesSites = "WIForms_SitesNode_XenAppServicesSites", Overview = "WIForms_OverviewNode_DisplayName";

        [Fact]
        public void WebSiteIsCreatedFromItsNodeAndGuidedConfigurationWritesItsSettings()
        {
            using (ConsoleWindow window = Wizards.Start(WebSites))
            {
                // The wizard's handler comes first, then the guided configuration's, then one
                // handler for each add dialog in the order those dialogs open: the server first,
                // the domain second.
                Wizards.CreateSite(window,
                    wizard =>
                    {
                        // A sites node gives the site type: the wizard starts at the location page.
                        // IIS paths ignore case; the site manager lists them in lower case here.
                        Wizards.Set(wizard, "u_iisPathTextBox", "/Guided/Web");
                        Wizards.Set(wizard, "u_siteNameTextBox", "Guided Web");
                        Wizards.Check(wizard, "u_defaultPageCheckBox");
                        Wizards.Next(wizard, "NewSiteWizPage2");
                        Wizards.Next(wizard, "AuthenticationPoint");
                        Wizards.Next(wizard, "NewSiteWizPage4");
                        Wizards.WaitForSite(wizard);
                        // After the site job ends the progress label shows the completion text and
                        // "configure now" is checked by default, so Finish leads on into guided
                        // configuration.
                        Assert.Equal(Machine.Text("WIForms_NewSiteCreateComplete"), Machine.Find<Label>(wizard, "u_ProgressLabel").Text);
                        Assert.True(Machine.Find<CheckBox>(wizard, "u_ConfigureNowCb").Checked);
                        Machine.Click(wizard, "u_finishButton");
                    },
                    guide =>
                    {
                        Wizards.Set(guide, "u_FarmName", "Sales");
                        // Add opens a dialog that the first AddDialog handler fills with "srv1";
                        // the port is set only after the server is in the list.
                        Wizards.Add(guide, "u_ServersList");
                        Wizards.Set(guide, "u_serverPortValue", "8080");
                        Wizards.Next(guide, "PrimaryFarmPage");
                        Wizards.Check(guide, "u_passThrough");
                        Wizards.Next(guide, "DefineAuthMethodPage");
                        Wizards.Check(guide, "u_restrictDomains");
                        Wizards.Add(guide, "u_domainList");
                        Wizards.Next(guide, "DomainRestrictionPage");
                        Wizards.Check(guide, "u_FullLayout");
                        Wizards.Next(guide, "SiteLayoutPage");
                        Wizards.Check(guide, "u_IcaAndRadeAppsRadio");
                        Wizards.Next(guide, "RADEPage");
                        Assert.Equal("SummaryPage", Wizards.Page(guide));
                        Machine.Click(guide, "u_finishButton");
                    },
                    Wizards.AddDialog("u_ServerName", "srv1"),
                    Wizards.AddDialog("u_domainValue", "SALES"));
                Assert.Contains("Guided Web", Wizards.Listed(window, "_resultPaneListView"));
            }
            // The lower-case path is the one looked up, since Site compares paths exactly after
            // trimming the trailing slash.
            Assert.Equal(SiteType.WI, Machine.Site("/guided/web").Type);
            Assert.True(Machine.Site("/guided/web").IsDefaultSite);
            string bootstrap = Wizards.Conf("/guided/web", "bootstrap.conf"), conf = Wizards.Conf("/guided/web");
            Assert.Contains("SiteName=Guided Web", bootstrap);
            Assert.Contains("AuthenticationPoint=WebInterface", bootstrap);
            // The farm line joins server, farm name, the XML port typed above and the HTTP
            // transport.
            Assert.Contains("Farm1=srv1,Name:Sales,XMLPort:8080,Transport:HTTP,", conf);
            // Checking pass-through adds SingleSignOn to Explicit; LoginDomains and
            // DomainSelection both take the one domain added.
            Assert.Contains("WIAuthenticationMethods=Explicit,SingleSignOn", conf);
            Assert.Contains("RestrictDomains=On", conf);
            Assert.Contains("LoginDomains=SALES", conf);
            Assert.Contains("DomainSelection=SALES", conf);
            // The full layout maps to Advanced mode, and the ICA-and-RADE choice to both Remote
            // and Streaming access.
            Assert.Contains("UserInterfaceMode=Advanced", conf);
            Assert.Contains("ApplicationAccessMethods=Remote,Streaming", conf);
        }

        [Fact]
        public void ServicesSiteIsCreatedFromItsNodeAndGuidedConfigurationRefusesABadFarmName()
        {
            using (ConsoleWindow window = Wizards.Start(ServicesSites))
            {
                Wizards.CreateSite(window,
                    wizard =>
                    {
                        Wizards.Set(wizard, "u_iisPathTextBox", "/guided/agent");
                        // Services sites have no authentication point page.
                        Wizards.Next(wizard, "NewSiteWizPage2");
                        Wizards.Next(wizard, "NewSiteWizPage4");
                        Wizards.WaitForSite(wizard);
                        Machine.Click(wizard, "u_finishButton");
                    },
                    guide =>
                    {
                        // A farm name with a dot is refused after the server is added, so the
                        // dialogs open in the order server, then invalid-name message, which is
                        // the order of the handlers.
                        Wizards.Set(guide, "u_FarmName", "Bad.Name");
                        Wizards.Add(guide, "u_ServersList");
                        Wizards.Next(guide, "PrimaryFarmPage");
                        // The same page is pressed again once the name is valid; the server list
                        // keeps "srv2".
                        Wizards.Set(guide, "u_FarmName", "Agents");
                        Wizards.Next(guide, "PrimaryFarmPage");
                        Wizards.Check(guide, "u_RadeAppsRadio");
                        Wizards.Next(guide, "RADEPage");
                        Machine.Click(guide, "u_finishButton");
                    },
                    Wizards.AddDialog("u_ServerName", "srv2"),
                    Machine.Answer("MessageBox_ManageFarms_InvalidFarmName_Message", "okButton"));
                Assert.Contains("agent", Wizards.Listed(window, "_resultPaneListView"));
            }
            Assert.Equal(SiteType.PNA, Machine.Site("/guided/agent").Type);
            // A services site carries config.xml beside its conf file.
            Assert.Contains("<PNAgent_Configuration", Wizards.Conf("/guided/agent", "config.xml"));
            string conf = Wizards.Conf("/guided/agent");
            Assert.Contains("Farm1=srv2,Name:Agents,", conf);
            // Choosing streamed applications only gives a single access method, unlike the web
            // site's Remote,Streaming.
            Assert.Contains("ApplicationAccessMethods=Streaming", conf);
        }

        [Fact]
        public void DesktopSiteOfTheKindChosenOnTheOverviewUsesTheAccessGatewayWithSmartCardPassThrough()
        {
            using (ConsoleWindow window = Wizards.Start(Overview))
            {
                Wizards.CreateSite(window, wizard =>
                {
                    Wizards.Check(wizard, "u_siteTypeWIRadio");
                    Wizards.Next(wizard, "NewSiteWizPage1");
                    // Going back after picking one type and choosing another must not keep the
                    // first type's settings in the following pages.
                    Machine.Click(wizard, "u_backButton");
                    Wizards.Check(wizard, "u_siteTypeDACRadio");
                    Wizards.Next(wizard, "NewSiteWizPage1");
                    Wizards.Set(wizard, "u_iisPathTextBox", "/gateway/desktops");
                    Wizards.Next(wizard, "NewSiteWizPage2");
                    // The path typed after a change of type stays when the user comes back to it.
                    Machine.Click(wizard, "u_backButton");
                    // The box shows the path with a trailing slash added, so the comparison keeps
                    // it.
                    Assert.Equal("/gateway/desktops/", Machine.Find<Control>(wizard, "u_iisPathTextBox").Text);
                    Wizards.Next(wizard, "NewSiteWizPage2");
                    // Index 2 of the location combo is the Access Gateway point, as the
                    // bootstrap.conf check below shows; the theory covers indexes 1, 3 and 4.
                    Machine.Find<ComboBox>(wizard, "u_locationCombo").SelectedIndex = 2;
                    Wizards.Next(wizard, "AuthenticationPoint");
                    Wizards.Set(wizard, "u_Prefix", "https://gateway.example.com/AuthService.asmx");
                    // Smart card logon with pass-through enabled is written as SmartCardKerberos.
                    Wizards.Check(wizard, "u_smartCardRadioBtn");
                    Wizards.Next(wizard, "AccessGatewaySSO");
                    Wizards.Check(wizard, "u_enablePassthrough");
                    Wizards.Next(wizard, "AGSmartCardOptionsPage");
                    Wizards.Next(wizard, "NewSiteWizPage4");
                    Wizards.WaitForSite(wizard);
                    // Without "configure now" the console opens no guided configuration.
                    Wizards.Check(wizard, "u_ConfigureNowCb", false);
                    Machine.Click(wizard, "u_finishButton");
                });
            }
            // No view of the console lists desktop sites; the site manager does.
            Assert.Equal(SiteType.DAC, Machine.Site("/gateway/desktops").Type);
            string conf = Wizards.Conf("/gateway/desktops");
            Assert.Contains("AuthenticationPoint=AccessGateway", Wizards.Conf("/gateway/desktops", "bootstrap.conf"));
            Assert.Contains("AGEWebServiceURL=https://gateway.example.com/AuthService.asmx", conf);
            Assert.Contains("AGAuthenticationMethod=SmartCardKerberos", conf);
        }

        [Theory]
        [InlineData(1, "ADFS")]
        [InlineData(3, "3rdParty")]
        [InlineData(4, "WebServer")]
        public void WebSiteTakesTheOtherAuthenticationPointsOfTheWizard(int choice, string point)
        {
            // The path comes from the point name in lower case, so "3rdParty" gives
            // "/points/3rdparty".
            string path = "/points/" + point.ToLower();
            // Only the ADFS choice needs InstallAdfs before the console starts.
            if (point == "ADFS")
                Wizards.InstallAdfs();
            using (ConsoleWindow window = Wizards.Start(WebSites))
            {
                Wizards.CreateSite(window, wizard =>
                {
                    Wizards.Set(wizard, "u_iisPathTextBox", path);
                    Wizards.Next(wizard, "NewSiteWizPage2");
                    Machine.Find<ComboBox>(wizard, "u_locationCombo").SelectedIndex = choice;
                    Wizards.Next(wizard, "AuthenticationPoint");
                    Wizards.Next(wizard, "NewSiteWizPage4");
                    Wizards.WaitForSite(wizard);
                    Wizards.Check(wizard, "u_ConfigureNowCb", false);
                    Machine.Click(wizard, "u_finishButton");
                });
            }
            Assert.Contains("AuthenticationPoint=" + point, Wizards.Conf(path, "bootstrap.conf"));
        }

        [Fact]
        public void PathThatAlreadyHoldsASiteEndsWithTheSiteManagersMessageAndNoSecondSite()
        {
            using (ConsoleWindow window = Wizards.Start(WebSites))
            {
                Wizards.CreateSite(window, wizard =>
                {
                    // The site appears after the console has listed the sites.
                    Wizards.SiteMgr("-c WIDest=1:/taken/web");
                    Wizards.Set(wizard, "u_iisPathTextBox", "/taken/web");
                    Wizards.Next(wizard, "NewSiteWizPage2");
                    Wizards.Next(wizard, "AuthenticationPoint");
                    Wizards.Next(wizard, "NewSiteWizPage4");
                    Wizards.WaitForSite(wizard);
                    // The site manager's refusal ends the job with the error label and the
                    // already-exists text in the warnings box.
                    Assert.Equal(Machine.Text("WIForms_NewSiteCreateError"), Machine.Find<Label>(wizard, "u_ProgressLabel").Text);
                    Assert.Equal(Machine.Text("MessageBox_LocalSiteAlreadyExists_Message"), Machine.Find<Control>(wizard, "u_WarningAndErrorMsgText").Text.Trim());
                    // The hidden "configure now" box means Finish opens no guided configuration,
                    // so this call passes no second handler.
                    Assert.False(wizard.Controls.Find("u_ConfigureNowCb", true).Single().Visible);
                    // Finish ends here: no guided configuration of the existing site.
                    Machine.Click(wizard, "u_finishButton");
                });
            }
            // The site made by SiteMgr before the wizard ran is still registered.
            Assert.NotNull(Machine.Site("/taken/web"));
        }

        [Fact]
        public void BadInputIsRefusedWithTheWizardsMessagesAndCancelAsksOnceAndKeepsNoSite()
        {
            // Registered in mixed case, so typing "/known/web" later gets the already-exists
            // message: the match ignores case.
            Wizards.SiteMgr("-c WIDest=1:/Known/Web");
            Form shown = null;
            using (ConsoleWindow window = Wizards.Start(Overview))
            {
                Wizards.CreateSite(window,
                    wizard =>
                    {
                        // The wizard is kept so its visibility can be checked after the final
                        // Cancel.
                        shown = wizard;
                        // The choice of a kind makes Cancel ask first.
                        Wizards.Next(wizard, "NewSiteWizPage1");
                        Wizards.Set(wizard, "u_iisPathTextBox", "/known/web");
                        Wizards.Next(wizard, "NewSiteWizPage2");
                        // A space and "!" in the path bring the invalid-name message and keep the
                        // location page.
                        Wizards.Set(wizard, "u_iisPathTextBox", "/Bad Path!");
                        Wizards.Next(wizard, "NewSiteWizPage2");
                        Wizards.Set(wizard, "u_iisPathTextBox", "/refused/web");
                        Wizards.Next(wizard, "NewSiteWizPage2");
                        // Index 1 is the ADFS point, whose return URL must be a URL; "not a url"
                        // brings the bad return URL message.
                        Machine.Find<ComboBox>(wizard, "u_locationCombo").SelectedIndex = 1;
                        Wizards.Set(wizard, "u_returnURLtextBox", "not a url");
                        Wizards.Next(wizard, "AuthenticationPoint");
                        Machine.Find<ComboBox>(wizard, "u_locationCombo").SelectedIndex = 2;
                        Wizards.Next(wizard, "AuthenticationPoint");
                        // The gateway page with no service URL typed brings the bad auth-service
                        // URL message and stays on that page.
                        Wizards.Next(wizard, "AccessGatewaySSO");
                        Assert.Equal("AccessGatewaySSO", Wizards.Page(wizard));
                        // The first Cancel is answered no, so the wizard stays visible on the same
                        // page; the second is answered yes and closes it.
                        Machine.Click(wizard, "u_cancelButton");
                        Assert.True(wizard.Visible);
                        Assert.Equal("AccessGatewaySSO", Wizards.Page(wizard));
                        Machine.Click(wizard, "u_cancelButton");
                    },
                    Machine.Answer("MessageBox_LocalSiteAlreadyExists_Message", "okButton"),
                    Machine.Answer("MessageBox_LocalSiteTask_InvalidSitePathName_Message", "okButton"),
                    Machine.Answer("MessageBox_NewSite_ADFS_BadReturnURL_Message", "okButton"),
                    Machine.Answer("MessageBox_NewSite_BadAuthServiceURL_Message", "okButton"),
                    Machine.Answer("MessageBox_WizardDialog_ConfirmCancel_Message", "noButton"),
                    Machine.Answer("MessageBox_WizardDialog_ConfirmCancel_Message", "yesButton"));
                Assert.False(shown.Visible);
            }
            // Cancelling before the site job runs registers no site at the accepted path.
            Assert.Null(Machine.Site("/refused/web"));
        }
    }
}

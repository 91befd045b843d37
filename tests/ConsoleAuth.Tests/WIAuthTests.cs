/*
 * Drives the methods form, the property dialog and its sub-dialogs for a site whose authentication
 * point is the Web Interface, and checks WebInterface.conf after each save. ManageAuth wraps the
 * loaded site's WIConfiguration in a Transaction, lets Ui.Run show the form, and saves the site's
 * configurations only on OK. Properties and RestrictDomainAndUpn queue the dialogs they expect
 * with Ui.When before pressing the button that opens them, because Ui.Run's timer hands out queued
 * forms in order. Most tests save once and then load the site again to check the form shows what
 * was saved; some end with a Cancel and compare the file.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.ManageAuth;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs;
using Xunit;

namespace ConsoleAuth.Tests
{
    public class WIAuthTests
    {
        /// <summary>
        /// Definition without the location. A site made from it starts with only row 0 checked, as
        /// the first test asserts.
        /// </summary>
        const string Definition = "WIDest,AuthenticationPoint=WebInterface";

        /// <summary>Opens the methods form as the console's "Authentication Methods" task does; saves on OK.</summary>
        internal static DialogResult ManageAuth(LocalSite site, System.Action<WIAuthMethodsForm> drive)
        {
            // Edits go through a Transaction over the site's configuration; only the
            // SaveAllConfigurations call below writes files.
            var form = new WIAuthMethodsForm(site.CompoundDisplayName, new Transaction<WIConfiguration>((WIConfiguration)site.Configuration));
            DialogResult result = Ui.Run(form, () => drive(form));
            if (result == DialogResult.OK)
                site.SaveAllConfigurations();
            return result;
        }

        internal static ListView Methods(WIAuthMethodsForm form)
        {
            // Rows are read by position, so the order in which the form lists methods is part of
            // what these tests rely on.
            return Ui.Get<ListView>(Ui.Get<Control>(form, "u_allMethods"), "u_methodsList");
        }

        [Fact]
        public void MethodsAreSwitchedOnAndOffAndShownAgain()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            Assert.Equal(DialogResult.OK, ManageAuth(Sites.Load(dir), form =>
            {
                ListView list = Methods(form);
                // A new site has only row 0 checked.
                Assert.Equal(new[] { true, false, false, false, false }, list.Items.Cast<ListViewItem>().Select(i => i.Checked));
                list.Items[0].Checked = false;
                list.Items[1].Checked = true;
                list.Items[4].Checked = true;
                Ui.Ok(form);
            }));
            // With row 0 off and rows 1 and 4 on, the line lists Anonymous before SingleSignOn,
            // which is not row order (row 1 is single sign-on, as the explicit test shows). The
            // \r\n pins the exact value.
            Assert.Contains("WIAuthenticationMethods=Anonymous,SingleSignOn\r\n", Sites.Conf(dir));

            ManageAuth(Sites.Load(dir), form =>
            {
                Assert.Equal(new[] { false, true, false, false, true }, Methods(form).Items.Cast<ListViewItem>().Select(i => i.Checked));
                // Row 3 is checked but the form is cancelled, so the file must still hold the
                // first pass's line.
                Methods(form).Items[3].Checked = true;
                Ui.Cancel(form);
            });
            Assert.Contains("WIAuthenticationMethods=Anonymous,SingleSignOn\r\n", Sites.Conf(dir));
        }

        [Fact]
        public void NoMethodIsRefused()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            // Queued before the form opens, so it takes the box that the refused OK raises.
            var messages = Ui.ExpectMessage();
            ManageAuth(Sites.Load(dir), form =>
            {
                Methods(form).Items[0].Checked = false;
                Ui.Ok(form);
                // The refused OK leaves the form open; the test cancels it itself.
                Assert.True(form.Visible);
                Ui.Cancel(form);
            });
            Assert.Contains(Ui.Str("MessageBox_ManageAuth_NoMethodSelected_Message"), messages.Single());
            // The file equals its text from creation, so the refused OK wrote nothing.
            Assert.Equal(conf0, Sites.Conf(dir));
        }
    
        /// <summary>Opens the properties of the chosen methods from the methods form, drives them, and presses OK on both.</summary>
        internal static void Properties(WIAuthMethodsForm form, System.Action<AuthPropertyDialog> drive)
        {
            // Queued before the click because the dialog opens modally inside PerformClick. The
            // timer must already hold its handler when the dialog appears.
            Ui.When<AuthPropertyDialog>(drive);
            Ui.Click(form, "u_properties");
            // Reached only after the property dialog has closed, since the click returns then. OK
            // on the methods form then saves.
            Ui.Ok(form);
        }

        /// <summary>
        /// On the domain restriction page: only domain CORP (added with its Add dialog); on the
        /// authentication type page: UPN credentials, and in its Settings dialog (TUpnForm) only the
        /// UPN suffix example.com, then what more sets, then OK.
        /// </summary>
        internal static void RestrictDomainAndUpn<TUpnForm>(Form dlg, System.Action<TUpnForm> more) where TUpnForm : Form
        {
            var domains = Ui.Page<DomainRestrictionPage>(dlg, "Domain restriction");
            // Restricting domains requires the list that the Add dialog below fills; its handler
            // is queued before Add is pressed.
            Ui.Check(domains, "u_restrictDomains");
            Ui.When<AddDomainForm>(f => { Ui.Type(f, "u_domainValue", "CORP"); Ui.Ok(f); });
            // The page's domain list is a user control with an inner managed list of the same
            // field name, hence the two u_domainList lookups.
            Ui.ListButton(Ui.Get<Control>(Ui.Get<Control>(domains, "u_domainList"), "u_domainList"));

            var type = Ui.Page<ASPAuthTypePage>(dlg, "Authentication type");
            // UPN is chosen on the credential-format control inside the type control. The Settings
            // button then opens TUpnForm, whose type differs between the two kinds of site.
            Ui.Check(Ui.Get<Control>(Ui.Get<Control>(type, "u_AuthTypeCtrl"), "u_CredentialFormatCtrl"), "u_UPNvalue");
            // The Add UPN dialog is queued inside this handler, so it enters the queue only once
            // the UPN form is up. This keeps the queue in the order the forms open.
            Ui.When<TUpnForm>(f =>
            {
                var upn = Ui.Get<Control>(f, "u_upnSuffixes");
                Ui.Check(upn, "u_restrictUPN");
                Ui.When<AddUPNSuffixForm>(a => { Ui.Type(a, "u_upnValue", "example.com"); Ui.Ok(a); });
                Ui.ListButton(Ui.Get<Control>(upn, "u_upnSuffixesList"));
                // Runs before OK, so a caller's extra settings are made on the same form before it
                // is confirmed.
                more(f);
                Ui.Ok(f);
            });
            // Pressed last: the Settings form opens modally here, and both queued handlers run
            // before this call returns.
            Ui.Click(type, "u_SettingsButton");
        }

        [Fact]
        public void ExplicitAndPassThroughSettingsAreSavedAndShownAgain()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            ManageAuth(Sites.Load(dir), form =>
            {
                // Row 1 adds single sign-on to the preset row 0, giving "Explicit,SingleSignOn"
                // below.
                Methods(form).Items[1].Checked = true;
                Properties(form, dlg =>
                {
                    RestrictDomainAndUpn<WIDomainUPNForm>(dlg, f => { });
                    var password = Ui.Page<WIPasswordPage>(dlg, "Password settings");
                    Ui.Check(password, "u_ChangePassword");
                    Ui.Check(password, "u_Always");
                    var self = Ui.Page<SelfServicePage>(dlg, "Account self-service");
                    Ui.Check(self, "u_Unlock");
                    Ui.Type(Ui.Get<Control>(self, "u_URLTextbox"), "u_Prefix", "https://pwd.example.com/MPMService/");
                    Ui.Check(Ui.Page<KerberosPage>(dlg, "Kerberos"), "u_UseKerberos");
                    // Passing false unchecks the box, which saves as AutoLoginDefault=Off.
                    Ui.Check(Ui.Page<AutoLoginPage>(dlg, "Automatic log on"), "u_AutoLoginDefault", false);
                    Ui.Ok(dlg);
                });
            });
            string conf = Sites.Conf(dir);
            // Each expected line is matched with its \r\n so that a longer value cannot pass.
            foreach (string line in new[] { "WIAuthenticationMethods=Explicit,SingleSignOn", "RestrictDomains=On", "LoginDomains=CORP",
                "CredentialFormat=UPN", "UPNSuffixes=example.com", "AllowUserPasswordChange=Always", "AllowUserAccountUnlock=On",
                "AccountSelfServiceUrl=https://pwd.example.com/MPMService/", "EnableKerberosToMPS=On", "AutoLoginDefault=Off" })
                Assert.Contains(line + "\r\n", conf);

            ManageAuth(Sites.Load(dir), form =>
            {
                // Queued and opened here rather than through Properties, so this pass can end with
                // Cancel instead of OK.
                Ui.When<AuthPropertyDialog>(dlg =>
                {
                    var domains = Ui.Page<DomainRestrictionPage>(dlg, "Domain restriction");
                    Assert.True(Ui.Get<RadioButton>(domains, "u_restrictDomains").Checked);
                    // The inner managed list keeps its ListView as u_ListView; the one domain
                    // added is row 0.
                    Assert.Equal("CORP", Ui.Get<ListView>(Ui.Get<Control>(Ui.Get<Control>(domains, "u_domainList"), "u_domainList"), "u_ListView").Items[0].Text);
                    Assert.True(Ui.Get<RadioButton>(Ui.Get<Control>(Ui.Get<Control>(Ui.Page<ASPAuthTypePage>(dlg, "Authentication type"), "u_AuthTypeCtrl"), "u_CredentialFormatCtrl"), "u_UPNvalue").Checked);
                    Assert.True(Ui.Get<RadioButton>(Ui.Page<WIPasswordPage>(dlg, "Password settings"), "u_Always").Checked);
                    var self = Ui.Page<SelfServicePage>(dlg, "Account self-service");
                    Assert.True(Ui.Get<CheckBox>(self, "u_Unlock").Checked);
                    Assert.Equal("https://pwd.example.com/MPMService/", Ui.Get<Control>(Ui.Get<Control>(self, "u_URLTextbox"), "u_Prefix").Text);
                    Assert.True(Ui.Get<CheckBox>(Ui.Page<KerberosPage>(dlg, "Kerberos"), "u_UseKerberos").Checked);
                    Assert.False(Ui.Get<CheckBox>(Ui.Page<AutoLoginPage>(dlg, "Automatic log on"), "u_AutoLoginDefault").Checked);
                    Ui.Cancel(dlg);
                });
                Ui.Click(form, "u_properties");
                Ui.Cancel(form);
            });
            // The whole file must equal its text after the first pass.
            Assert.Equal(conf, Sites.Conf(dir));
        }
    
        [Fact]
        public void EmptyDomainAndBadUrlAreRefused()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            var messages = new System.Collections.Generic.List<string>();
            // Builds a message handler on demand, so each one is queued just before the OK that
            // should raise its box. All three texts go into one list in that order.
            System.Action expect = () => Ui.When<Obrotro.WI.SnapIn.Forms.CtxMessageBox>(box => { messages.Add(Ui.TextOf(box)); box.Close(); });
            ManageAuth(Sites.Load(dir), form =>
            {
                Ui.When<AuthPropertyDialog>(dlg =>
                {
                    var domains = Ui.Page<DomainRestrictionPage>(dlg, "Domain restriction");
                    Ui.Check(domains, "u_restrictDomains");
                    // Inside the Add dialog, OK with an empty domain field is refused and the
                    // dialog stays open, so the test cancels it.
                    Ui.When<AddDomainForm>(f =>
                    {
                        // Queued inside the handler, right before that OK, so it follows the Add
                        // dialog in the queue.
                        expect();
                        Ui.Ok(f);
                        Assert.True(f.Visible);
                        Ui.Cancel(f);
                    });
                    Ui.ListButton(Ui.Get<Control>(Ui.Get<Control>(domains, "u_domainList"), "u_domainList"));
                    // The second box comes from OK on the property dialog with restriction on but
                    // no domain listed.
                    expect();
                    Ui.Ok(dlg);
                    // Allowing any domain removes that objection, so the next OK gets as far as
                    // the self-service URL.
                    Ui.Check(domains, "u_allowAny");

                    var self = Ui.Page<SelfServicePage>(dlg, "Account self-service");
                    Ui.Check(self, "u_Unlock");
                    // A plain http URL, which the dialog refuses with the third message.
                    Ui.Type(Ui.Get<Control>(self, "u_URLTextbox"), "u_Prefix", "http://pwd.example.com/MPMService/");
                    expect();
                    Ui.Ok(dlg);
                    // The refused OK leaves the dialog open, so it is cancelled and nothing is
                    // saved.
                    Assert.True(dlg.Visible);
                    Ui.Cancel(dlg);
                });
                Ui.Click(form, "u_properties");
                Ui.Cancel(form);
            });
            // Exactly three boxes, in the order the handlers were queued.
            Assert.Equal(3, messages.Count);
            Assert.Contains(Ui.Str("MessageBox_ManageAuth_InvalidDomain_Message"), messages[0]);
            Assert.Contains(Ui.Str("MessageBox_ManageAuth_RestrictedDomainRequired_Message"), messages[1]);
            Assert.Contains(Ui.Str("MessageBox_ManageAuth_InvalidAccountSelfServiceURL_Message"), messages[2]);
            Assert.Equal(conf0, Sites.Conf(dir));
        }
    
        [Fact]
        public void TwoFactorServersAreSavedAndShownAgain()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            ManageAuth(Sites.Load(dir), form => Properties(form, dlg =>
            {
                var page = Ui.Page<WIASP2FactorPage>(dlg, "Two-factor authentication");
                // Index 3 of the combo is the choice that saves as RADIUS.
                Ui.Get<ComboBox>(page, "u_2factorCombo").SelectedIndex = 3;
                Ui.When<AddRadiusServerForm>(f => { Ui.Type(f, "u_addressValue", "radius1"); Ui.Type(f, "u_portValue", "1645"); Ui.Ok(f); });
                // The u_Radius control holds the managed server list whose Add opens
                // AddRadiusServerForm.
                Ui.ListButton(Ui.Get<Control>(Ui.Get<Control>(page, "u_Radius"), "u_radiusServers"));
                Ui.Ok(dlg);
            }));
            Assert.Contains("AdditionalExplicitAuthentication=RADIUS\r\n", Sites.Conf(dir));
            // Address and port are saved joined by a colon: "radius1" and "1645" give
            // "radius1:1645".
            Assert.Contains("RadiusServers=radius1:1645\r\n", Sites.Conf(dir));

            ManageAuth(Sites.Load(dir), form => Properties(form, dlg =>
            {
                var page = Ui.Page<WIASP2FactorPage>(dlg, "Two-factor authentication");
                Assert.Equal(3, Ui.Get<ComboBox>(page, "u_2factorCombo").SelectedIndex);
                Assert.Equal("radius1", Ui.Get<ListView>(Ui.Get<Control>(Ui.Get<Control>(page, "u_Radius"), "u_radiusServers"), "u_ListView").Items[0].Text);
                // Index 1 switches to the kind that saves as SecurID; its password integration box
                // lives on the u_SecurID control.
                Ui.Get<ComboBox>(page, "u_2factorCombo").SelectedIndex = 1;
                Ui.Check(Ui.Get<Control>(page, "u_SecurID"), "u_PasswordIntegration");
                Ui.Ok(dlg);
            }));
            Assert.Contains("AdditionalExplicitAuthentication=SecurID\r\n", Sites.Conf(dir));
            Assert.Contains("TwoFactorPasswordIntegration=On\r\n", Sites.Conf(dir));
        }
    
        [Fact]
        public void NdsTreeAndContextsAreSavedAndShownAgain()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            ManageAuth(Sites.Load(dir), form => Properties(form, dlg =>
            {
                var type = Ui.Get<Control>(Ui.Page<ASPAuthTypePage>(dlg, "Authentication type"), "u_AuthTypeCtrl");
                // With the NDS type chosen, the tree name box takes TREE1.
                Ui.Check(type, "u_nds");
                Ui.Type(type, "u_treeValue", "TREE1");
                Ui.When<NDSSettingsForm>(f =>
                {
                    Ui.Check(f, "u_context");
                    Ui.When<AddContextForm>(a => { Ui.Type(a, "u_contextValue", "ou=sales.o=corp"); Ui.Ok(a); });
                    Ui.ListButton(Ui.Get<Control>(f, "u_searchContextList"));
                    // u_contextless turns on the lookup server list, which the next Add fills.
                    Ui.Check(f, "u_contextless");
                    Ui.When<AddLookupServerForm>(a => { Ui.Type(Ui.Get<Control>(a, "u_urlValue"), "u_Prefix", "ldaps://ldap.example.com:636"); Ui.Ok(a); });
                    Ui.ListButton(Ui.Get<Control>(f, "u_ldapServersList"));
                    Ui.Ok(f);
                });
                // Find returns the page already shown without selecting it in the tree again.
                Ui.Click(Ui.Find<ASPAuthTypePage>(dlg), "u_SettingsButton");
                Ui.Ok(dlg);
            }));
            string conf = Sites.Conf(dir);
            foreach (string line in new[] { "WIAuthenticationMethods=Explicit", "LoginType=NDS", "NDSTreeName=TREE1",
                "SearchContextList=ou=sales.o=corp", "NDSContextLookupServers=ldaps://ldap.example.com:636" })
                Assert.Contains(line + "\r\n", conf);

            ManageAuth(Sites.Load(dir), form => Properties(form, dlg =>
            {
                var type = Ui.Get<Control>(Ui.Page<ASPAuthTypePage>(dlg, "Authentication type"), "u_AuthTypeCtrl");
                Assert.True(Ui.Get<RadioButton>(type, "u_nds").Checked);
                Assert.Equal("TREE1", Ui.Get<TextBox>(type, "u_treeValue").Text);
                Ui.When<NDSSettingsForm>(f =>
                {
                    Assert.Equal("ou=sales.o=corp", Ui.Get<ListView>(Ui.Get<Control>(f, "u_searchContextList"), "u_ListView").Items[0].Text);
                    Ui.Ok(f);
                });
                Ui.Click(Ui.Find<ASPAuthTypePage>(dlg), "u_SettingsButton");
                // Switching back to the normal type after the settings check should drop NDS from
                // the file.
                Ui.Check(type, "u_normal");
                Ui.Ok(dlg);
            }));
            // The leading \n makes only a LoginType line at the start of a line match.
            Assert.DoesNotContain("\nLoginType=NDS", Sites.Conf(dir));
            Assert.Contains("WIAuthenticationMethods=Explicit\r\n", Sites.Conf(dir));
        }
    
        [Fact]
        public void FederationLogOffIsSavedAndShownAgain()
        {
            // The site manager makes no AD FS site without AD FS in IIS: a site's files are switched to the federation service.
            string dir = Sites.Create(Definition);
            // Both the site's conf and its bootstrap.conf carry the authentication point, so both
            // are edited before the site is loaded.
            foreach (string name in new[] { "WebInterface.conf", "bootstrap.conf" })
            {
                string file = System.IO.Path.Combine(Sites.Folder(dir), "conf", name);
                System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("AuthenticationPoint=WebInterface", "AuthenticationPoint=ADFS"));
            }
            // Builds and runs the federation log-off form the way ManageAuth runs the methods
            // form, loading the site again on each call.
            System.Func<System.Action<WIAuthADFSForm>, DialogResult> adfs = drive =>
            {
                LocalSite site = Sites.Load(dir);
                var form = new WIAuthADFSForm(new Transaction<WIConfiguration>((WIConfiguration)site.Configuration));
                DialogResult result = Ui.Run(form, () => drive(form));
                if (result == DialogResult.OK)
                    site.SaveAllConfigurations();
                return result;
            };
            adfs(form => { Ui.Check(form, "u_logoutCheck"); Ui.Ok(form); });
            Assert.Contains("LogoffFederationService=On\r\n", Sites.Conf(dir));
            // The box is unchecked and then cancelled, so the On line must remain.
            adfs(form => { Assert.True(Ui.Get<CheckBox>(form, "u_logoutCheck").Checked); Ui.Check(form, "u_logoutCheck", false); Ui.Cancel(form); });
            Assert.Contains("LogoffFederationService=On\r\n", Sites.Conf(dir));
        }
    
        [Fact]
        public void DomainListForTheLogOnScreenIsSavedAndAnEmptyOneRefused()
        {
            string dir = Sites.Create(Definition);
            System.Collections.Generic.List<string> messages = null;
            ManageAuth(Sites.Load(dir), form => Properties(form, dlg =>
            {
                // Queued inside the Properties handler; the form opens from the type page's
                // Settings button clicked below.
                Ui.When<WIDomainUPNForm>(f =>
                {
                    var display = Ui.Get<Control>(f, "u_domainDisplay");
                    // Index 1 sets the log-on screen to show a domain list, which is refused while
                    // that list is empty.
                    Ui.Get<ComboBox>(display, "u_options").SelectedIndex = 1;
                    messages = Ui.ExpectMessage();
                    // The first OK, with the list empty, raises the box and leaves the form open
                    // for the Add below.
                    Ui.Ok(f);
                    Ui.When<AddDomainForm>(a => { Ui.Type(a, "u_domainValue", "CORP"); Ui.Ok(a); });
                    Ui.ListButton(Ui.Get<Control>(Ui.Get<Control>(display, "u_loginDomains"), "u_domainList"));
                    // The second OK, with CORP listed, closes the form.
                    Ui.Ok(f);
                });
                Ui.Click(Ui.Page<ASPAuthTypePage>(dlg, "Authentication type"), "u_SettingsButton");
                Ui.Ok(dlg);
            }));
            Assert.Contains(Ui.Str("MessageBox_ManageAuth_NoDomainSpecified_Message"), Assert.Single(messages));
            // The one domain added is saved as DomainSelection.
            Assert.Contains("DomainSelection=CORP\r\n", Sites.Conf(dir));

            ManageAuth(Sites.Load(dir), form => Properties(form, dlg =>
            {
                Ui.When<WIDomainUPNForm>(f =>
                {
                    var display = Ui.Get<Control>(f, "u_domainDisplay");
                    // Reopened, the form shows index 1 and the saved CORP, read back from the
                    // file.
                    Assert.Equal(1, Ui.Get<ComboBox>(display, "u_options").SelectedIndex);
                    Assert.Equal("CORP", Ui.Get<ListView>(Ui.Get<Control>(Ui.Get<Control>(display, "u_loginDomains"), "u_domainList"), "u_ListView").Items[0].Text);
                    Ui.Ok(f);
                });
                Ui.Click(Ui.Page<ASPAuthTypePage>(dlg, "Authentication type"), "u_SettingsButton");
                Ui.Ok(dlg);
            }));
        }
    }
}

/*
 * Drives the methods form and property dialog of a services site (PNAConfiguration) and checks
 * what is written to WebInterface.conf and config.xml. Each test then reopens the form to check
 * that it shows the saved values. Make creates the site with SiteMgr.exe and saves a first change
 * through ManageAuth, so each test starts from five list rows with rows 0, 1 and 3 checked.
 * ManageAuth loads the site afresh each time and puts its configuration and client configuration
 * into one PNATransaction. It saves all configurations only when the form closes with OK.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.ManageAuth;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs;
using Xunit;

namespace ConsoleAuth.Tests
{
    public class PNAAuthTests
    {
        /// <summary>A services site (made with only "prompt") with pass-through and smart card also on, as a test sets them.</summary>
        static string Make()
        {
            // The definition is only the destination keyword; Create turns "Dest" into
            // "Dest=1:/Sites/S<n>".
            string dir = Sites.Create("PNADest");
            ManageAuth(dir, form =>
            {
                // Rows are addressed by position, so the tests depend on the order in which the
                // form lists methods. Row 0 comes checked from creation.
                Methods(form).Items[1].Checked = true;
                Methods(form).Items[3].Checked = true;
                Ui.Ok(form);
            });
            return dir;
        }

        /// <summary>Opens the methods form as the console's PNA "Authentication Methods" task does; saves on OK.</summary>
        static DialogResult ManageAuth(string dir, System.Action<PNAAuthMethodsForm> drive)
        {
            LocalSite site = Sites.Load(dir);
            var configuration = (PNAConfiguration)site.Configuration;
            // Both the configuration and its client configuration go into the transaction, and the
            // tests read results from both files.
            var form = new PNAAuthMethodsForm(site.CompoundDisplayName, new PNATransaction(configuration, configuration.ClientConfiguration));
            DialogResult result = Ui.Run(form, () => drive(form));
            // Nothing is written unless the form closes with OK; a Cancel or a closed-on-failure
            // form leaves both files untouched.
            if (result == DialogResult.OK)
                site.SaveAllConfigurations();
            return result;
        }

        static ListView Methods(PNAAuthMethodsForm form)
        {
            // u_allMethods is a user control, and its ListView field holds one row per method.
            return Ui.Get<ListView>(Ui.Get<Control>(form, "u_allMethods"), "u_methodsList");
        }

        static string[] LogonMethods(string dir)
        {
            string xml = Sites.Conf(dir, "config.xml");
            // Collects each <LogonMethod> element with its text, in file order, so a test can
            // count them and see which comes first. The pattern allows attributes but no nested
            // elements.
            return System.Text.RegularExpressions.Regex.Matches(xml, "<LogonMethod[^>]*>[^<]*</LogonMethod>").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToArray();
        }

        [Fact]
        public void MethodsAndDefaultAreSavedAndShownAgain()
        {
            string dir = Make();
            ManageAuth(dir, form =>
            {
                ListView list = Methods(form);
                Assert.Equal(new[] { true, true, false, true, false }, list.Items.Cast<ListViewItem>().Select(i => i.Checked));
                list.Items[4].Checked = true;
                list.Items[3].Checked = false;
                // The default button acts on the selected row, so row 1 is selected before the
                // click.
                list.Items[1].Selected = true;
                Ui.Click(form, "u_defaultButton");
                Ui.Ok(form);
            });
            string[] methods = LogonMethods(dir);
            // Rows 0, 1 and 4 end checked, giving three elements. The ">sson<" one comes first
            // because row 1 was made the default.
            Assert.Equal(3, methods.Length);
            Assert.Contains(methods, m => m.Contains(">prompt<"));
            Assert.Contains(methods, m => m.Contains(">anonymous<"));
            Assert.Contains(">sson<", methods[0]);

            ManageAuth(dir, form =>
            {
                ListView list = Methods(form);
                Assert.Equal(new[] { true, true, false, false, true }, list.Items.Cast<ListViewItem>().Select(i => i.Checked));
                // Row 1 now carries " (default)". With the suffix removed its name still differs
                // from row 0's, so the marker sits on a different method than the first row.
                Assert.NotEqual(list.Items[0].Text, list.Items[1].Text.Replace(" (default)", ""));
                Assert.EndsWith("(default)", list.Items[1].Text);
                foreach (ListViewItem item in list.Items)
                    item.Checked = false;
                // Queued only after every row is unchecked, so the box expected is the one raised
                // by OK with no method left.
                var messages = Ui.ExpectMessage();
                Ui.Ok(form);
                Assert.Contains(Ui.Str("MessageBox_ManageAuth_NoMethodSelected_Message"), messages.Single());
                // The refused OK left the form open; Cancel closes it without saving.
                Ui.Cancel(form);
            });
            // The same elements in the same order as after the first save show that the refused,
            // cancelled pass wrote nothing.
            Assert.Equal(methods, LogonMethods(dir));
        }

        [Fact]
        public void PageSettingsAreSavedAndShownAgain()
        {
            string dir = Make();
            ManageAuth(dir, form =>
            {
                // The property dialog is queued before u_properties is clicked so the timer can
                // hand it over once it opens. All page edits happen inside this handler.
                Ui.When<AuthPropertyDialog>(dlg =>
                {
                    // The helper is shared with WIAuthTests. The extra step here checks u_useNT on
                    // the domain/UPN form's credential pass-through control.
                    WIAuthTests.RestrictDomainAndUpn<PNADomainUPNForm>(dlg, f => Ui.Check(Ui.Get<Control>(f, "u_credentialPassthru"), "u_useNT"));

                    Ui.Check(Ui.Page<PNAKerberosPage>(dlg, "Kerberos"), "u_KerberosOnly");
                    var password = Ui.Page<PNAPasswordPage>(dlg, "Password settings");
                    Ui.Check(password, "u_PromptSettings");
                    Ui.Check(password, "u_ChangePassword");
                    Ui.Check(password, "u_DirectWithFallback");
                    var roaming = Ui.Get<Control>(Ui.Page<RoamingPage>(dlg, "Smart card roaming"), "u_SmartcardSettings");
                    Ui.Check(roaming, "u_roaming");
                    Ui.Check(roaming, "u_disconnect");
                    Ui.Ok(dlg);
                });
                Ui.Click(form, "u_properties");
                Ui.Ok(form);
            });
            // Settings land in two files: key=value lines in WebInterface.conf and elements in
            // config.xml. Each line is matched with its \r\n so a longer value cannot pass.
            string conf = Sites.Conf(dir), xml = Sites.Conf(dir, "config.xml");
            foreach (string line in new[] { "RestrictDomains=On", "LoginDomains=CORP", "CredentialFormat=UPN", "UPNSuffixes=example.com",
                "EnableKerberosToMPS=On", "AllowUserPasswordChange=Always", "PNAChangePasswordMethod=Direct-With-Fallback" })
                Assert.Contains(line + "\r\n", conf);
            foreach (string element in new[] { "<EnableSavePassword>true</EnableSavePassword>", "<SmartcardAutoLogon onremove=\"disconnect\">true</SmartcardAutoLogon>" })
                Assert.Contains(element, xml);

            ManageAuth(dir, form =>
            {
                Ui.When<AuthPropertyDialog>(dlg =>
                {
                    // The second message argument names each check, so a failing assertion says
                    // which page lost its setting.
                    Assert.True(Ui.Get<RadioButton>(Ui.Page<DomainRestrictionPage>(dlg, "Domain restriction"), "u_restrictDomains").Checked, "domains");
                    Assert.True(Ui.Get<CheckBox>(Ui.Page<PNAKerberosPage>(dlg, "Kerberos"), "u_KerberosOnly").Checked, "kerberos");
                    var password = Ui.Page<PNAPasswordPage>(dlg, "Password settings");
                    Assert.True(Ui.Get<CheckBox>(password, "u_ChangePassword").Checked, "change");
                    Assert.True(Ui.Get<RadioButton>(password, "u_DirectWithFallback").Checked, "fallback");
                    var roaming = Ui.Get<Control>(Ui.Page<RoamingPage>(dlg, "Smart card roaming"), "u_SmartcardSettings");
                    Assert.True(Ui.Get<RadioButton>(roaming, "u_disconnect").Checked, "roaming");
                    Ui.Cancel(dlg);
                });
                Ui.Click(form, "u_properties");
                Ui.Cancel(form);
            });
            // config.xml must equal its text from before this pass, which ended with Cancel on
            // both forms.
            Assert.Equal(xml, Sites.Conf(dir, "config.xml"));
        }
    }
}

/*
 * Drives the console's gateway settings form against sites that SiteMgr.exe makes from Definition,
 * and checks what lands in each site's WebInterface.conf. Gateway builds the form from a freshly
 * loaded site. It lets Ui.Run show the form modally while the test's drive action runs on the UI
 * thread, and saves the site's configurations only when the form closes with OK. Options and Url
 * reach private designer controls by field name through Ui.Get, so renaming those fields breaks
 * them. Each pass loads the site again, so what a form shows comes from the file and not from an
 * earlier object.
 */
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.AGEURL;
using Xunit;

namespace ConsoleAuth.Tests
{
    public class GatewayTests
    {
        /// <summary>
        /// The site definition for SiteMgr.exe -c. Sites.Create puts the location after "Dest",
        /// giving "WIDest=1:/Sites/S&lt;n&gt;,AuthenticationPoint=…". The URL and method set here
        /// are what the first test expects the form to show when it opens.
        /// </summary>
        internal const string Definition =
            "WIDest,AuthenticationPoint=AccessGateway,AGAuthServiceURL=https://gateway.example.com/AuthService.asmx,AGAuthenticationMethod=Explicit";

        /// <summary>Opens the gateway form as the console's gateway authentication task does; saves on OK.</summary>
        internal static DialogResult Gateway(LocalSite site, System.Action<AGEURLForm> drive)
        {
            // The form edits the site's configuration object itself. The cast throws for a site
            // whose configuration is not a WIConfiguration.
            var form = new AGEURLForm(site.CompoundDisplayName, (WIConfiguration)site.Configuration, site.IISSite, site.SitePath);
            DialogResult result = Ui.Run(form, () => drive(form));
            // Only OK saves. On Cancel, or when Ui.Run closes every form after a failure, nothing
            // is written, which is why tests compare the file text before and after.
            if (result == DialogResult.OK)
                site.SaveAllConfigurations();
            return result;
        }

        internal static Control Options(AGEURLForm form)
        {
            // Walks three nested user controls: the settings panel, then its authentication-method
            // control, then that control's options control. The method radio buttons and the
            // prompt-password box sit in that last control.
            return Ui.Get<Control>(Ui.Get<Control>(Ui.Get<Control>(form, "u_AGESettings"), "u_agAuthMethod"), "u_agAuthOptionsCtrl");
        }

        internal static TextBox Url(AGEURLForm form)
        {
            // The URL box is a composite control whose editable TextBox is its field u_Prefix.
            // Setting that Text is what typing into it would do.
            return Ui.Get<TextBox>(Ui.Get<Control>(Ui.Get<Control>(form, "u_AGESettings"), "u_URLTextbox"), "u_Prefix");
        }

        [Fact]
        public void UrlAndMethodAreSavedAndShownAgain()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            Gateway(Sites.Load(dir), form =>
            {
                Assert.Equal("https://gateway.example.com/AuthService.asmx", Url(form).Text);
                Url(form).Text = "https://gw2.example.com/AuthService.asmx";
                Ui.Check(Options(form), "u_PromptPassword");
                Ui.Ok(form);
            });
            string conf = Sites.Conf(dir);
            // The whole file is lower-cased, so neither the key's case nor the URL's case matters.
            // The trailing \r\n makes sure the value ends there and is not just the start of a
            // longer URL.
            Assert.Contains("agewebserviceurl=https://gw2.example.com/authservice.asmx\r\n", conf.ToLowerInvariant());
            Assert.Contains("AGEPromptPassword=On\r\n", conf);

            Gateway(Sites.Load(dir), form =>
            {
                Assert.True(Ui.Get<CheckBox>(Options(form), "u_PromptPassword").Checked);
                Ui.Check(Options(form), "u_smartCardRadioBtn");
                Ui.Ok(form);
            });
            // After the switch to smart card, the prompt-password line is saved Off although the
            // box was checked before this pass. That is why the two lines are checked together.
            Assert.Contains("AGAuthenticationMethod=SmartCard\r\n", Sites.Conf(dir));
            Assert.Contains("AGEPromptPassword=Off\r\n", Sites.Conf(dir));

            Gateway(Sites.Load(dir), form =>
            {
                Assert.True(Ui.Get<RadioButton>(Options(form), "u_smartCardRadioBtn").Checked);
                Ui.Check(Options(form), "u_explicitRadioBtn");
                // Explicit is chosen but the form is cancelled, so the next assertion still finds
                // SmartCard saved.
                Ui.Cancel(form);
            });
            Assert.Contains("AGAuthenticationMethod=SmartCard\r\n", Sites.Conf(dir));
        }

        [Fact]
        public void BadUrlIsRefused()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            // Queued before the form opens. Ui.Run's timer hands this handler the first message
            // box that appears, here the one raised by OK on the bad URL.
            var messages = Ui.ExpectMessage();
            Gateway(Sites.Load(dir), form =>
            {
                Url(form).Text = "ftp://gateway.example.com/AuthService.asmx";
                Ui.Ok(form);
                // The refused OK leaves the form open, so the test must cancel it itself;
                // otherwise ShowDialog would not return before Ui.Run's deadline.
                Assert.True(form.Visible);
                Ui.Cancel(form);
            });
            Assert.Contains(Ui.Str("MessageBox_ModifyAGE_InvalidServiceUrl_Message"), Assert.Single(messages));
            // Comparing the whole file with its text from before the form opened shows that
            // nothing was written.
            Assert.Equal(conf0, Sites.Conf(dir));
        }
    
        [Fact]
        public void PassThroughGoesToTheSiteManagerWhichRefusesWithoutCertificate()
        {
            string dir = Sites.Create(Definition);
            string conf0 = Sites.Conf(dir);
            System.Collections.Generic.List<string> messages = null;
            Gateway(Sites.Load(dir), form =>
            {
                Ui.Check(Options(form), "u_smartCardRadioBtn");
                // Queued before the button that opens the options dialog. The handler turns on
                // pass-through there and confirms it.
                Ui.When<AGSmartCardOptionsForm>(f =>
                {
                    Ui.Check(Ui.Get<Control>(f, "u_agSmartCardOptionsCtrl"), "u_enablePassthrough");
                    Ui.Ok(f);
                });
                // Queued after the options dialog because the queue is served in order. The
                // refusal's message box is matched only once that dialog has been handed out.
                messages = Ui.ExpectMessage();
                Ui.Click(Ui.Get<Control>(Ui.Get<Control>(form, "u_AGESettings"), "u_agAuthMethod"), "u_settingsButton");
                Ui.Cancel(form);
            });
            Assert.Contains(Ui.Str("MessageBox_ManageAuth_PTSUpdateError_Message"), Assert.Single(messages));
            // Besides the string-table text, the message carries the site manager's own reason,
            // naming the IIS site of the location.
            Assert.Contains("No server certificate is bound to IIS web site 1", messages[0]);
            Assert.Equal(conf0, Sites.Conf(dir));
        }
    
        [Fact]
        public void ExplicitAgainGoesToTheSiteManagerAndIsSaved()
        {
            string dir = Sites.Create(Definition);
            string file = System.IO.Path.Combine(Sites.Folder(dir), "conf", "WebInterface.conf");
            // The file is rewritten directly to a method that the form shows as smart card, so
            // choosing explicit is a real change.
            System.IO.File.WriteAllText(file, Sites.Conf(dir).Replace("AGAuthenticationMethod=Explicit", "AGAuthenticationMethod=SmartCardKerberos"));
            System.Collections.Generic.List<string> messages = null;
            Gateway(Sites.Load(dir), form =>
            {
                Assert.True(Ui.Get<RadioButton>(Options(form), "u_smartCardRadioBtn").Checked);
                Ui.Check(Options(form), "u_explicitRadioBtn");
                // Queued only after the assertion and the switch, so the box expected is the one
                // that OK raises.
                messages = Ui.ExpectMessage();
                Ui.Ok(form);
            });
            // The site manager (-n) answers with its warnings, or with nothing when all went well.
            string message = Assert.Single(messages);
            Assert.True(message.Contains(Ui.Str("MessageBox_ManageAuth_PTSUpdateWarning_Message")) || message.Contains(Ui.Str("MessageBox_ManageAuth_PTSUpdateSuccess_Message")), message);
            // The new method is in the file whichever message came back, so OK went through and
            // saved.
            Assert.Contains("AGAuthenticationMethod=Explicit\r\n", Sites.Conf(dir));
        }
    }
}

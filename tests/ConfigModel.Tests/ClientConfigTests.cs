/*
 * Tests how PNAgent client configurations handle errors, defaults and round trips. Client builds
 * each configuration from a fresh PNA site and an XML body. Errors reads the configuration's error
 * log, and Export turns a configuration back into XML. The round-trip tests import that XML into a
 * configuration made from an empty body, so what they check comes only from the export. The last
 * test runs the same client settings through a PNATransaction checkpoint, commit and rollback.
 */
using System.Linq;
using Obrotro.WI.ConfigModel;
using Xunit;
using ClientError = Obrotro.WI.ConfigModel.ErrorRecorder.PNAgentClientParseError;

namespace ConfigModel.Tests
{
    public class ClientConfigTests
    {
        /// <summary>
        /// Client appends this to every body, so each parsed document holds a change-password
        /// section besides the test's own elements.
        /// </summary>
        const string ChangePassword = "<ChangePassword><Allow>Never</Allow><Method>Direct-Only</Method></ChangePassword>";

        static PNAClientConfiguration Client(string body)
        {
            PNAConfiguration site = ModelTests.Make<PNAConfiguration>(SiteType.PNA, "");
            return ConfigurationFactory.CreateClientConfiguration(site,
                "<PNAgent_Configuration>" + body + ChangePassword + "</PNAgent_Configuration>");
        }

        static string Export(PNAClientConfiguration client)
        {
            string xml;
            client.ExportConfiguration(out xml);
            return xml;
        }

        static ClientError[] Errors(PNAClientConfiguration client)
        {
            // Cast throws if an entry is not a PNAgentClientParseError, so an unexpected entry
            // type fails the test instead of being skipped.
            return client.ErrorLog.Cast<ClientError>().ToArray();
        }

        [Fact]
        public void BadWordsAreRecorded()
        {
            // Each section holds one rejected value: "yes" as a boolean, an ftp URL, a resource
            // URL marked replaceServerLocation, and an unknown logon method.
            PNAClientConfiguration client = Client(
                "<FolderDisplay><DesktopDisplay><Enabled>yes</Enabled></DesktopDisplay></FolderDisplay>" +
                "<Request><Enumeration><Location>ftp://host/enum.aspx</Location></Enumeration>" +
                "<Resource><Location replaceServerLocation=\"true\">http://host/launch.aspx</Location></Resource></Request>" +
                "<Logon><LogonMethod>telepathy</LogonMethod></Logon>");

            ClientError[] errors = Errors(client);
            Assert.Contains(errors, e => e.ErrorNumber == ClientError.BAD_BOOLEAN_VALUE && e.ConfigurationValue == "yes"
                && e.ConfigurationElement == "PNAgent_Configuration/FolderDisplay/DesktopDisplay/Enabled");
            Assert.Contains(errors, e => e.ErrorNumber == ClientError.BAD_URL && e.ConfigurationValue == "ftp://host/enum.aspx");
            Assert.Contains(errors, e => e.ErrorNumber == ClientError.BAD_URL && e.ConfigurationValue == "http://host/launch.aspx");
            Assert.Contains(errors, e => e.ErrorNumber == ClientError.BAD_LOGON_METHOD && e.ConfigurationValue == "telepathy");
            // "telepathy" is the only method listed, so rejecting it leaves none and a second
            // error is expected.
            Assert.Contains(errors, e => e.ErrorNumber == ClientError.NO_LOGON_METHODS_SPECIFIED);
            // The rejected "yes" does not turn the desktop display on.
            Assert.False(client.ShortcutDisplayConfig.DesktopConfig.Enabled.Value);
        }

        [Fact]
        public void BrokenXmlIsRecordedAndDefaultsApply()
        {
            // The unclosed Logon element makes the whole document unparseable, so the first error
            // is the parse error and the enumeration file name keeps its default.
            PNAClientConfiguration client = Client("<Logon>");
            Assert.Equal(ClientError.XML_PARSING_ERROR, Errors(client)[0].ErrorNumber);
            Assert.Equal("enum.[FILE_FORMAT]", client.RequestConfig.Enumeration.Server.FileName);
        }

        [Fact]
        public void AbsoluteUrlsAndBackupPathsRoundTrip()
        {
            PNAClientConfiguration client = Client(
                "<Request><Enumeration><Location modifiable=\"false\">http://host/site/enum.aspx</Location></Enumeration></Request>" +
                "<Failover><Location>http://backup1/config.xml</Location><Location>http://backup2/config.xml</Location></Failover>");
            // An absolute URL with modifiable="false" and two backup locations parse without any
            // error.
            Assert.Empty(Errors(client));
            Assert.False(client.RequestConfig.Enumeration.Server.IsRelative);
            Assert.False(client.RequestConfig.Enumeration.Server.Modifiable);
            Assert.Equal(2, client.FailoverConfig.BackupPaths.Count);

            // Importing the export into a configuration built from an empty body shows that the
            // URL, the modifiable flag and the order of the backups survive the round trip.
            PNAClientConfiguration again = Client("");
            again.ImportConfiguration(Export(client));
            Assert.Empty(Errors(again));
            Assert.Equal("http://host/site/enum.aspx", again.RequestConfig.Enumeration.Server.FullUrl);
            Assert.False(again.RequestConfig.Enumeration.Server.Modifiable);
            Assert.Equal("http://backup2/config.xml", again.FailoverConfig.BackupPaths[1]);
        }

        [Fact]
        public void DefaultLogonMethodIsWrittenFirst()
        {
            PNAClientConfiguration client = Client("<Logon><LogonMethod>prompt</LogonMethod><LogonMethod>anonymous</LogonMethod></Logon>");
            // After parsing, prompt is the default method because it is listed first.
            Assert.True(client.LogonConfig.Prompt.DefaultMethod);
            client.LogonConfig.Anonymous.DefaultMethod = true;

            string xml = Export(client);
            // Making anonymous the default moves it ahead of prompt in the exported XML.
            Assert.True(xml.IndexOf(">anonymous<") < xml.IndexOf(">prompt<"));
            PNAClientConfiguration again = Client("");
            again.ImportConfiguration(xml);
            Assert.True(again.LogonConfig.Anonymous.DefaultMethod);
            // On re-import the reordered list makes anonymous the default, and prompt is still
            // enabled.
            Assert.True(again.LogonConfig.Prompt.Enabled);
        }
    
        [Fact]
        public void PNATransactionCommitsTheClientSettings()
        {
            PNAConfiguration site = ModelTests.Make<PNAConfiguration>(SiteType.PNA, "");
            // Passing null XML gives a client configuration with no parsed body.
            PNAClientConfiguration client = ConfigurationFactory.CreateClientConfiguration(site, null);
            IPNATransaction tx = new PNATransaction(site, client);

            // The checkpoint gives the transaction its own copy (NotSame), so edits stay off the
            // site until Commit writes them back.
            tx.CreateCheckpoint();
            Assert.NotSame(client, tx.ClientConfiguration);
            tx.ClientConfiguration.ShortcutRemovalConfig.OnLogoff = true;
            Assert.False(site.ClientConfiguration.ShortcutRemovalConfig.OnLogoff);
            Assert.True(tx.Commit());
            Assert.True(site.ClientConfiguration.ShortcutRemovalConfig.OnLogoff);

            tx.CreateCheckpoint();
            tx.ClientConfiguration.ShortcutRemovalConfig.OnExit = true;
            // A change made after the second checkpoint is discarded by Rollback and never reaches
            // the site.
            tx.Rollback();
            Assert.False(site.ClientConfiguration.ShortcutRemovalConfig.OnExit);
        }
    }
}

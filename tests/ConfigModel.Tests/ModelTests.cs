/*
 * Parses configuration text into WI configuration objects through ConfigurationFactory and checks
 * one behavior per test: how bad values are recorded, how the authentication point is chosen, how
 * farm names stay unique, how the farm list is rewritten on export, how tabs map to a layout, and
 * how changes are applied or dropped through Transaction checkpoints. The helpers Make, Export and
 * Farms are the only way into and out of the model here. Text goes in through Make and comes back
 * out through Export, and Farms reads the farm list as an array in its stored order.
 */
using System;
using System.Linq;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.UI;
using Xunit;
using WIParseError = Obrotro.WI.ConfigModel.ErrorRecorder.WIParseError;

namespace ConfigModel.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Wraps the text in a ConfigType for the given site type and casts what the factory
        /// builds, so a factory result of another Configuration type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static T Make<T>(SiteType type, string text) where T : Configuration
        {
            ConfigurationFactory.ConfigType input = new ConfigurationFactory.ConfigType(type);
            input.configData = text;
            return (T)ConfigurationFactory.FromConfigType(input);
        }

        static string Export(Configuration cfg)
        {
            string text;
            cfg.ExportConfiguration(out text);
            return text;
        }

        /// <summary>
        /// The Cast throws if the list holds anything but MPSFarmConfig; ToArray gives a new array,
        /// so renaming a farm through it changes the model's farm, but reassigning the array's
        /// slots does not change the list.
        /// </summary>
        static MPSFarmConfig[] Farms(Configuration cfg)
        {
            return cfg.MPSFarmConfigs.Cast<MPSFarmConfig>().ToArray();
        }

        [Fact]
        public void BadValuesAreRecordedInTheErrorLog()
        {
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI,
                "Farm1=alpha,XMLPort:eighty,beta\r\nWIAuthenticationMethods=Explicit,Telepathy\r\n" +
                "NDSContextLookupServers=ldap://a:389, ldaps://b\r\n");

            // Parsing goes on past each bad value, so one text yields several entries here while
            // the farm and the authentication settings checked below are still built.
            WIParseError[] errors = cfg.ErrorLog.Cast<WIParseError>().ToArray();
            Assert.Contains(errors, e => e.ErrorNumber == 33 && e.ConfigurationKey == "Farm1" && e.ConfigurationSourceLine == 1);
            Assert.Contains(errors, e => e.ErrorNumber == 32);                               // no Name
            Assert.Contains(errors, e => e.ErrorNumber == 41 && e.ConfigurationValue == "beta"); // server after an option
            Assert.Contains(errors, e => e.ErrorNumber == 14 && e.ConfigurationValue == "Telepathy" && e.ConfigurationSourceLine == 2);
            MPSFarmConfig farm = Farms(cfg).Single();
            Assert.Equal("Farm1", farm.Name);
            // "eighty" is not a number, so the test expects each connection to keep port 80
            // instead of the whole farm being dropped.
            Assert.All(farm.Connections.Cast<MPSConnectionConfig>(), c => Assert.Equal(80, c.Port));
            Assert.True(cfg.AuthenticationConfiguration.ExplicitUDP.Enabled);
            Assert.DoesNotContain(errors, e => e.ErrorNumber == 96);
            Assert.Equal(new[] { "ldap://a:389", "ldaps://b" }, cfg.AuthenticationConfiguration.ExplicitNDS.ContextServerList.Cast<string>());
        }

        [Fact]
        public void WithoutAnAuthenticationPointTheMethodListChoosesIt()
        {
            // No AuthenticationPoint line is given, so the test expects the method list, with
            // Federated in it, to make the point an AuthPoint3rdParty.
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI, "WIAuthenticationMethods=Explicit,Federated\r\n");
            Assert.IsType<AuthPoint3rdParty>(cfg.AuthenticationConfiguration.AuthPoint);
        }

        [Fact]
        public void TransactionCommitWritesThroughAndRollbackLeavesTheBase()
        {
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI, "Farm1=alpha,Name:Main\r\n");
            // tx.Configuration is a working copy: a change made to it stays off cfg until Commit,
            // which returns true when it closes the outermost checkpoint; through the plain
            // ITransaction view, Configuration is then the very cfg object.
            ITransaction<WIConfiguration> tx = new Transaction<WIConfiguration>(cfg);
            ITransaction plain = tx;

            tx.CreateCheckpoint();
            tx.Configuration.AuthenticationConfiguration.Anonymous.Enabled = true;
            Assert.False(cfg.AuthenticationConfiguration.Anonymous.Enabled);
            Assert.True(tx.Commit());
            Assert.Same(cfg, plain.Configuration);
            Assert.True(cfg.AuthenticationConfiguration.Anonymous.Enabled);

            plain.CreateCheckpoint();
            Farms(plain.Configuration)[0].Name = "Renamed";
            // Rollback throws away the rename made on the copy, leaves cfg with "Main" and brings
            // Depth back to zero.
            Assert.True(plain.Rollback());
            Assert.Equal("Main", Farms(cfg)[0].Name);
            Assert.Equal(0, plain.Depth);
        }

        [Fact]
        public void NestedCheckpointsCommitIntoTheirParent()
        {
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI, "Farm1=alpha,Name:Main\r\n");
            Transaction<WIConfiguration> tx = new Transaction<WIConfiguration>(cfg);
            tx.CreateCheckpoint();
            tx.CreateCheckpoint();
            Farms(tx.Configuration)[0].Name = "Inner";
            // Two checkpoints are open, so this Commit only folds the inner one into the outer and
            // returns false; the second Commit closes the outer one and writes through, after
            // which no checkpoint is left and Rollback throws.
            Assert.False(tx.Commit());
            Assert.Equal("Main", Farms(cfg)[0].Name);
            Assert.Equal("Inner", Farms(tx.Configuration)[0].Name);
            Assert.True(tx.Commit());
            Assert.Equal("Inner", Farms(cfg)[0].Name);
            Assert.Throws<InvalidOperationException>(() => tx.Rollback());
        }

        [Fact]
        public void FarmNamesStayUnique()
        {
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI, "Farm1=alpha,Name:A\r\nFarm2=beta,Name:B\r\n");
            MPSFarmConfig[] farms = Farms(cfg);

            // A duplicate name set on one farm is ignored without an exception, while a whole list
            // holding two farms named "A" is refused with ConfigurationException and the old list
            // of two farms stays.
            farms[1].Name = "A";
            Assert.Equal("B", farms[1].Name);
            MPSFarmConfig extra = cfg.CreateMPSFarmConfig();
            extra.Name = "A";
            Assert.Throws<ConfigurationException>(() => cfg.MPSFarmConfigs = new[] { farms[0], extra });
            Assert.Equal(2, Farms(cfg).Length);

            // Once "A" is freed by renaming the first farm, the second may take it; the trailing
            // comma in the expected export shows more options follow Name.
            farms[0].Name = "C";
            farms[1].Name = "A";
            Assert.Contains("Farm2=beta,Name:A,", Export(cfg));
        }

        [Fact]
        public void SavingRewritesTheFarmList()
        {
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI,
                "Farm1=alpha,Name:A\r\nFarm2=beta,Name:B,AuthenticationTickets:Off\r\nFarm2Groups=Sales\r\n");
            // Keeping only the second farm renumbers it on export: its line becomes Farm1 and
            // Farm2Groups becomes Farm1Groups. The leading "\n" makes the check match only a Farm2
            // key at a line start, and the reparse confirms AuthenticationTickets:Off survived.
            cfg.MPSFarmConfigs = new[] { Farms(cfg)[1] };

            string text = Export(cfg);
            Assert.Contains("Farm1=beta,Name:B,", text);
            Assert.Contains("Farm1Groups=Sales", text);
            Assert.DoesNotContain("\nFarm2=", text);
            MPSFarmConfig farm = Farms(Make<WIConfiguration>(SiteType.WI, text)).Single();
            Assert.Equal("B", farm.Name);
            Assert.False(farm.UseAuthenticationTickets);

            // Clearing the groups must also drop the Farm1Groups line, so a reparse of the export
            // finds none.
            Farms(cfg)[0].UserGroups.Clear();
            Assert.Empty(Farms(Make<WIConfiguration>(SiteType.WI, Export(cfg))).Single().UserGroups);
        }

        [Fact]
        public void SingleAllResourcesTabGivesTheSingleLayout()
        {
            // A lone AllResources tab maps to StandardSingle and is written back unchanged; three
            // named tabs map to StandardMulti, with TabOrder kept in AppTab number order.
            WIConfiguration cfg = Make<WIConfiguration>(SiteType.WI, "AppTab1=AllResources\r\n");
            Assert.Equal(TabLayout.StandardSingle, cfg.UIConfiguration.TabLayout);
            Assert.Contains("AppTab1=AllResources", Export(cfg));

            cfg = Make<WIConfiguration>(SiteType.WI, "AppTab1=Content\r\nAppTab2=Applications\r\nAppTab3=Desktops\r\n");
            Assert.Equal(TabLayout.StandardMulti, cfg.UIConfiguration.TabLayout);
            Assert.Equal(new[] { StandardTab.Content, StandardTab.Applications, StandardTab.Desktops }, cfg.UIConfiguration.TabOrder);
        }
    }
}

/*
 * Starts LocalSiteManager with no registry entry, with an unknown class name, and through a
 * listing of a missing folder, and checks that each attempt fails with the expected category or
 * yields no sites. Each test leaves the Obrotro key cleared for the next test in the registry
 * collection.
 */
using System.IO;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Xunit;

namespace ConfigModel.Tests
{
    [Collection("registry")]
    public class SiteManagerTests
    {
        /// <summary>
        /// The constructor itself throws; the category carried by its error tells which start step
        /// failed.
        /// </summary>
        static LocalSiteManagerError.Category StartFailure()
        {
            return Assert.Throws<LocalSiteManagerException>(() => new LocalSiteManager()).Error.ErrorCategory;
        }

        [Fact]
        public void NoSiteManagerRegistered()
        {
            Sites.ClearRegistry();
            Assert.Same(LocalSiteManagerError.Category.REGISTRY_ENTRY_MISSING, StartFailure());

            // Even with no manager registered, FindSites yields no sites and does not mark
            // management as inaccessible.
            WIManagement management = WIManagement.GetInstance();
            management.FindSites();
            Assert.Empty(management.Sites);
            Assert.False(management.Inaccessible);
        }

        [Fact]
        public void UnknownSiteManagerClassFailsToStart()
        {
            Sites.ClearRegistry();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(Sites.SiteMgrKey);
            key.SetValue("Site Tool Path", typeof(MockSiteMgr).Assembly.Location);
            // The path names a real assembly but a class it lacks, so the start fails with
            // FAILED_TO_START rather than REGISTRY_ENTRY_MISSING.
            key.SetValue("Site Tool Class", "NoSuchSiteMgr");
            key.Close();
            try
            {
                Assert.Same(LocalSiteManagerError.Category.FAILED_TO_START, StartFailure());
            }
            finally
            {
                Sites.ClearRegistry();
            }
        }

        [Fact]
        public void SitesWhoseFolderIsGoneAreSkipped()
        {
            string gone = Path.Combine(Path.GetTempPath(), "configmodel-no-such-site");
            Assert.Empty(Sites.List(gone, "WI"));
        }
    }
}

/*
 * Builds the property pages for the client connection editor, all sharing one configuration
 * transaction. The three general pages are always created, and the four remote connection pages
 * are added only when remote deployment is enabled. Pages are keyed by PageBuilderHelper.PageKey
 * in a sorted list, so their returned order follows the enum rather than the order in which they
 * are created.
 */
using System.Collections.Generic;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.ClientConnection;

namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{   
    class WIClientConnectionPageBuilder
    {
        #region Members/Intializers
        private ITransaction<WIConfiguration> m_ConfigTransaction;

        public WIClientConnectionPageBuilder(ITransaction<WIConfiguration> configTransaction)
        {
            m_ConfigTransaction = configTransaction;
        }
        #endregion

        public IList<BasicPropertyPage> BuildPages()
        {
            // Sorted by enum value. With remote enabled the result runs UserCustomizations,
            // WebSessions, PersistentUrls, ConnectionPerformance, DisplayPage, LocalResourcesPage,
            // ClientName, even though LocalResourcesPage is added first of the remote pages.
            SortedList<PageBuilderHelper.PageKey, BasicPropertyPage> pages = new SortedList<PageBuilderHelper.PageKey, BasicPropertyPage>();
            CategoryPage generalPage = new CategoryPage(Strings.CategoryPages_General);
            CategoryPage clientPage = new CategoryPage(Strings.CategoryPages_RemoteConnection);

            BasicPropertyPage newPage;

            newPage = new UserCustomizations(generalPage, m_ConfigTransaction);
            pages.Add(PageBuilderHelper.PageKey.UserCustomizations, newPage);

            newPage = new WebSessions(generalPage, m_ConfigTransaction);
            pages.Add(PageBuilderHelper.PageKey.WebSessions, newPage);

            newPage = new PersistentUrls(generalPage, m_ConfigTransaction);
            pages.Add(PageBuilderHelper.PageKey.PersistentUrls, newPage);

            if (m_ConfigTransaction.Configuration.ApplicationDeployment.RemoteEnabled)
            {
                newPage = new LocalResourcesPage(clientPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.LocalResourcesPage, newPage);

                newPage = new ClientName(clientPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.ClientName, newPage);

                newPage = new ConnectionPerformance(clientPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.ConnectionPerformance, newPage);

                newPage = new DisplayPage(clientPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.DisplayPage, newPage);
            }

            // Each key is added once, so no Add throws for a duplicate; the sorted values are
            // returned as the page list.
            return pages.Values;
        }
    }
}

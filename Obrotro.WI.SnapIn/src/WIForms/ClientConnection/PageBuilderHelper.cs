/*
 * Supplies the keys whose declaration order decides the order in which client connection pages are
 * returned.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    class PageBuilderHelper
    {
        #region PageKey Enumeration
        internal enum PageKey
        {
            UserCustomizations,
            WebSessions,
            PersistentUrls,
            ConnectionPerformance,
            DisplayPage,
            LocalResourcesPage,
            ClientName
        }
        #endregion
    }
}

using System;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Public interface to a Windows MMC Property Dialog. It consists of built in methods for creating and accessing
    /// a tree of IPropertyPage elements.
    /// </summary>
    public interface IPropertyDialog
    {
        /// <summary>
        /// The event fires when the tree dialog closes.
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        /// Adds a category page to the tree.
        /// </summary>
        /// <param name="parentPageID">
        /// The category page which lists this page.
        /// </param>
        /// <param name="pageID">
        /// This pages identifier.
        /// </param>
        /// <param name="categoryName">
        /// The title of the chapter in the tree.
        /// </param>
        /// <returns>
        /// IPropertyPage2 instance, the category page.
        /// </returns>
        IPropertyPage2 AddCategoryPage(string parentPageID, string pageID, string categoryName);

        /// <summary>
        /// Adds a category page to the tree.
        /// </summary>
        /// <param name="parentPageID">
        /// The category page which lists this page.
        /// </param>
        /// <param name="pageID">
        /// This pages identifier.
        /// </param>
        /// <param name="categoryName">
        /// The title of the chapter in the tree.
        /// </param>
        /// <param name="description">
        /// The description area of a page.
        /// </param>
        /// <returns>
        /// IPropertyPage2 instance, the category page.
        /// </returns>
        IPropertyPage2 AddCategoryPage(string parentPageID, string pageID, string categoryName, string description);

        /// <summary>
        /// Adds a page to the root page category.
        /// </summary>
        /// <param name="page">
        /// The page to add to the root page category.
        /// </param>
        /// <returns>
        /// Self, a reference back to this object.
        /// </returns>
        IPropertyPage2 AddPage(IPropertyPage2 page);

        /// <summary>
        /// Adds a page to the specified page cateory.
        /// </summary>
        /// <param name="parentPageID">
        /// The page that parents this page. This page is the root page when null.
        /// </param>
        /// <param name="page">
        /// The page to add to the parent page category.
        /// </param>
        /// <returns>
        /// Self, a reference back to this object.
        /// </returns>
        IPropertyPage2 AddPage(string parentPageID, IPropertyPage2 page);

        /// <summary>
        /// Returns a page given it's identifier string.
        /// </summary>
        /// <param name="pageID">
        /// Identification of the page.
        /// </param>
        /// <returns>
        /// IPropertyPage2.
        /// </returns>
        IPropertyPage2 FindPageByID(string pageID);

        /// <summary>
        /// Checks to see if a page is already in the tree.
        /// </summary>
        /// <param name="pageID">
        /// Identification of the page to check for.
        /// </param>
        /// <returns>
        /// True if page is found.
        /// </returns>
        bool ContainsPage(string pageID);
    }
}

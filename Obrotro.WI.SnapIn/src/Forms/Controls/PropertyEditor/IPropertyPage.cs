namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
	/// Property page interface, implemented by PropertyTabPage.
	/// </summary>
    public interface IPropertyPage : IEditorPage
    {
        /// <summary>
        /// Gets or sets the priority of this page. 
        /// This is used by the property dialog to sort the pages into a 
        /// given order, which is a UI consistency requirement.
        /// </summary>
        int PagePriority { get; set; }

        /// <summary>
        /// Gets and sets the title of a property page.
        /// The title does not need to match the Text property of a tab.
        /// </summary>
        string PropertyPageTitle { get; set; }

        /// <summary>
        /// Gets and sets the description of a property page.
        /// The dialog uses this to show context specific help.
        /// </summary>
        string PropertyPageDescription { get; set; }

        /// <summary>
        /// Gets the parent page. The dialog sets this when the page is added to the tree.
        /// </summary>
        IPropertyPage ParentPage { get; }
    }
}

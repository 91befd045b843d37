namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    using System;

    /// <summary>
    /// Property page interface, this is the visible page on a tab. If the super tab is the
    /// root then this page can be shared.
    /// </summary>
    public interface IPropertyPage2 : IPropertyPage
    {
        /// <summary>
        /// Source of messages. A page modified its self.
        /// </summary>
        event EventHandler Dirty;

        /// <summary>
        /// Gets the identification string of this page.
        /// </summary>
        string PageID { get; }

        /// <summary>
        /// Gets the identification string of this pages parent page.
        /// </summary>
        string ParentPageID { get; }
    }
}

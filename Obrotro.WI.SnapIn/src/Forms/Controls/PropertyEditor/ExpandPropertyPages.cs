namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Summary for ExpandPropertyPages
    /// </summary>
    public enum ExpandPropertyPages
    {
        /// <summary>
        /// All Pages
        /// </summary>
        AllPages,

        /// <summary>
        /// Only root pages
        /// </summary>
        OnlyRootPages,

        /// <summary>
        /// Start page is root.
        /// </summary>
        StartPageRoot,                     

        /// <summary>
        /// Start page only
        /// </summary>
        StartPageOnly,            

        /// <summary>
        /// Start page and children
        /// </summary>
        StartPageAndChildren,              
        
        /// <summary>
        /// Start page and below
        /// </summary>
        StartPageAndBelow
    }
}

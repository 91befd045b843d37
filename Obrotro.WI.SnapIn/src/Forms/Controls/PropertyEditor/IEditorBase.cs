namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Provides a common interface to children parents so they can talk to each other.
    /// </summary>
    public interface IEditorBase
    {
        /// <summary>
        /// Gets the current page of a wizard, this page talks to the wizard via this interface, a one way relationship.
        /// </summary>
        IEditorPage CurrentPage { get; }

        /// <summary>
        /// Sets and gets the title of the wizard. Behaviour is common.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// This interface is implemented by both the wizard and the button bar.
        /// </summary>
        /// <param name="button">
        /// The button that is to be enabled or disabled.
        /// </param>
        /// <param name="enable">
        /// To enable or disable the button.
        /// </param>
        void EnableButton(EditorButton button, bool enable);

        /// <summary>
        /// Gets or sets the size of this wizard.
        /// </summary>
        EditorSize EditorSize { get; set; }
    }
}

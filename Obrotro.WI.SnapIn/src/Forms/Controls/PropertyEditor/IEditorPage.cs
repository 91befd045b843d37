using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Basic behaviours of an editor page.
    /// </summary>
    public interface IEditorPage
    {
        /// <summary>
        /// Controls the pages behaviour when activated.
        /// </summary>
        /// <param name="navigation">
        /// Iindicates the editor is undefined, forward or backward, owner is the other.
        /// </param>
        void PageActivate(EditorNavigation navigation);

        /// <summary>
        /// Page validates itself, an owner adds an informative dialog when not valid.
        /// </summary>
        /// <param name="navigation">
        /// Indicates the editor is undefined, forward or backward, owner is the other.
        /// </param>
        /// <returns>
        /// True when page is validated.
        /// </returns>
        bool PageValidate(EditorNavigation navigation);

        /// <summary>
        /// Because inheritance is not allowed, this is a reference to the control that makes up the page.
        /// A common behaviour among all pages.
        /// </summary>
        UserControl PageControl { get; }

        /// <summary>
        /// Called when user clicks help while on the wizard page. Will open help.
        /// </summary>
        /// <param name="helpEvent">
        /// Context sensitive help.
        /// </param>
        void OnHelp(HelpEventArgs helpEvent);

        /// <summary>
        /// Sets the new editor wizard.
        /// </summary>
        /// <param name="editor">
        /// The new editor.
        /// </param>
        void SetParent(IEditorBase editor);
    }
}

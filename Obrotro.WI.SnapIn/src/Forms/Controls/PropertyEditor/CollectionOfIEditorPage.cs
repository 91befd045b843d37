using System.Collections.ObjectModel;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// The pages of a wizard, in their order.
    /// </summary>
    public class CollectionOfIEditorPage : Collection<IEditorPage>
    {
    }
}

using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Util
{
    /// <summary>
    /// Provider of method signature.
    /// </summary>
    /// <param name="parent">
    /// Type is derived from IWin32Window.
    /// </param>
    /// <param name="invoker">
    /// Synchronized entity to facilitate thread synchronization. Cross thread method calls are defensed against.
    /// </param>
    /// <returns>
    /// Message Box.
    /// </returns>
    public delegate IShowDialogHost ConstructObject(IWin32Window parent, ISynchronizeInvoke invoker);

    /// <summary>
    /// Provider of simple dialogs.
    /// </summary>
    public interface IShowDialogHost
    {
        /// <summary>
        /// Acts in place of the standard form show - No threading concerns.
        /// </summary>
        /// <param name="form">
        /// Form to show.
        /// </param>
        void Show(Form form);
        
        /// <summary>
        /// Acts in place of the standard common dialog show - No threading concerns.
        /// </summary>
        /// <param name="commonDialog">
        /// Bare bones dialog to show.
        /// </param>
        /// <returns>
        /// DialogResult.
        /// </returns>
        DialogResult ShowDialog(CommonDialog commonDialog);

        /// <summary>
        /// Acts in place of the standard form show dialog - No threading concerns.
        /// </summary>
        /// <param name="form">
        /// Form to show.
        /// </param>
        /// <param name="defaultResult">
        /// Default Result.
        /// </param>
        /// <returns>
        /// DialogResult.
        /// </returns>
        DialogResult ShowDialog(Form form, DialogResult defaultResult);
    }
}

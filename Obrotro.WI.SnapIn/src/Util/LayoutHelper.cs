using Obrotro.WI.SnapIn.Forms.Controls;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;

namespace Obrotro.WI.SnapIn.Util
{
    /// <summary>
    /// Provides functionality for constructing a user interface from code.
    /// </summary>
    internal static class LayoutHelper
    {
        /// <summary>
        /// Make common settings to a header control that appears in the result pane
        /// </summary>
        public static void InitializeResultPaneHeader(HeaderControl headerControl)
        {
            // The result pane header gets a 3-pixel margin on every side.
            headerControl.BackColor = Color.Transparent;
            headerControl.Margin = new Padding(3, 3, 3, 3);
            headerControl.Padding = Padding.Empty;
        }

        /// <summary>
        /// Make common settings to a header control that appears in the work pane
        /// </summary>
        public static void InitializeWorkPaneHeader(HeaderControl headerControl)
        {
            headerControl.BackColor = Color.Transparent;
            // Differs from the result pane header by having no top margin and a hidden search box.
            headerControl.Margin = new Padding(3, 0, 3, 3);
            headerControl.Padding = Padding.Empty;
            headerControl.IsHeaderSearchVisible = false;
        }
    }
}

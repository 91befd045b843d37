using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Obrotro.WI.SnapIn.Util
{
    public class UIControlsHelper
    {
        #region Constructors

        private UIControlsHelper()
        {
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Sets the display of the checkbox, depending on whether
        /// the IsDefault property of the enclosing element is true.
        /// Checkbox is displayed with a ticked, greyed box if the element has defaulted,
        /// otherwise it's displayed normally.
        /// </summary>
        /// <param name="checkbox">the checkbox to set the display for</param>
        public static void UpdateCheckboxState(CheckBox checkbox, bool isDefault)
        {
            // Get the checked state of the checkbox.
            bool ischecked = checkbox.Checked;

            // UpdateEnabled based on whether the item is Default
            if (isDefault)
            {
                // Make the checkbox tristate
                checkbox.ThreeState = true;
                // Indeterminate shows the default state as a greyed, ticked box.
                checkbox.CheckState = CheckState.Indeterminate;
                checkbox.Checked = true;
            }
            else
            {
                checkbox.ThreeState = false;
                // ischecked was read before ThreeState changed. Indeterminate counts as Checked,
                // so leaving the default state keeps the box ticked.
                checkbox.CheckState = ischecked? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// A list view group read from resources. Mono leaves the item list of a deserialized empty
        /// group null, which makes ListView.Groups throw; such a group is copied into a new one.
        /// </summary>
        public static ListViewGroup ListViewGroup(object resource)
        {
            ListViewGroup group = (ListViewGroup)resource;
            if (group.Items != null)
            {
                return group;
            }
            ListViewGroup copy = new ListViewGroup(group.Name, group.Header);
            copy.HeaderAlignment = group.HeaderAlignment;
            copy.Tag = group.Tag;
            return copy;
        }

        public static void UpdateEnabledState(Control control, bool enabled)
        {
            // Only the text color changes. The control's Enabled property is not touched.
            Color fColor = enabled ? ENABLED_TEXT : DISABLED_TEXT;
            control.ForeColor = fColor;
        }

        #endregion

        #region Private Members

        static readonly Color ENABLED_TEXT = SystemColors.ControlText;

        static readonly Color DISABLED_TEXT = SystemColors.GrayText;
        
        #endregion
    }
}

/*
 * Shows one AuthenticationMethod as a list view row. The method is kept in Tag, the check box
 * copies its Enabled flag once at construction, and UpdateText rebuilds the label from the
 * method's task string.
 */
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;


namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    public class AuthMethodListViewItem : ListViewItem
    {
        public AuthMethodListViewItem(AuthenticationMethod  method)
            : base()
        {
            this.Tag = method;
            Checked = ((AuthenticationMethod)Tag).Enabled;
            UpdateText();
        }

        /// <summary>
        /// Call this after PNAIsDefault changes so the default tag is added or removed. The checked
        /// state is not refreshed here.
        /// </summary>
        internal void UpdateText() {
            AuthenticationMethod method = (AuthenticationMethod)Tag;
            Text = method.ToStringForAuthMethodTask();
         }
    } // class AuthMethodListViewItem
} // namespace Obrotro.WI.SnapIn.WIForms.ManageAuth

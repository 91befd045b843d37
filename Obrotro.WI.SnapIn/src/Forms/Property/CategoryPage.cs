/*
 * Names a category page: its ID is the name with the "CATEGORYPAGE_" prefix, so "General" gives
 * "CATEGORYPAGE_General", and its title is the bare name.
 */
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.WIForms;

namespace Obrotro.WI.SnapIn.Forms.Property
{
    public class CategoryPage
    {
        private string m_PageName;
        private const string c_Prefix = "CATEGORYPAGE_";

        public CategoryPage(string pageName)
        {
            m_PageName = pageName;
        }

        public string PageID
        {
            get { return c_Prefix + m_PageName; }
        }

        public string PageTitle
        {
            get { return m_PageName; }
        }
    }
}

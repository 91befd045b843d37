/*
 * Wraps each LayoutType in one of three shared instances for the layout combo box. ToString
 * supplies the localized name shown in the list, and getDescription supplies the longer text shown
 * beneath it. The constructor is private, so Normal, Compact and Auto are the only instances, and
 * FromLayoutType returns one of them. Because Equals is not overridden, matching a combo selection
 * relies on these being the same objects.
 */
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    public class UILayout
	{
        private LayoutType m_layout;

        private UILayout( LayoutType layout)
		{
            m_layout = layout;
		}

        public static UILayout FromLayoutType(LayoutType layout)
        {
            UILayout res;
            switch (layout)
            {
                case LayoutType.COMPACT:
                    res = UILayout.Compact;
                    break;
                case LayoutType.NORMAL:
                    res = UILayout.Normal;
                    break;
                // Any value other than COMPACT or NORMAL, including AUTO, maps to Auto.
                default:
                    res = UILayout.Auto;
                    break;
            }
            return res;
        }

		public override string ToString()
		{
            // The empty-string fallback is never returned, because the only instances hold NORMAL,
            // COMPACT or AUTO.
            string name = "";
            switch (m_layout)
            {
                case LayoutType.NORMAL:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Normal;
                    break;
                case LayoutType.COMPACT:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Compact;
                    break;
                case LayoutType.AUTO:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Auto;
                    break;
            }
			return name;
		}

        internal string getDescription()
        {
            string name = "";
            switch (m_layout)
            {
                case LayoutType.NORMAL:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Normal_Desc;
                    break;
                case LayoutType.COMPACT:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Compact_Desc;
                    break;
                case LayoutType.AUTO:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Auto_Desc;
                    break;
            }
            return name;
        }

        public LayoutType Layout
		{
			get { return m_layout; }
        }

        public static readonly UILayout Normal = new UILayout(LayoutType.NORMAL);
        public static readonly UILayout Compact = new UILayout(LayoutType.COMPACT);
        public static readonly UILayout Auto = new UILayout(LayoutType.AUTO);
	}
}

/*
 * Pairs each ViewStyleType with one of five shared instances whose ToString gives the localized
 * name, so they can be listed directly in a selection control and mapped back through ViewStyle.
 * The constructor is private, so Icons, Details, List, Tree and Groups are the only instances, and
 * FromViewStyleType returns one of them for any input. Equality is by reference, so an instance
 * returned by the lookup matches the one already listed.
 */
using System.Resources;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
	public class ViewStyles
	{
		private ViewStyleType m_viewStyle;

		private ViewStyles( Obrotro.WI.ConfigModel.UI.ViewStyleType viewStyle )
		{
			m_viewStyle = viewStyle;
		}

		public static ViewStyles FromViewStyleType( Obrotro.WI.ConfigModel.UI.ViewStyleType viewStyle )
		{
			ViewStyles result;
			switch (viewStyle)
			{
				case Obrotro.WI.ConfigModel.UI.ViewStyleType.ICONS:
					result = Icons;
					break;
				case Obrotro.WI.ConfigModel.UI.ViewStyleType.DETAILS:
					result = Details;
					break;
				case Obrotro.WI.ConfigModel.UI.ViewStyleType.LIST:
					result = List;
					break;
				case Obrotro.WI.ConfigModel.UI.ViewStyleType.TREE:
				result = Tree;
                    break;
                case Obrotro.WI.ConfigModel.UI.ViewStyleType.GROUPS:
                    result = Groups;
                    break;
				// Any value without its own case falls back to Icons, so the result is never null.
				default:
					result = Icons;
					break;
			}

			return result;
		}

        public override string ToString()
        {
            // Left empty only for a value with no case below; each of the five shared instances
            // has one.
            string name = "";
            switch (m_viewStyle)
            {
                case ViewStyleType.ICONS:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Icons;
                    break;
                case ViewStyleType.DETAILS:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Details;
                    break;
                case ViewStyleType.LIST:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_List;
                    break;
                case ViewStyleType.TREE:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Tree;
                    break;
                case ViewStyleType.GROUPS:
                    name = Obrotro.WI.SnapIn.Resources.Strings.CustomiseAppearance_Groups;
                    break;
            }
            return name;
        }

        public Obrotro.WI.ConfigModel.UI.ViewStyleType ViewStyle
		{
			get { return m_viewStyle; }
        }

        /// <summary>
        /// These fields are declared after the methods but are initialized before any static member
        /// reads them, so FromViewStyleType sees them set.
        /// </summary>
        public static readonly ViewStyles Icons = new ViewStyles(Obrotro.WI.ConfigModel.UI.ViewStyleType.ICONS);
        public static readonly ViewStyles Details = new ViewStyles(Obrotro.WI.ConfigModel.UI.ViewStyleType.DETAILS);
        public static readonly ViewStyles List = new ViewStyles(Obrotro.WI.ConfigModel.UI.ViewStyleType.LIST);
        public static readonly ViewStyles Tree = new ViewStyles(Obrotro.WI.ConfigModel.UI.ViewStyleType.TREE);
        public static readonly ViewStyles Groups = new ViewStyles(Obrotro.WI.ConfigModel.UI.ViewStyleType.GROUPS);
	}
}

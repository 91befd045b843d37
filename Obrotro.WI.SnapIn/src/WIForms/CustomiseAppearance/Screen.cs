/*
 * A closed set of five screen values whose ToString gives localized display text, so instances can
 * be listed directly in controls; the private constructor allows no others.
 */
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
	internal class Screen
	{
		private string m_name;

		private Screen( string name )
		{
			m_name = name;
		}

		public override string ToString()
		{
			return m_name;
		}

		public static readonly Screen PreLogin = new Screen(Resources.Strings.CustomiseAppearance_PreLogin);
		public static readonly Screen Login = new Screen(Resources.Strings.CustomiseAppearance_Login);
		/// <summary>
		/// Shares Login's display text but is a separate instance.
		/// </summary>
		public static readonly Screen SimpleLogin = new Screen(Resources.Strings.CustomiseAppearance_Login);
		public static readonly Screen App = new Screen(Resources.Strings.CustomiseAppearance_App);
		public static readonly Screen Messages = new Screen(Resources.Strings.CustomiseAppearance_Messages);
	}
}

using System.Drawing;

namespace Obrotro.WI.SnapIn.Util
{
    /// <summary>
    /// Variants of the system's icon font, for labels that stand beside icons.
    /// </summary>
    internal static class SystemFonts
    {
        public static readonly Font BoldIconFont = new Font(System.Drawing.SystemFonts.IconTitleFont, FontStyle.Bold);

        public static readonly Font UnderlinedIconFont = new Font(System.Drawing.SystemFonts.IconTitleFont, FontStyle.Underline);
    }
}

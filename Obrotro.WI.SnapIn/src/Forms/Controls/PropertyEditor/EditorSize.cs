namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Size of an editor.
    /// </summary>
    public enum EditorSize
    {
        /// <summary>
        /// Small
        /// </summary>
        Small,

        /// <summary>
        /// Normal
        /// </summary>
        Normal,

        /// <summary>
        /// Large
        /// </summary>
        Large
    }
}

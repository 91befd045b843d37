namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Buttons of an editor.
    /// </summary>
    public enum EditorButton
    {
        /// <summary>
        /// Cancel
        /// </summary>
        Cancel,

        /// <summary>
        /// Next
        /// </summary>
        Next,

        /// <summary>
        /// Finish
        /// </summary>
        Finish,

        /// <summary>
        /// Back
        /// </summary>
        Back,

        /// <summary>
        /// Apply
        /// </summary>
        Apply
    }
}

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Navigation of an editor.
    /// </summary>
    public enum EditorNavigation
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Forward
        /// </summary>
        Forward,

        /// <summary>
        /// Backward
        /// </summary>
        Backward,

        /// <summary>
        /// Finish
        /// </summary>
        Finish,

        /// <summary>
        /// Undefined
        /// </summary>
        Undefined,

        /// <summary>
        /// Cancel
        /// </summary>
        Cancel,

        /// <summary>
        /// Ok
        /// </summary>
        Ok,

        /// <summary>
        /// Apply
        /// </summary>
        Apply
    }
}

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Graphic shown by a wizard.
    /// </summary>
    public enum WizardGraphic
    {
        /// <summary>
        /// Default
        /// </summary>
        Default,

        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Custom
        /// </summary>
        Custom
    }
}

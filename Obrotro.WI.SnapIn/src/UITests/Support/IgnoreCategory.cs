namespace UITests.Support
{
    /// <summary>
    /// Summary for IgnoreCategory
    /// </summary>
    public enum IgnoreCategory
    {
        /// <summary>
        /// IgnoreCompletely
        /// </summary>
        IgnoreCompletely,
        /// <summary>
        /// ResizableDialog
        /// </summary>
        ResizableDialog,
        /// <summary>
        /// AcceptButton
        /// </summary>
        AcceptButton,
        /// <summary>
        /// TabOrder
        /// </summary>
        TabOrder,
        /// <summary>
        /// AccessibleName
        /// </summary>
        AccessibleName,
        /// <summary>
        /// CloseButton
        /// </summary>
        CloseButton,
        /// <summary>
        /// HotKey
        /// </summary>
        HotKey,
        /// <summary>
        /// ButtonHotKey
        /// </summary>
        ButtonHotKey,
    }
}

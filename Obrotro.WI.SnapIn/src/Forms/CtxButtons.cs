using System;

namespace Obrotro.WI.SnapIn.Forms
{
    /// <summary>
    /// Summary for CtxButtons
    /// </summary>
    [Flags]
    public enum CtxButtons
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Continue
        /// </summary>
        Continue = 0x1,
        /// <summary>
        /// Retry
        /// </summary>
        Retry = 0x2,
        /// <summary>
        /// OK
        /// </summary>
        OK = 0x4,
        /// <summary>
        /// Yes
        /// </summary>
        Yes = 0x8,
        /// <summary>
        /// No
        /// </summary>
        No = 0x10,
        /// <summary>
        /// Ignore
        /// </summary>
        Ignore = 0x20,
        /// <summary>
        /// Quit
        /// </summary>
        Quit = 0x40,
        /// <summary>
        /// Abort
        /// </summary>
        Abort = 0x0080,
        /// <summary>
        ///Cancel
        /// </summary>
        Cancel = 0x0100,
        /// <summary>
        /// RetryAbortCancel
        /// </summary>
        RetryAbortCancel = Retry | Abort | Cancel,
        /// <summary>
        /// RetryAbortIgnore
        /// </summary>
        RetryAbortIgnore = Retry | Abort | Ignore,
        /// <summary>
        /// OKCancel
        /// </summary>
        OKCancel = OK | Cancel,
        /// <summary>
        /// RetryCancel
        /// </summary>
        RetryCancel = Retry | Cancel,
        /// <summary>
        /// YesNo 
        /// </summary>
        YesNo = Yes | No,
        /// <summary>
        /// YesNoCancel
        /// </summary>
        YesNoCancel = Yes | No | Cancel,
        /// <summary>
        /// All
        /// </summary>
        All = Continue | Retry | OK | Yes | No | Ignore | Quit | Abort | Cancel
    }
}

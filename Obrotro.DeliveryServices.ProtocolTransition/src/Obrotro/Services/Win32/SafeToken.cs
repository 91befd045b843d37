namespace Obrotro.Services.Win32
{
    using System;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// Access token handle; closed with CloseHandle when it owns the handle.
    /// </summary>
    public class SafeToken : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeToken(IntPtr handle, bool ownsHandle)
            : base(ownsHandle)
        {
            SetHandle(handle);
        }

        protected override bool ReleaseHandle()
        {
            return NativeMethods.CloseHandle(handle);
        }
    }
}

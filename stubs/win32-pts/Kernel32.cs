// Stand-in for the kernel32 handle calls of the protocol transition service (OpenProcess,
// DuplicateHandle, CloseHandle), which Mono does not have. Handles are entries in a table of this
// process: OpenProcess gives one for a process that is running, DuplicateHandle gives a new one
// for the source handle's value when the target is an opened process, CloseHandle removes one. A
// logon token's value is what Mono's WindowsIdentity.Token holds, the user id.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Win32StandIn
{
    public static class Kernel32
    {
        private static readonly Dictionary<long, object> handles = new Dictionary<long, object>();
        private static long next = 0x100;

        public static IntPtr OpenProcess(uint desiredAccess, bool inheritHandle, uint processId)
        {
            Process process;
            try
            {
                process = Process.GetProcessById((int)processId);
            }
            catch (ArgumentException)
            {
                return IntPtr.Zero;
            }
            return Add(process);
        }

        public static bool DuplicateHandle(SafeHandle sourceProcess, SafeHandle source, SafeHandle targetProcess, out IntPtr target, uint desiredAccess, bool inheritHandle, uint options)
        {
            target = IntPtr.Zero;
            object process;
            lock (handles)
            {
                if (!handles.TryGetValue(targetProcess.DangerousGetHandle().ToInt64(), out process) || !(process is Process))
                {
                    return false;
                }
            }
            target = Add(source.DangerousGetHandle());
            return true;
        }

        public static bool CloseHandle(IntPtr handle)
        {
            lock (handles)
            {
                object value;
                if (handles.TryGetValue(handle.ToInt64(), out value))
                {
                    handles.Remove(handle.ToInt64());
                    if (value is Process)
                    {
                        ((Process)value).Dispose();
                    }
                    return true;
                }
                return false;
            }
        }

        private static IntPtr Add(object value)
        {
            lock (handles)
            {
                next += 4;
                handles.Add(next, value);
                return new IntPtr(next);
            }
        }
    }
}

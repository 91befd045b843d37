/*
 * Declares Win32 interop used on list views: SendMessage can send the extended-style messages
 * below, and SetWindowTheme applies a visual theme to a window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.WI.SnapIn.Util
{
    internal static class NativeMethods
    {
         [DllImport("user32.dll", CharSet=CharSet.Unicode)]
         public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
 
         [DllImport("uxtheme.dll", CharSet=CharSet.Unicode)]
         public static extern IntPtr SetWindowTheme(IntPtr hwnd, string pszSubAppName, string pszSubIdList);
 
         public const int LVM_FIRST = 0x1000;
         /// <summary>
         /// Offsets from LVM_FIRST: get is 0x1000 + 55 = 0x1037 and set is 0x1000 + 54 = 0x1036.
         /// </summary>
         public const int LVM_GETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 55);
         public const int LVM_SETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 54);
 
         public const int LVS_EX_DOUBLEBUFFER = 0x00010000;
    }
}

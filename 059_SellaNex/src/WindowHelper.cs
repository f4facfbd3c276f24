/*
 * Declares user32 window functions and wraps GetWindowText so callers get a window title as a
 * string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SellaNex
{
    internal static class WindowHelper
    {
        [DllImport("user32.dll")]
        internal static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetWindowText(IntPtr hWnd, StringBuilder strText, int maxCount);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool EnumWindows(EnumWindowsProc enumProc, IntPtr lParam);

        internal delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Returns null when the reported title length is zero, which covers windows without a
        /// title.
        /// </summary>
        internal static string GetWindowText(IntPtr hWnd)
        {
            string sResult = null;
            int size = GetWindowTextLength(hWnd);
            if (size > 0)
            {
                // One extra slot holds the terminating null, which maxCount must include or the
                // last char is cut off.
                StringBuilder builder = new StringBuilder(size + 1);
                GetWindowText(hWnd, builder, size + 1);
                sResult = builder.ToString();
            }
            return sResult;
        }

    }
}

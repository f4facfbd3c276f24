/*
 * Converts a SecureString into an ordinary managed string by copying it through an unmanaged
 * Unicode buffer, which is zeroed and freed in the finally block.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace ScratchPadWeb
{
    internal static class SecureStringExtensions
    {
        internal static string ToClearString(this SecureString self)
        {
            IntPtr pString = IntPtr.Zero;
            try
            {
                pString = Marshal.SecureStringToGlobalAllocUnicode(self);
                return Marshal.PtrToStringUni(pString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pString);
            }
        }
    }
}

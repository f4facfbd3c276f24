// Stand-in for the Windows GUID structure (guiddef.h): its 16 bytes, compared byte by byte by the callers.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _GUID
{
}

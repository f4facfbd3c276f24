using System;
using System.Runtime.InteropServices;

namespace MibeNo
{
	/// <summary>
	/// Tells a workstation edition of Windows from a server edition.
	/// </summary>
	public class OSHelper
	{
		private const byte VER_NT_WORKSTATION = 1;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct OSVERSIONINFOEX
		{
			public int dwOSVersionInfoSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
			public ushort wServicePackMajor;
			public ushort wServicePackMinor;
			public ushort wSuiteMask;
			public byte wProductType;
			public byte wReserved;
		}

		[DllImport("kernel32", CharSet = CharSet.Auto)]
		private static extern bool GetVersionEx(ref OSVERSIONINFOEX osvi);

		/// <summary>
		/// True on a workstation edition (product type 1); domain controllers and servers give false.
		/// </summary>
		public static bool IsOSWorkstation()
		{
			OSVERSIONINFOEX info = new OSVERSIONINFOEX();
			info.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
			GetVersionEx(ref info);
			return info.wProductType == VER_NT_WORKSTATION;
		}
	}
}

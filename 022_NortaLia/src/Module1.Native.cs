using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

/// <summary>
/// The native slot that keeps the framework alive for the native caller: a 32-bit GCHandle value.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct d
{
	internal int m_hFramework;
}

internal partial class Module1
{
	/// <summary>
	/// The bridge's native object, 8 bytes: the slot d at offset 4 holds the framework's handle. Null until
	/// Connect, and again after Disconnect.
	/// </summary>
	internal static unsafe void* ac;

	// The last error text and its exception code (see SellazaErrorLogWrite), for GetLastACTError.
	internal static unsafe char* g_tcLastError;
	internal static int g_iExceptionType;

	// The trace log (SetLogPath) and the error log (SetErrorLogPath), as native copies of the paths.
	internal static unsafe char* g_tcLogPath;
	internal static unsafe char* g_tcErrorLogPath;

	internal static bool g_bInitializedAssemblyResolver;
	internal static bool g_bUseUTF8;

	/// <summary>
	/// Creates the framework on first use, keeps it in the native object and logs on to the database the
	/// .pad file names. The other entry points work on this framework until Disconnect.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Connect(char* szDatabase, char* szUserName, char* szPassword)
	{
		InitializeAssemblyResolver();
		if (ac == null)
		{
			ac = NativeAlloc(8);
			*(int*)ac = 0;
			((d*)((nint)ac + 4))->m_hFramework = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new SellazaAct7FW()));
		}
		return GetFramework((d*)((nint)ac + 4)).Connect(new string(szDatabase), new string(szUserName), new string(szPassword));
	}

	/// <summary>
	/// Releases the framework and the native object; the entry points then return false until Connect.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Disconnect()
	{
		if (ac == null)
		{
			return false;
		}
		FreeFramework((d*)((nint)ac + 4));
		NativeFree(ac);
		ac = null;
		return true;
	}

	/// <summary>
	/// Appends a time-stamped line to the trace log, or to the error log when no trace log is set; without
	/// either nothing is written. A log that cannot be written is skipped.
	/// </summary>
	internal static unsafe void SellazaLogWrite(string csLogLine)
	{
		char* tcPath = (g_tcLogPath != null && *g_tcLogPath != 0) ? g_tcLogPath : g_tcErrorLogPath;
		if (tcPath == null || *tcPath == 0)
		{
			return;
		}
		try
		{
			File.AppendAllText(new string(tcPath), DateTimeToSellazaString(DateTime.Now) + " " + csLogLine + Environment.NewLine);
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
	}

	/// <summary>
	/// Reads a text value of a registry key; "" when the key or the value is missing.
	/// </summary>
	internal static string GetRegistryKey(RegistryKey pRoot, string sSubKey, string sValueName)
	{
		using (RegistryKey pKey = pRoot.OpenSubKey(sSubKey))
		{
			return (pKey?.GetValue(sValueName) as string) ?? "";
		}
	}

	/// <summary>
	/// A native, terminated copy of the text, allocated with NativeAlloc (the caller frees it with
	/// NativeFree); null for null.
	/// </summary>
	internal static unsafe char* SystemString_To_TCharArray(string pSource)
	{
		if (pSource == null)
		{
			return null;
		}
		char* szDest = (char*)NativeAlloc((uint)(pSource.Length + 1) * 2);
		SystemString_To_TCharArray(pSource, szDest, pSource.Length + 1);
		return szDest;
	}

	/// <summary>
	/// The first iCount entries of a tab-separated list, e.g. "a\tb\tc" with 1 gives "a".
	/// </summary>
	internal static string GetNItemsFromList(string sList, int iCount)
	{
		string[] arrItems = (sList ?? "").Split('\t');
		return string.Join("\t", arrItems, 0, Math.Min(iCount, arrItems.Length));
	}

	/// <summary>
	/// The plain text of RTF: groups starting with \* or a destination such as \fonttbl are dropped, \par
	/// and \line become line breaks, \'hh and \uN (without the fallback character after it) become their
	/// characters, other control words go. Text that is not RTF is returned as it is.
	/// </summary>
	internal static string StripRtf(string sRtf)
	{
		if (sRtf == null || !sRtf.TrimStart().StartsWith("{\\rtf"))
		{
			return sRtf;
		}
		StringBuilder sText = new StringBuilder();
		int iSkipDepth = -1;
		int iDepth = 0;
		bool bSkipFallback = false;
		foreach (Match m in Regex.Matches(sRtf, @"\\([a-z]+)(-?\d+)? ?|\\'([0-9a-fA-F]{2})|\\(.)|([{}])|[\r\n]|([^\\{}\r\n]+)"))
		{
			if (m.Groups[5].Success)
			{
				iDepth += m.Value == "{" ? 1 : -1;
				if (iDepth < iSkipDepth)
				{
					iSkipDepth = -1;
				}
				continue;
			}
			if (iSkipDepth >= 0 || (m.Groups[4].Success && m.Groups[4].Value == "*"))
			{
				iSkipDepth = iSkipDepth >= 0 ? iSkipDepth : iDepth;
				continue;
			}
			string sWord = m.Groups[1].Value;
			bool bFallback = bSkipFallback && (m.Groups[3].Success || m.Groups[6].Success);
			bSkipFallback = false;
			if (bFallback && m.Groups[3].Success)
			{
				continue;
			}
			if (sWord == "fonttbl" || sWord == "colortbl" || sWord == "stylesheet" || sWord == "info" || sWord == "pict")
			{
				iSkipDepth = iDepth;
			}
			else if (sWord == "par" || sWord == "line")
			{
				sText.Append("\r\n");
			}
			else if (sWord == "tab")
			{
				sText.Append('\t');
			}
			else if (sWord == "u" && m.Groups[2].Success)
			{
				sText.Append((char)(ushort)short.Parse(m.Groups[2].Value));
				bSkipFallback = true;
			}
			else if (m.Groups[3].Success)
			{
				sText.Append((char)Convert.ToInt32(m.Groups[3].Value, 16));
			}
			else if (m.Groups[4].Success)
			{
				sText.Append(m.Groups[4].Value);
			}
			else if (m.Groups[6].Success)
			{
				sText.Append(bFallback ? m.Value.Substring(1) : m.Value);
			}
		}
		return sText.ToString().Trim();
	}
}

/*
 * Exposes a managed framework object to native callers as flat functions that take UTF-16
 * pointers, sbyte type codes and out-pointers, and that return a one-byte bool. Nearly every entry
 * point first checks that ac is set and that PeekFramework finds a nonzero handle four bytes past
 * it. Only then does it fetch the object with GetFramework and forward the call, so a missing
 * object yields false and the call is not made. Text going out is copied into caller buffers with
 * truncation and a terminator, and dates cross as OLE Automation doubles. Static state holds the
 * log paths and the last error text and type code, each buffer freed with NativeFree before it is
 * replaced; helpers at the end format and parse dates, remap type codes, hook assembly resolution
 * and recase display names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;

internal partial class Module1
{
	/// <summary>
	/// Binds to the C runtime's malloc; the path buffers kept in g_tcLogPath and g_tcErrorLogPath
	/// come from here and are released through NativeFree.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt", EntryPoint = "malloc")]
	internal static extern unsafe void* NativeAlloc(uint size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt", EntryPoint = "free")]
	internal static extern unsafe void NativeFree(void* memory);

	/// <summary>
	/// Returns 1 whatever the reason code.
	/// </summary>
	internal static unsafe int DllMain(void* hModule, uint ul_reason_for_call, void* lpReserved)
	{
		return 1;
	}

	internal static void DllEnsureInit()
	{
	}

	internal static void DllForceTerm()
	{
	}

	/// <summary>
	/// Sets the pattern most wrappers below repeat: nothing is forwarded and false comes back when
	/// ac is null or its handle slot at offset 4 is zero, and each char* is read up to its zero
	/// terminator into a managed string.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Sort(sbyte cType, char* szField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).Sort(cType, new string(szField), bAscending);
		}
		return result;
	}

	/// <summary>
	/// Same check, forwarding to the Sort overload that also receives the szTypes text.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SortTypes(sbyte cType, char* szTypes, char* szField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).Sort(cType, new string(szTypes), new string(szField), bAscending);
		}
		return result;
	}

	/// <summary>
	/// Forwards both type codes and szData to the five-argument Sort overload; the framework's
	/// result is returned unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SortByParent(sbyte cType, sbyte cParentType, char* szData, char* szField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).Sort(cType, cParentType, new string(szData), new string(szField), bAscending);
		}
		return result;
	}

	/// <summary>
	/// False covers both "no framework attached" and "framework reports closed", so a caller cannot
	/// tell these apart from the result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsOpen()
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).IsOpen();
		}
		return result;
	}

	/// <summary>
	/// The move wrappers pass the framework's own success flag back unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveFirst(sbyte cType)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).MoveFirst(cType);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveNext(sbyte cType)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).MoveNext(cType);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveToRecord(sbyte cType, char* szId)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).MoveToRecord(cType, new string(szId));
		}
		return result;
	}

	/// <summary>
	/// iPos is forwarded without any range check here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveToPos(sbyte cType, int iPos)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).MoveToPos(cType, iPos);
		}
		return result;
	}

	/// <summary>
	/// The buffer is emptied before the handle check, so on a false return the caller still reads
	/// an empty string; on success the text is cut to iResLen - 1 characters.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetFieldAsString(sbyte cType, char* szName, char* szRes, int iResLen)
	{
		bool result = false;
		if ((szRes != null) && (iResLen > 0))
		{
			*(short*)szRes = 0;
		}
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			SystemString_To_TCharArray(GetFramework((d*)((nint)ac + 4)).GetFieldAsString(cType, new string(szName)), szRes, iResLen);
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The DateTime is turned into an OLE Automation date with ToOADate; dRes is written without a
	/// null check, so it must point to writable memory.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetFieldAsDate(sbyte cType, char* szName, double* dRes)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			DateTime dateTime2 = GetFramework((d*)((nint)ac + 4)).GetFieldAsDate(cType, new string(szName));
			*dRes = dateTime2.ToOADate();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Like GetFieldAsDate, the int, bool and double getters write through their out-pointer with
	/// no null check.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetFieldAsInt(sbyte cType, char* szName, int* iRes)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			*iRes = GetFramework((d*)((nint)ac + 4)).GetFieldAsInt(cType, new string(szName));
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetFieldAsBool(sbyte cType, char* szName, bool* bRes)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			*bRes = GetFramework((d*)((nint)ac + 4)).GetFieldAsBool(cType, new string(szName));
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetFieldAsDouble(sbyte cType, char* szName, double* dRes)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			*dRes = GetFramework((d*)((nint)ac + 4)).GetFieldAsDouble(cType, new string(szName));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Copies a binary field into cbRes, at most *piSize bytes, then sets *piSize to the field's
	/// full length so the caller can spot truncation and retry with a larger buffer. Example: a
	/// 4-byte buffer and a 10-byte field copy 4 bytes and report 10. A null field reports 0. If
	/// cbRes or piSize is null, or *piSize is not positive, nothing is read or written, yet true is
	/// still returned once the framework exists.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetFieldAsBinary(sbyte cType, char* szName, byte* cbRes, int* piSize)
	{
		int index;
		int copyLength;
		int fieldLength;
		byte[] managedResult;
		int bufferSize;
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			if ((cbRes != null) && (piSize != null) && (*piSize > 0))
			{
				*((sbyte*)cbRes) = 0;
				managedResult = GetFramework((d*)((nint)ac + 4)).GetFieldAsBinary(cType, new string(szName));
				if (managedResult != null)
				{
					fieldLength = managedResult.Length;
					copyLength = fieldLength;
					bufferSize = *piSize;
					int bytesToCopy;
					// Takes the smaller of buffer size and field length as the number of bytes to
					// copy.
					if (bufferSize >= fieldLength)
					{
						bytesToCopy = copyLength;
					}
					else
					{
						bytesToCopy = bufferSize;
					}
					copyLength = bytesToCopy;
					index = 0;
					if (index < copyLength)
					{
						do
						{
							*(byte*)(index + (nint)cbRes) = managedResult[index];
							index++;
						}
						while (index < copyLength);
					}
					*piSize = fieldLength;
				}
				else
				{
					*piSize = 0;
				}
			}
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddRecord(sbyte cType)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).AddRecord(cType);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EditRecord(sbyte cType)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).EditRecord(cType);
		}
		return result;
	}

	/// <summary>
	/// g_bUseUTF8, set by EnableUTF, selects the branch; both branches read szValue as UTF-16 up to
	/// its terminator.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetStringField(sbyte cType, char* szFieldName, char* szValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			string value = ((!g_bUseUTF8) ? new string(szValue) : new string(szValue));
			result = GetFramework((d*)((nint)ac + 4)).SetField(cType, new string(szFieldName), value);
		}
		return result;
	}

	/// <summary>
	/// DateTime.FromOADate throws ArgumentException for doubles outside its range, and the
	/// exception is not caught here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetDateField(sbyte cType, char* szFieldName, double dValue)
	{
		DateTime value = default(DateTime);
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			value = DateTime.FromOADate(dValue);
			result = GetFramework((d*)((nint)ac + 4)).SetField(cType, new string(szFieldName), value);
		}
		return result;
	}

	/// <summary>
	/// SetIntField, SetBoolField and SetDoubleField differ only in which SetField overload the
	/// argument type selects.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetIntField(sbyte cType, char* szFieldName, int iValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetField(cType, new string(szFieldName), iValue);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetBoolField(sbyte cType, char* szFieldName, [MarshalAs(UnmanagedType.U1)] bool bValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetField(cType, new string(szFieldName), bValue);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetDoubleField(sbyte cType, char* szFieldName, double dValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetField(cType, new string(szFieldName), dValue);
		}
		return result;
	}

	/// <summary>
	/// Copies iSize bytes from pBinary into a new managed array before forwarding. An iSize of 0
	/// passes an empty array, and a negative iSize makes the array allocation throw
	/// OverflowException.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetBinaryField(sbyte cType, char* szFieldName, byte* pBinary, int iSize)
	{
		int index;
		byte[] value;
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			value = new byte[iSize];
			index = 0;
			if (index < iSize)
			{
				do
				{
					value[index] = *(byte*)(index + (nint)pBinary);
					index++;
				}
				while (index < iSize);
			}
			result = GetFramework((d*)((nint)ac + 4)).SetField(cType, new string(szFieldName), value);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SaveRecord(sbyte cType, [MarshalAs(UnmanagedType.U1)] bool bSaveRecord)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SaveRecord(cType, bSaveRecord);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DeleteRecord(sbyte cType, char* szId, [MarshalAs(UnmanagedType.U1)] bool bDeleteChildren)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).DeleteRecord(cType, new string(szId), bDeleteChildren);
		}
		return result;
	}

	/// <summary>
	/// Forwards to the framework's CompleteRecord, with both szId and sCode converted to managed
	/// strings.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompleteRecordUsingCode(sbyte cType, char* szId, [MarshalAs(UnmanagedType.U1)] bool bCompleteChildren, char* sCode)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).CompleteRecord(cType, new string(szId), bCompleteChildren, new string(sCode));
		}
		return result;
	}

	/// <summary>
	/// Shortcut for GetUserList2 with bGetLoginName false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetUserList(char* szRes, int iResLen)
	{
		return GetUserList2(szRes, iResLen, bGetLoginName: false);
	}

	/// <summary>
	/// Uses the same empty-buffer-first pattern as GetFieldAsString, truncating the list text to
	/// fit iResLen.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetUserList2(char* szRes, int iResLen, [MarshalAs(UnmanagedType.U1)] bool bGetLoginName)
	{
		bool result = false;
		if ((szRes != null) && (iResLen > 0))
		{
			*(short*)szRes = 0;
		}
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			SystemString_To_TCharArray(GetFramework((d*)((nint)ac + 4)).GetUserList(bGetLoginName), szRes, iResLen);
			result = true;
		}
		return result;
	}

	/// <summary>
	/// With no framework attached, szRes is left holding an empty string and false is returned.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetUserId(char* szUserName, char* szRes, int iResLen)
	{
		bool result = false;
		if ((szRes != null) && (iResLen > 0))
		{
			*(short*)szRes = 0;
		}
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			SystemString_To_TCharArray(GetFramework((d*)((nint)ac + 4)).GetUserId(new string(szUserName)), szRes, iResLen);
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Replaces g_tcLogPath with a native copy of szPath, freeing any earlier copy first so that
	/// repeated calls do not leak. It then writes a line through the log writer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetLogPath(char* szPath)
	{
		if (g_tcLogPath != null)
		{
			NativeFree((void*)g_tcLogPath);
		}
		// Walks to the terminating zero; adding one to the length makes room to copy the
		// terminator too. Example: a 4-character path gives charCount 5 and byteCount 10.
		char* end = szPath;
		if (*(short*)szPath != 0)
		{
			do
			{
				end++;
			}
			while (*(short*)end != 0);
		}
		uint charCount = (uint)(end - szPath) + 1;
		uint byteCount;
		// The count is doubled only when that cannot overflow 32 bits; otherwise the request is
		// pinned to uint.MaxValue.
		if (charCount <= int.MaxValue)
		{
			byteCount = charCount << 1;
		}
		else
		{
			byteCount = uint.MaxValue;
		}
		g_tcLogPath = (char*)NativeAlloc(byteCount);
		char* source = szPath;
		char* target = g_tcLogPath;
		short ch;
		// The do-while tests ch after storing it, so the terminator is copied as the last step.
		do
		{
			ch = *(short*)source;
			*(short*)target = ch;
			source++;
			target++;
		}
		while (ch != 0);
		SellazaLogWrite("Logging Enabled");
		return true;
	}

	/// <summary>
	/// Reports the text and type code left by the error logger below. *iExceptionType is reset to 0
	/// first and is overwritten with g_iExceptionType only when szResult and iLength are usable;
	/// with no buffer the function returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetLastACTError(char* szResult, int iLength, int* iExceptionType)
	{
		if (iExceptionType != null)
		{
			*iExceptionType = 0;
		}
		if ((szResult != null) && (iLength != 0))
		{
			*(short*)szResult = 0;
			if (iExceptionType != null)
			{
				*iExceptionType = g_iExceptionType;
			}
			// g_tcLastError is read as a managed string and copied back out, cut to iLength - 1
			// characters.
			SystemString_To_TCharArray(new string(g_tcLastError), szResult, iLength);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs the same free, measure, allocate and copy sequence as SetLogPath, but for
	/// g_tcErrorLogPath and without a log line. A non-empty value here is what lets the error
	/// logger write lines.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetErrorLogPath(char* szPath)
	{
		if (g_tcErrorLogPath != null)
		{
			NativeFree((void*)g_tcErrorLogPath);
		}
		char* end = szPath;
		if (*(short*)szPath != 0)
		{
			do
			{
				end++;
			}
			while (*(short*)end != 0);
		}
		uint charCount = (uint)(end - szPath) + 1;
		uint byteCount;
		if (charCount <= int.MaxValue)
		{
			byteCount = charCount << 1;
		}
		else
		{
			byteCount = uint.MaxValue;
		}
		g_tcErrorLogPath = (char*)NativeAlloc(byteCount);
		char* source = szPath;
		char* target = g_tcErrorLogPath;
		short ch;
		do
		{
			ch = *(short*)source;
			*(short*)target = ch;
			source++;
			target++;
		}
		while (ch != 0);
		return true;
	}

	/// <summary>
	/// Same empty-buffer-first pattern as GetUserList2.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetGroupList(char* szRes, int iResLen)
	{
		bool result = false;
		if ((szRes != null) && (iResLen > 0))
		{
			*(short*)szRes = 0;
		}
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			SystemString_To_TCharArray(GetFramework((d*)((nint)ac + 4)).GetGroupList(), szRes, iResLen);
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetGroups(char* szRes)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetGroups(new string(szRes));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetDefaultGroup(char* szRes)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetDefaultGroup(new string(szRes));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetFlag(sbyte cType, char* szFlag, [MarshalAs(UnmanagedType.U1)] bool bValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetFlag(cType, new string(szFlag), bValue);
		}
		return result;
	}

	/// <summary>
	/// *iCount is preset to -1, so a false return leaves -1 in a non-null pointer. A null iCount
	/// makes this function return false, unlike GetGroupCount.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetCount(sbyte cType, int* iCount)
	{
		bool result = false;
		if (iCount != null)
		{
			*iCount = -1;
		}
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null && iCount != null)
		{
			*iCount = GetFramework((d*)((nint)ac + 4)).GetCount(cType);
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FixMemory()
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			GetFramework((d*)((nint)ac + 4)).FixMemory();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The flag only steers the branch in SetStringField, and this function returns true every
	/// time.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnableUTF([MarshalAs(UnmanagedType.U1)] bool bEnableUTF)
	{
		g_bUseUTF8 = bEnableUTF;
		return true;
	}

	/// <summary>
	/// Returns true once the framework exists, even when iCount is null and nothing is written;
	/// GetCurrentGroupIndex behaves the same way.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetGroupCount(sbyte cType, int* iCount)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			if (iCount != null)
			{
				*iCount = GetFramework((d*)((nint)ac + 4)).GetGroupCount(cType);
			}
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetCurrentGroupIndex(sbyte cType, int* iGroup)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			if (iGroup != null)
			{
				*iGroup = GetFramework((d*)((nint)ac + 4)).GetCurrentGroupIndex(cType);
			}
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The framework call's own result is discarded; true only means the call was made.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetCurrentGroupIndex(sbyte cType, int iGroup)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			GetFramework((d*)((nint)ac + 4)).SetCurrentGroupIndex(cType, iGroup);
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetAttachment(sbyte cType, char* szFileName, char* szDisplayName)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetAttachment(cType, new string(szFileName), new string(szDisplayName));
		}
		return result;
	}

	/// <summary>
	/// A null preference leaves an empty string and returns false, while an empty preference
	/// returns true, so callers can tell an absent preference from an empty one.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetPreferenceAsString(int iSectionType, char* szPreferenceName, char* szRes, int iResLen)
	{
		string preferenceAsString;
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			preferenceAsString = GetFramework((d*)((nint)ac + 4)).GetPreferenceAsString(iSectionType, new string(szPreferenceName));
			if (preferenceAsString != null)
			{
				SystemString_To_TCharArray(preferenceAsString, szRes, iResLen);
				result = true;
			}
			else if ((szRes != null) && (iResLen > 0))
			{
				*(short*)szRes = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// The value is fetched before the pointer check, so the framework is queried even when iValue
	/// is null, and false then results.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetPreferenceAsInt(int iSectionType, char* szPreferenceName, int* iValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			int preferenceAsInt = GetFramework((d*)((nint)ac + 4)).GetPreferenceAsInt(iSectionType, new string(szPreferenceName));
			if (iValue != null)
			{
				*iValue = preferenceAsInt;
				result = true;
			}
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetPreferenceAsBool(int iSectionType, char* szPreferenceName, bool* bValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			bool preferenceAsBool = GetFramework((d*)((nint)ac + 4)).GetPreferenceAsBool(iSectionType, new string(szPreferenceName));
			if (bValue != null)
			{
				*bValue = preferenceAsBool;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// The three SetPreference wrappers rely on overload resolution by the value's type.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetPreferenceString(int iSectionType, char* szPreferenceName, char* szValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetPreference(iSectionType, new string(szPreferenceName), new string(szValue));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetPreferenceInt(int iSectionType, char* szPreferenceName, int iValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetPreference(iSectionType, new string(szPreferenceName), iValue);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetPreferenceBool(int iSectionType, char* szPreferenceName, [MarshalAs(UnmanagedType.U1)] bool bValue)
	{
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			result = GetFramework((d*)((nint)ac + 4)).SetPreference(iSectionType, new string(szPreferenceName), bValue);
		}
		return result;
	}

	/// <summary>
	/// Handles a null result the same way as GetPreferenceAsString.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetActivityTypes(char* szRes, int iResLen)
	{
		string activityTypes;
		bool result = false;
		if (ac != null && PeekFramework((d*)((nint)ac + 4)) != null)
		{
			activityTypes = GetFramework((d*)((nint)ac + 4)).GetActivityTypes();
			if (activityTypes != null)
			{
				SystemString_To_TCharArray(activityTypes, szRes, iResLen);
				result = true;
			}
			else if ((szRes != null) && (iResLen > 0))
			{
				*(short*)szRes = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Copies pSource into a caller buffer of iDestLength UTF-16 units, writing at most iDestLength
	/// - 1 characters plus a terminator. Example: "Hello" with iDestLength 3 leaves "He" followed
	/// by a zero. A null pSource leaves only the terminator from the first step, and a zero or
	/// negative length writes nothing.
	/// </summary>
	internal static unsafe void SystemString_To_TCharArray(string pSource, char* szDest, int iDestLength)
	{
		if ((szDest != null) && (iDestLength > 0))
		{
			*(short*)szDest = 0;
		}
		if ((pSource != null) && (szDest != null))
		{
			int sourceLength = pSource.Length;
			int index = 0;
			char* ptr = szDest;
			if (index < iDestLength)
			{
				while (index < sourceLength && index < iDestLength - 1)
				{
					*(char*)(index * 2 + (nint)ptr) = pSource[index];
					index++;
				}
				*(short*)(index * 2 + (nint)szDest) = 0;
			}
		}
	}

	/// <summary>
	/// Stores csLogLine as the last error and turns the exception's type into g_iExceptionType,
	/// which GetLastACTError hands out. The type's full name is upper-cased and compared with five
	/// fixed names, giving 2, 5, 3, 4 or 6; any other exception, or a null one, gives 1.
	/// </summary>
	internal static unsafe void SellazaErrorLogWrite(string csLogLine, Exception e)
	{
		// The previous text is freed and cleared before the new copy is stored, so each call
		// replaces it.
		if (g_tcLastError != null)
		{
			NativeFree((void*)g_tcLastError);
			g_tcLastError = null;
		}
		g_tcLastError = SystemString_To_TCharArray(csLogLine);
		string exceptionTypeName = null;
		if (e != null)
		{
			exceptionTypeName = e.GetType().FullName;
			exceptionTypeName = exceptionTypeName.ToUpper();
			if (exceptionTypeName.Equals("ACT.FRAMEWORK.NOTLOGGEDONEXCEPTION"))
			{
				g_iExceptionType = 2;
			}
			else if (exceptionTypeName.Equals("ACT.FRAMEWORK.SCHEMAVERSIONMISMATCHEXCEPTION"))
			{
				g_iExceptionType = 5;
			}
			else if (exceptionTypeName.Equals("ACT.FRAMEWORK.PERMISSIONDENIEDEXCEPTION"))
			{
				g_iExceptionType = 3;
			}
			else if (exceptionTypeName.Equals("ACT.FRAMEWORK.INVALIDLOGONEXCEPTION"))
			{
				g_iExceptionType = 4;
			}
			else
			{
				int exceptionType;
				if (!exceptionTypeName.Equals("ACT.FRAMEWORK.PADOBJECTEXCEPTION"))
				{
					exceptionType = 1;
				}
				else
				{
					exceptionType = 6;
				}
				g_iExceptionType = exceptionType;
			}
		}
		else
		{
			g_iExceptionType = 1;
		}
		// Lines are written only when an error log path is set and non-empty, and the
		// exception-type line is skipped when e was null.
		if ((g_tcErrorLogPath != null) && (*(ushort*)g_tcErrorLogPath != 0))
		{
			if (exceptionTypeName != null)
			{
				SellazaLogWrite("[EXCEPTION] Exception Type: " + exceptionTypeName);
			}
			SellazaLogWrite("[ERROR] " + csLogLine);
		}
	}

	/// <summary>
	/// A fixed pattern with the invariant culture gives zero-padded, 24-hour text that does not
	/// depend on the machine's culture and matches what StringToDateTimeArray parses.
	/// </summary>
	internal static string DateTimeToSellazaString(DateTime dt)
	{
		string format = "yyyy-MM-dd HH:mm:ss";
		return dt.ToString(format, DateTimeFormatInfo.InvariantInfo);
	}

	/// <summary>
	/// Parses a tab-separated list in the same fixed pattern, and null or blank input gives an
	/// empty array. Outer tabs are trimmed, but two adjacent tabs inside leave an empty entry. That
	/// empty entry, like any entry that does not match the pattern exactly, makes ParseExact throw
	/// FormatException.
	/// </summary>
	internal static DateTime[] StringToDateTimeArray(string sDates)
	{
		sDates = sDates?.Trim();
		if ((sDates != null) && !sDates.Equals("") && sDates.Length != 0)
		{
			int index;
			string[] entries;
			char[] separators;
			DateTime[] dates;
			int count;
			string format = "yyyy-MM-dd HH:mm:ss";
			separators = new char[1] { '\t' };
			sDates = sDates.Trim(separators);
			entries = sDates.Split(separators);
			count = entries.Length;
			dates = new DateTime[count];
			index = 0;
			if (index < count)
			{
				do
				{
					dates[index] = DateTime.ParseExact(entries[index], format, DateTimeFormatInfo.InvariantInfo);
					index++;
				}
				while (index < entries.Length);
			}
			return dates;
		}
		return new DateTime[0];
	}

	/// <summary>
	/// Remaps a type code by its offset from 65, and codes not listed pass through unchanged.
	/// Examples: 65 gives 67, 67 gives 89, and 68 and 84 both give 65. The cases for 71, 72, 78 and
	/// 79 return the same value, as the default would.
	/// </summary>
	internal static sbyte ToHelperDllType(sbyte cType)
	{
		sbyte result;
		switch (cType - 65)
		{
		case 0:
			result = 67;
			break;
		case 2:
			result = 89;
			break;
		case 3:
		case 19:
			result = 65;
			break;
		case 6:
			result = 71;
			break;
		case 7:
			result = 72;
			break;
		case 13:
			result = 78;
			break;
		case 14:
			result = 79;
			break;
		default:
			result = cType;
			break;
		}
		return result;
	}

	/// <summary>
	/// g_bInitializedAssemblyResolver keeps the handler from being attached more than once across
	/// repeated calls.
	/// </summary>
	internal static void InitializeAssemblyResolver()
	{
		if (!g_bInitializedAssemblyResolver)
		{
			SellazaLogWrite("InitializeAssemblyResolver()");
			AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
			g_bInitializedAssemblyResolver = true;
		}
	}

	/// <summary>
	/// Acts only on requests whose name contains one fixed library name, ignoring case; for any
	/// other request it returns null, so the normal resolution failure goes on. The file name is
	/// the text before the first comma plus ".dll", so "Lib.Core, Culture=neutral" gives
	/// "Lib.Core.dll". It is loaded from the folder read from the machine registry.
	/// </summary>
	internal static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
	{
		Assembly result = null;
		SellazaLogWrite("OnAssemblyResolve() " + args.Name);
		if (args.Name.IndexOf("SautinSoft.Document", StringComparison.InvariantCultureIgnoreCase) >= 0)
		{
			string registryKey = GetRegistryKey(Registry.LocalMachine, "SOFTWARE\\ACT\\Install", "InstallPath");
			string fileName = args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
			string path = Path.Combine(registryKey, fileName);
			SellazaLogWrite("Attempting to resolve dll as: " + path);
			result = Assembly.LoadFrom(path);
		}
		return result;
	}

	/// <summary>
	/// Reads a 32-bit handle value at e and returns its target without a zero check, which is why
	/// callers test PeekFramework first.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static SellazaAct7FW GetFramework(d* e)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)e);
		return (SellazaAct7FW)gCHandle.Target;
	}

	/// <summary>
	/// Like GetFramework, but returns null when the slot holds zero, so wrappers can test for an
	/// attached object.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static SellazaAct7FW PeekFramework(d* e)
	{
		if (*(int*)e == 0)
		{
			return null;
		}
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)e);
		return (SellazaAct7FW)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so later PeekFramework calls return null and the
	/// wrappers report false.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeFramework(d* e)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)e);
		gCHandle.Free();
		*(int*)e = 0;
	}

	/// <summary>
	/// Changes only a non-empty, all-upper-case name. It lower-cases the name, then upper-cases the
	/// first character and each character after an underscore. Trace: "FIRST_NAME" becomes
	/// "first_name", then "First_name". The loop finds '_' at 5, moves to 6 and rebuilds "First" +
	/// "_" + "N" + "ame" as "First_Name", then finds no more underscores and stops.
	/// </summary>
	internal static string FixDisplayNameCapitlization(string sDisplayName)
	{
		if (sDisplayName.Length > 0 && sDisplayName.Equals(sDisplayName.ToUpper()))
		{
			sDisplayName = sDisplayName.ToLower();
			sDisplayName = sDisplayName.Substring(0, 1).ToUpper() + sDisplayName.Substring(1);
			int position;
			string text = "_";
			SellazaLogWrite("Before fix: " + sDisplayName);
			position = 0;
			while (true)
			{
				position = sDisplayName.IndexOf('_', position);
				// An underscore at the very end stops the loop, so Substring is never asked for a
				// character past the end.
				if (position < 0 || position + 1 >= sDisplayName.Length)
				{
					break;
				}
				position++;
				sDisplayName = sDisplayName.Substring(0, position - 1) + text + sDisplayName.Substring(position, 1).ToUpper() + sDisplayName.Substring(position + 1);
			}
		}
		return sDisplayName;
	}
}

/*
 * Implements a native-style Exchange rule extension object for a custom action and the registry
 * settings behind it. ExchEntryPoint allocates and constructs the object. AddRef and Release keep
 * a reference count at byte offset 4 and destroy and free the object when that count reaches zero.
 * CommandToDisplayName reuses the command string as its display name. SaveDatabase writes
 * connection fields and three options under a registry key chosen by a GUID, and
 * RetrieveDatabasePlusSettings reads the options back after RetrieveDatabase supplies that GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Web;
using Microsoft.Win32;

internal partial class Module1
{
    // Methods
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void OutputDebugStringA(sbyte* p0);
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int strcat_s(sbyte* p0, uint p1, sbyte* p2);
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe HINSTANCE__* GetModuleHandleA(sbyte* p0);
    [DllImport("mapi32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void FreeProws(_SRowSet* p0);
    [DllImport("mapi32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int HrQueryAllRows(IMAPITable* p0, _SPropTagArray* p1, _SRestriction* p2, _SSortOrderSet* p3, int p4, _SRowSet** p5);
    [DllImport("user32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int LoadStringA(HINSTANCE__* p0, uint p1, sbyte* p2, int p3);
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void delete(void* p0);
    [DllImport("mapi32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int HrGetOneProp(IMAPIProp* p0, uint p1, _SPropValue** p2);
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
    [DllImport("mapi32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void HexFromBin(byte* p0, int p1, sbyte* p2);
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    [DllImport("user32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe HWND__* GetActiveWindow();
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* @new(uint p0);
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Returns its first argument as is.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base_aux* AssignContainerBase(std._Container_base_aux* e, std._Container_base_aux* s)
    {
        return e;
    }

    /// <summary>
    /// Compares the two GUIDs byte by byte over all 16 bytes. It returns 0 at the first differing
    /// byte and 1 only when every byte matches, so both pointers must reference at least 16
    /// readable bytes.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        byte* first = (byte*) rguid1;
        byte* second = (byte*) rguid2;
        for (uint index = 0; index < 16; index++)
        {
            if (first[index] != second[index])
            {
                return 0;
            }
        }
        return 1;
    }

    /// <summary>
    /// Gives the same 1 or 0 result as IsEqualGUID.
    /// </summary>
    internal static unsafe int GuidEquals(_GUID* guidOne, _GUID* guidOther)
    {
        return IsEqualGUID(guidOne, guidOther);
    }

    /// <summary>
    /// Returns the pointer unchanged.
    /// </summary>
    internal static unsafe IExchangeRuleExt* AsRuleExtension(IExchangeRuleExt* e)
    {
        return e;
    }

    internal static unsafe IUnknown* AsUnknown(IUnknown* e)
    {
        return e;
    }

    /// <summary>
    /// The reference count is a 32-bit int at byte offset 4 of the object. For example, a count of
    /// 1 becomes 2 and 2 is returned.
    /// </summary>
    internal static unsafe uint AddRef(CActCustomAction* e)
    {
        int* referenceCount = (int*) ((byte*) e + 4);
        *referenceCount += 1;
        return (uint) *referenceCount;
    }

    /// <summary>
    /// Decrements the same count at offset 4. When it reaches 0, the object is destroyed and its
    /// memory freed, so the caller must not touch e after a 0 return.
    /// </summary>
    internal static unsafe uint Release(CActCustomAction* e)
    {
        int* referenceCount = (int*) ((byte*) e + 4);
        *referenceCount -= 1;
        uint num = (uint) *referenceCount;
        if (num == 0)
        {
            DestructCustomAction(e);
            delete(e);
        }
        return num;
    }

    /// <summary>
    /// Always runs the destructor, but frees the memory only when bit 0 of s is set. For example, s
    /// = 1 frees and s = 0 keeps the allocation; e is returned either way.
    /// </summary>
    internal static unsafe void* DeleteCustomAction(CActCustomAction* e, uint s)
    {
        DestructCustomAction(e);
        if ((s & 1) != 0)
        {
            delete(e);
        }
        return e;
    }

    /// <summary>
    /// Returns 0 without reading its arguments.
    /// </summary>
    internal static unsafe int Install(CActCustomAction* e, IExchangeRuleExtCallback* percb, uint context)
    {
        return 0;
    }

    internal static unsafe int Uninstall(CActCustomAction* e)
    {
        return 0;
    }

    /// <summary>
    /// Uses the command itself as the display name. It measures the command, then copies it with
    /// its terminator into pszDisplayName only when the length is below cchDisplayName, leaving
    /// room for the terminating zero.
    /// </summary>
    internal static unsafe int CommandToDisplayName(CActCustomAction* e, IExchangeRuleExtCallback* percb, sbyte* pszCommand, sbyte* pszDisplayName, uint cchDisplayName)
    {
        if ((pszCommand != null) && (pszDisplayName != null))
        {
            sbyte* commandEnd = pszCommand;
            // An empty command skips the scan and leaves commandEnd at pszCommand, giving length
            // 0.
            if (*(pszCommand) != 0)
            {
                do
                {
                    commandEnd += 1;
                }
                while (*(commandEnd) != 0);
            }
            // Example: a 5-character command with cchDisplayName 6 fits (5 < 6) and copies 6 bytes
            // including the terminator. With cchDisplayName 5 it is rejected.
            if ((uint) (commandEnd - pszCommand) < cchDisplayName)
            {
                sbyte* source = pszCommand;
                sbyte character;
                do
                {
                    character = *source;
                    // Writes to the same offset in the destination by adding the distance between
                    // the two buffers. The zero terminator is written before the loop test ends
                    // the copy.
                    source[pszDisplayName - pszCommand] = character;
                    source += 1;
                }
                while (character != 0);
                return 0;
            }
            // The buffer is too small, so this code is returned and pszDisplayName is left
            // unwritten.
            return -2147319786;
        }
        // Either pointer is null, so a separate error code is returned.
        return -2147024809;
    }

    internal static APFWCustomAction.ActionConfigDlg CreateActionConfigDlg(string commandString)
    {
        // Each call builds a new dialog with a new APFWCustomization, passing the command string
        // through.
        return new APFWCustomAction.ActionConfigDlg(commandString, new APFWCustomAction.APFWCustomization());
    }

    internal static bool AreAddressBooksConfigured(Form parentForm)
    {
        // Looks up the Outlook address book service from the service provider and reports whether
        // it lists any address books.
        return ((IOutlookAddressBookService) DalviDorAPFW.Services.GetServiceProvider().GetService(typeof(IOutlookAddressBookService))).AddressBooks.Count != 0;
    }

    /// <summary>
    /// Calls RetrieveDatabase first because the registry key is chosen by the GUID it returns. Each
    /// option pointer may be null, and that option is then skipped.
    /// </summary>
    internal static unsafe void RetrieveDatabasePlusSettings(string guidString, ref IDatabaseInfo databaseInfo, ref ValueType dataInfoGuid, bool* p_privateOption, HistoryFormatOptions* p_formatOption, bool* p_createContacts)
    {
        RegistryKey key = null;

        RetrieveDatabase(guidString, ref databaseInfo, ref dataInfoGuid);

        try
        {
            int num;
            key = OpenRegistry(dataInfoGuid);
            // Missing values come back as empty strings, so the parse rules below decide the
            // defaults.
            string privateHistoryText = (string)key.GetValue("Private History", string.Empty);
            string formatOptionText = (string)key.GetValue("Format Option", string.Empty);
            string createContactsText = (string)key.GetValue("Create Contacts", string.Empty);

            if (p_privateOption != null)
            {
                // Private history defaults to on. Only text that parses as the integer 0 turns it
                // off, so both a missing value and "abc" store 1.
                if ((int.TryParse(privateHistoryText, out num) && (num == 0)) == false)
                {
                    *((byte*)p_privateOption) = 1;
                }
                else
                {
                    *((byte*)p_privateOption) = 0;
                }
            }

            if (p_formatOption != null)
            {
                // The text is parsed as a HistoryFormatOptions name or number. Any parse failure,
                // including an empty value, stores 0.
                try
                {
                    *((int*)p_formatOption) = (int)(HistoryFormatOptions)Enum.Parse(typeof(HistoryFormatOptions), formatOptionText);
                }
                catch (Exception)
                {
                    *((int*)p_formatOption) = 0;
                }
            }

            if (p_createContacts != null)
            {
                // Create contacts defaults to off. Only text that parses as a nonzero integer,
                // such as "1", sets it.
                if ((int.TryParse(createContactsText, out num) && (num != 0)))
                {
                    *((byte*)p_createContacts) = 1;
                }
                else
                {
                    *((byte*)p_createContacts) = 0;
                }
            }
        }
        finally
        {
            // The key is closed even when reading fails, and it stays null if OpenRegistry throws.
            if (key != null)
            {
                key.Close();
            }
        }
    }

    internal static void SaveDatabase(ValueType actionGuid, ref IDatabaseInfo databaseInfo, bool privateOption, HistoryFormatOptions formatOption, bool createContacts)
    {
        RegistryKey key = null;

        try
        {
            // databaseInfo must be a WebABDatabaseItem; any other type throws InvalidCastException
            // before the registry key is opened.
            WebABDatabaseItem databaseWeb = (WebABDatabaseItem)databaseInfo;

            key = OpenRegistry(actionGuid);
            key.SetValue("Pad File", databaseWeb.PadFile);
            key.SetValue("User Name", databaseWeb.UserName);
            key.SetValue("Password", databaseWeb.Password);
            key.SetValue("Host", databaseWeb.Host);
            key.SetValue("Database", databaseWeb.Database);
            key.SetValue("URL", databaseWeb.Url);
            key.SetValue("Virtual Name", databaseWeb.VirtualFolderName);

            // Booleans are stored as "1" or "0", which matches the integer parsing done on read.
            int num = privateOption ? 1 : 0;
            key.SetValue("Private History", num.ToString());
            // The enum is stored through ToString, which Enum.Parse accepts when the value is read
            // back.
            key.SetValue("Format Option", formatOption.ToString());
            num = createContacts ? 1 : 0;
            key.SetValue("Create Contacts", num.ToString());
        }
        finally
        {
            if (key != null)
            {
                key.Close();
            }
        }
    }

    /// <summary>
    /// Allocates the object with malloc, runs the constructor on that memory and returns the result
    /// as an IExchangeRuleExt pointer, or null if allocation fails.
    /// </summary>
    internal static unsafe IExchangeRuleExt* ExchEntryPoint()
    {
        CActCustomAction* customAction;
        // The 8 bytes hold the object, with the reference count in the second 4-byte word that
        // AddRef and Release use.
        CActCustomAction* memory = (CActCustomAction*) @new(8);
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                customAction = ConstructCustomAction(memory);
                constructed = true;
                return (IExchangeRuleExt*) customAction;
            }
            customAction = null;
            constructed = true;
        }
        finally
        {
            // If the constructor throws, constructed stays false and the raw memory is freed
            // before the exception propagates.
            if (!constructed)
            {
                delete(memory);
            }
        }
        return (IExchangeRuleExt*) customAction;
    }
}

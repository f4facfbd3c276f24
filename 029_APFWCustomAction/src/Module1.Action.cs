using System;
using System.Runtime.InteropServices;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Web;
using Microsoft.Win32;

/// <summary>
/// The rule extension's native object, 8 bytes as in the 32-bit original: the IExchangeRuleExt function table
/// pointer, then the reference count at offset 4 (AddRef, Release).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CActCustomAction
{
    internal int m_pVtbl;
    internal int m_cRef;
}

internal partial class Module1
{
    /// <summary>
    /// The settings of one rule action, HKCU\Software\ACT\APFWCustomAction\{guid}: the database (SaveDatabase) and
    /// the history options. Created when missing.
    /// </summary>
    internal static RegistryKey OpenRegistry(ValueType actionGuid)
    {
        return Registry.CurrentUser.CreateSubKey(@"Software\ACT\APFWCustomAction\" + ((Guid)actionGuid).ToString("B"));
    }

    /// <summary>
    /// The database saved under the action's GUID (a setting string's database field); databaseInfo stays as it is
    /// when none is saved there.
    /// </summary>
    internal static void RetrieveDatabase(string guidString, ref IDatabaseInfo databaseInfo, ref ValueType dataInfoGuid)
    {
        dataInfoGuid = new Guid(guidString);
        using (RegistryKey key = OpenRegistry(dataInfoGuid))
        {
            string database = (string)key.GetValue("Database");
            if (database != null)
            {
                databaseInfo = new WebABDatabaseItem((string)key.GetValue("Host", ""), database, (string)key.GetValue("User Name", ""),
                    (string)key.GetValue("Password", ""), false, (string)key.GetValue("URL", ""), (string)key.GetValue("Virtual Name", ""),
                    (string)key.GetValue("Pad File", ""));
            }
        }
    }

    /// <summary>
    /// CActCustomAction's constructor: one reference, held by the caller of ExchEntryPoint. The IExchangeRuleExt
    /// function table that the C++ compiler lays out is not in the decompiled code; its slot stays 0.
    /// </summary>
    internal static unsafe CActCustomAction* ConstructCustomAction(CActCustomAction* e)
    {
        e->m_pVtbl = 0;
        e->m_cRef = 1;
        return e;
    }

    /// <summary>CActCustomAction's destructor (Release, DeleteCustomAction): the object holds nothing to free.</summary>
    internal static unsafe void DestructCustomAction(CActCustomAction* e)
    {
        e->m_pVtbl = 0;
    }
}

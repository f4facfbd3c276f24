using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Act.Framework.Activities;
using Act.Framework.Groups;
using Act.Framework.Users;

/// <summary>
/// The API the native entry points call: each call names its table by the native type letter (see GetTable),
/// runs on it, and logs an exception for GetLastACTError instead of throwing it. Lists are returned one entry
/// a line ("\r\n"), the parts of an entry tab-separated.
/// </summary>
internal partial class SellazaAct7FW
{
	/// <summary>
	/// Logs on: with a null sDBHost sActDB is the database's .pad file, else the database's name on that host.
	/// Then every table is opened.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Connect(string sActDB, string sUserName, string sUserPWD, string sDBHost)
	{
		try
		{
			Module1.SellazaLogWrite("Connect(" + sActDB + ", " + sUserName + ")");
			if (sDBHost == null)
			{
				m_pActFW.LogOn(sActDB, sUserName, sUserPWD);
			}
			else
			{
				m_pActFW.LogOn(sUserName, sUserPWD, sDBHost, sActDB);
			}
			foreach (SellazaAct7Table pTable in GetTables())
			{
				pTable.Open();
			}
			return true;
		}
		catch (Exception e)
		{
			LogException("Connect(String, String, String, String)", "Database: " + sActDB + ", User: " + sUserName, e);
			return false;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsOpen()
	{
		return m_pActFW.IsLoggedOn;
	}

	/// <summary>
	/// The table of a native type letter: 'A' contacts, 'S' secondary contacts, 'D' datebook, 'T' to-do,
	/// 'N' notes, 'M' memos, 'H' histories, 'O' opportunities, 'C' companies, 'G' groups; null for another.
	/// </summary>
	public SellazaAct7Table GetTable(sbyte cType)
	{
		switch ((char)cType)
		{
			case 'A': return m_pContactTable;
			case 'S': return m_pSecondaryContactTable;
			case 'D': return m_pDateBookTable;
			case 'T': return m_pToDoTable;
			case 'N': return m_pNoteTable;
			case 'M': return m_pMemoTable;
			case 'H': return m_pHistoryTable;
			case 'O': return m_pOpportunityTable;
			case 'C': return m_pCompanyTable;
			case 'G': return m_pGroupTable;
		}
		Module1.SellazaLogWrite("WARNING!! Unknown table type: " + (char)cType);
		return null;
	}

	public bool Sort(sbyte cType, string sField, bool bAscending)
	{
		return Call(cType, "Sort(char, String, bool)", sField, false, t => t.Sort(sField, bAscending));
	}

	public bool Sort(sbyte cType, string sTypes, string sField, bool bAscending)
	{
		return Call(cType, "Sort(char, String, String, bool)", sField, false, t => t.Sort(sTypes, sField, bAscending));
	}

	/// <summary>
	/// Lists a table's records under a parent record of the native type cParentType and id sData.
	/// </summary>
	public bool Sort(sbyte cType, sbyte cParentType, string sData, string sField, bool bAscending)
	{
		return Call(cType, "Sort(char, char, String, String, bool)", sData, false, t => t.Sort(Module1.ToHelperDllType(cParentType), sData, sField, bAscending));
	}

	public bool MoveFirst(sbyte cType)
	{
		return Call(cType, "MoveFirst(char)", null, false, t => t.MoveFirst());
	}

	public bool MoveNext(sbyte cType)
	{
		return Call(cType, "MoveNext(char)", null, false, t => t.MoveNext());
	}

	public bool MoveToRecord(sbyte cType, string sId)
	{
		return Call(cType, "MoveToRecord(char, String)", sId, false, t => t.MoveToRecord(sId));
	}

	public bool MoveToPos(sbyte cType, int iPos)
	{
		return Call(cType, "MoveToPos(char, int)", null, false, t => t.MoveToPos(iPos));
	}

	public string GetFieldAsString(sbyte cType, string sName)
	{
		return Call(cType, "GetFieldAsString(char, String)", sName, "", t => t.GetFieldAsString(sName));
	}

	public DateTime GetFieldAsDate(sbyte cType, string sName)
	{
		return Call(cType, "GetFieldAsDate(char, String)", sName, new DateTime(1900, 1, 1), t => t.GetFieldAsDate(sName));
	}

	public int GetFieldAsInt(sbyte cType, string sName)
	{
		return Call(cType, "GetFieldAsInt(char, String)", sName, 0, t => t.GetFieldAsInt(sName));
	}

	public bool GetFieldAsBool(sbyte cType, string sName)
	{
		return Call(cType, "GetFieldAsBool(char, String)", sName, false, t => t.GetFieldAsBool(sName));
	}

	public bool AddRecord(sbyte cType)
	{
		return Call(cType, "AddRecord(char)", null, false, t => t.AddRecord());
	}

	public bool EditRecord(sbyte cType)
	{
		return Call(cType, "EditRecord(char)", null, false, t => t.EditRecord());
	}

	public bool SetField(sbyte cType, string sName, string sValue)
	{
		return Call(cType, "SetField(char, String, String)", sName, false, t => t.SetField(sName, sValue));
	}

	public bool SetField(sbyte cType, string sName, DateTime dtValue)
	{
		return Call(cType, "SetField(char, String, DateTime)", sName, false, t => t.SetField(sName, dtValue));
	}

	public bool SetField(sbyte cType, string sName, int iValue)
	{
		return Call(cType, "SetField(char, String, int)", sName, false, t => t.SetField(sName, iValue));
	}

	public bool SetField(sbyte cType, string sName, bool bValue)
	{
		return Call(cType, "SetField(char, String, bool)", sName, false, t => t.SetField(sName, bValue));
	}

	public bool SetField(sbyte cType, string sName, double dValue)
	{
		return Call(cType, "SetField(char, String, double)", sName, false, t => t.SetField(sName, dValue));
	}

	public bool SetField(sbyte cType, string sName, byte[] cbValue)
	{
		return Call(cType, "SetField(char, String, byte[])", sName, false, t => t.SetField(sName, cbValue));
	}

	/// <summary>
	/// Saves the current record, or with bSaveRecord false drops its changes.
	/// </summary>
	public bool SaveRecord(sbyte cType, bool bSaveRecord)
	{
		return Call(cType, "SaveRecord(char, bool)", null, false, t => bSaveRecord ? t.SaveRecord() : t.CancelRecord());
	}

	public bool DeleteRecord(sbyte cType, string sId, bool bDeleteChildren)
	{
		return Call(cType, "DeleteRecord(char, String, bool)", sId, false, t => t.DeleteRecord(sId, bDeleteChildren));
	}

	public bool CompleteRecord(sbyte cType, string sId, bool bCompleteChildren, string sCode)
	{
		return Call(cType, "CompleteRecord(char, String, bool, String)", sId, false, t => t.CompleteRecord(sId, bCompleteChildren, sCode));
	}

	public bool SetFlag(sbyte cType, string sFlag, bool bValue)
	{
		return Call(cType, "SetFlag(char, String, bool)", sFlag, false, t => t.SetFlag(sFlag, bValue));
	}

	public int GetCount(sbyte cType)
	{
		return Call(cType, "GetCount(char)", null, -1, t => t.GetCount());
	}

	public int GetGroupCount(sbyte cType)
	{
		return Call(cType, "GetGroupCount(char)", null, -1, t => t.GetGroupCount());
	}

	public int GetCurrentGroupIndex(sbyte cType)
	{
		return Call(cType, "GetCurrentGroupIndex(char)", null, 0, t => t.GetCurrentGroupIndex());
	}

	public void SetCurrentGroupIndex(sbyte cType, int iGroup)
	{
		Call(cType, "SetCurrentGroupIndex(char, int)", null, false, t => { t.SetCurrentGroupIndex(iGroup); return true; });
	}

	public bool SetAttachment(sbyte cType, string sFileName, string sDisplayName)
	{
		return Call(cType, "SetAttachment(char, String, String)", sFileName, false, t => t.SetAttachment(sFileName, sDisplayName));
	}

	/// <summary>
	/// The users' display names, or with bGetLoginName their log-on names, one a line.
	/// </summary>
	public string GetUserList(bool bGetLoginName)
	{
		return Call("GetUserList(bool)", null, "", () => string.Join("\r\n", m_pActFW.Users.Users.Select(u => bGetLoginName ? u.UserLogOn : u.DisplayName).ToArray()));
	}

	/// <summary>
	/// The id of the user of that log-on or display name; "" for none.
	/// </summary>
	public string GetUserId(string sUserName)
	{
		return Call("GetUserId(String)", sUserName, "", () =>
		{
			User pUser = m_pActFW.Users.Users.FirstOrDefault(u => u.UserLogOn.Equals(sUserName) || u.DisplayName.Equals(sUserName));
			return (pUser != null) ? pUser.ID.ToString() : "";
		});
	}

	/// <summary>
	/// The groups, "id\tname" a line.
	/// </summary>
	public string GetGroupList()
	{
		return Call("GetGroupList()", null, "", () =>
		{
			GroupList pGroups = m_pActFW.Groups.GetGroups(null);
			return string.Join("\r\n", pGroups.Cast<Group>().Select(g => g.ID + "\t" + g.Name).ToArray());
		});
	}

	/// <summary>
	/// Has every table list the records of these groups (tab-separated ids), one group at a time; "" lists
	/// all records again.
	/// </summary>
	public bool SetGroups(string sGroupIds)
	{
		return Call("SetGroups(String)", sGroupIds, false, () =>
		{
			Guid[] gIds = (sGroupIds ?? "").Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(s => new Guid(s)).ToArray();
			m_gGroups = (gIds.Length > 0) ? new ArrayList(m_pActFW.Groups.GetGroupsByID(null, gIds).Cast<Group>().ToArray()) : null;
			foreach (SellazaAct7Table pTable in GetTables())
			{
				pTable.SetGroups(m_gGroups);
				pTable.RefreshTable();
			}
			return true;
		});
	}

	/// <summary>
	/// The group new records join (an id; "" for none).
	/// </summary>
	public bool SetDefaultGroup(string sGroupId)
	{
		return Call("SetDefaultGroup(String)", sGroupId, false, () =>
		{
			Group pGroup = string.IsNullOrEmpty(sGroupId) ? null : m_pActFW.Groups.GetGroupsByID(null, new Guid[] { new Guid(sGroupId) }).Cast<Group>().FirstOrDefault();
			foreach (SellazaAct7Table pTable in GetTables())
			{
				pTable.SetDefaultGroup(pGroup);
			}
			return string.IsNullOrEmpty(sGroupId) || pGroup != null;
		});
	}

	/// <summary>
	/// A preference of the current user, under the name GetPreferenceName gives; null when it is not set.
	/// </summary>
	public string GetPreferenceAsString(int iSectionType, string sPreferenceName)
	{
		return Call("GetPreferenceAsString(int, String)", sPreferenceName, null, () => m_pActFW.Preferences.UserPreferences.GetStringValue(GetPreferenceName(iSectionType, sPreferenceName), null));
	}

	public int GetPreferenceAsInt(int iSectionType, string sPreferenceName)
	{
		return Call("GetPreferenceAsInt(int, String)", sPreferenceName, 0, () => m_pActFW.Preferences.UserPreferences.GetIntValue(GetPreferenceName(iSectionType, sPreferenceName), 0));
	}

	public bool GetPreferenceAsBool(int iSectionType, string sPreferenceName)
	{
		return Call("GetPreferenceAsBool(int, String)", sPreferenceName, false, () => m_pActFW.Preferences.UserPreferences.GetBoolValue(GetPreferenceName(iSectionType, sPreferenceName), false));
	}

	public bool SetPreference(int iSectionType, string sPreferenceName, string sValue)
	{
		return Call("SetPreference(int, String, String)", sPreferenceName, false, () => { m_pActFW.Preferences.UserPreferences.SetStringValue(GetPreferenceName(iSectionType, sPreferenceName), sValue); return true; });
	}

	public bool SetPreference(int iSectionType, string sPreferenceName, int iValue)
	{
		return Call("SetPreference(int, String, int)", sPreferenceName, false, () => { m_pActFW.Preferences.UserPreferences.SetIntValue(GetPreferenceName(iSectionType, sPreferenceName), iValue); return true; });
	}

	public bool SetPreference(int iSectionType, string sPreferenceName, bool bValue)
	{
		return Call("SetPreference(int, String, bool)", sPreferenceName, false, () => { m_pActFW.Preferences.UserPreferences.SetBoolValue(GetPreferenceName(iSectionType, sPreferenceName), bValue); return true; });
	}

	/// <summary>
	/// The activity types, "id\tname" a line.
	/// </summary>
	public string GetActivityTypes()
	{
		return Call("GetActivityTypes()", null, null, () => string.Join("\r\n", m_pActFW.Activities.GetActivityTypes().Select(t => t.ActivityTypeId + "\t" + t.Name).ToArray()));
	}

	private SellazaAct7Table[] GetTables()
	{
		return new SellazaAct7Table[] { m_pContactTable, m_pSecondaryContactTable, m_pDateBookTable, m_pToDoTable, m_pNoteTable,
			m_pMemoTable, m_pHistoryTable, m_pOpportunityTable, m_pCompanyTable, m_pGroupTable };
	}

	private T Call<T>(sbyte cType, string sFunction, string sDetail, T tDefault, Func<SellazaAct7Table, T> pCall)
	{
		return Call(sFunction, sDetail, tDefault, () =>
		{
			SellazaAct7Table pTable = GetTable(cType);
			return (pTable != null) ? pCall(pTable) : tDefault;
		});
	}

	private T Call<T>(string sFunction, string sDetail, T tDefault, Func<T> pCall)
	{
		try
		{
			return pCall();
		}
		catch (Exception e)
		{
			LogException(sFunction, sDetail, e);
		}
		return tDefault;
	}

	private void LogException(string sFunction, string sDetail, Exception e)
	{
		Module1.SellazaErrorLogWrite("Exception: SellazaAct7Framework::" + sFunction, null);
		if (sDetail != null)
		{
			Module1.SellazaErrorLogWrite("Parameter: " + sDetail, null);
		}
		Module1.SellazaErrorLogWrite(e.ToString(), e);
	}
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Act.Framework.Histories;
using LanroZo;

/// <summary>
/// The history table's cursor over the histories of a parent record: a contact (Sort with its id), or a
/// company, group or opportunity (Sort by parent).
/// </summary>
internal partial class SellazaAct7HistoryTable
{
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Sort(string sContactId, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		return Sort((sbyte)'C', sContactId, sField, bAscending);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Sort(sbyte cParentType, string sData, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		HistoryFieldDescriptor pField = m_pActFW.Histories.GetFieldDescriptor(sField);
		CreateSort(pField, sField, bAscending);
		HistorySortCriteria[] pSort = { new HistorySortCriteria(pField, bAscending ? ListSortDirection.Ascending : ListSortDirection.Descending) };
		return RetrieveByParent(m_pHistories, cParentType, sData, pSort);
	}

	public override ArrayList GetFieldList()
	{
		return GetFieldList(m_pActFW.Histories.GetMutableEntityFieldDescriptors());
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool MoveFirst()
	{
		return MoveToPos(0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool MoveNext()
	{
		return MoveToPos(m_iDBPos + 1);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool MoveToPos(int iPos)
	{
		m_pCurrentHistory = MoveTo(m_pHistories, iPos) as History;
		return m_pCurrentHistory != null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool MoveToRecord(string sId)
	{
		int iPos = IndexOf(m_pHistories, sId);
		return iPos >= 0 && MoveToPos(iPos);
	}

	/// <summary>
	/// Starts a new history; setting HistoryContact creates it for those contacts, and SaveRecord saves it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool AddRecord()
	{
		m_pCurrentHistory = m_pActFW.Histories.CreateHistory();
		m_iDBPos = -1;
		m_bAddingRecord = true;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SaveRecord()
	{
		if (m_pCurrentHistory == null)
		{
			return false;
		}
		m_pCurrentHistory.Update();
		if (m_bAddingRecord)
		{
			m_bAddingRecord = false;
			string sId = m_pCurrentHistory.ID.ToString();
			RefreshTable();
			MoveToRecord(sId);
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool CancelRecord()
	{
		m_bAddingRecord = false;
		RefreshTable();
		return MoveToPos(m_iDBPos);
	}

	/// <summary>
	/// Deletes a history of the list.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DeleteRecord(string sID, [MarshalAs(UnmanagedType.U1)] bool bDeleteChildren)
	{
		int iPos = IndexOf(m_pHistories, sID);
		if (iPos < 0)
		{
			return false;
		}
		((History)m_pHistories.GetItem(iPos)).Delete();
		return RefreshTable();
	}

	/// <summary>
	/// Reads the histories of the parent again, sorted as before.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool RefreshTable()
	{
		return m_sParentId != null && Sort(m_cParentType, m_sParentId, m_sSortField, m_bSortAscending);
	}

	protected string GetHistoryTypeText()
	{
		HistoryType pType = m_pCurrentHistory.HistoryType;
		return (pType != null) ? pType.Name : "";
	}

	protected string GetHistoryContacts()
	{
		return GetHistoryLinks('C');
	}

	protected string GetHistoryCompanies()
	{
		return GetHistoryLinks('Y');
	}

	protected string GetHistoryOpportunities()
	{
		return GetHistoryLinks('O');
	}

	protected string GetHistoryGroups()
	{
		return GetHistoryLinks('G');
	}

	/// <summary>
	/// The tab-separated ids of the records of one type the current history is linked to.
	/// </summary>
	private string GetHistoryLinks(char cType)
	{
		ListManager pList = new ListManager(m_pActFW, cType);
		pList.RetrieveListByHistory(m_pCurrentHistory);
		return JoinIds(pList);
	}
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Act.Framework.Notes;
using Act.Framework.MutableEntities;

/// <summary>
/// The note table's cursor over the notes of a parent record: a contact (Sort with its id), or a company,
/// group or opportunity (Sort by parent).
/// </summary>
internal partial class SellazaAct7NoteTable
{
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Sort(string sContactId, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		return Sort((sbyte)'C', sContactId, sField, bAscending);
	}

	/// <summary>
	/// Notes are listed only under a parent, so without one there is nothing to sort.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Sort(string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		return m_sParentId != null && Sort(m_cParentType, m_sParentId, sField, bAscending);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Sort(sbyte cParentType, string sData, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
	{
		NoteFieldDescriptor pField = m_pActFW.Notes.GetFieldDescriptor(sField);
		CreateSort(pField, sField, bAscending);
		NoteSortCriteria[] pSort = { new NoteSortCriteria(pField, bAscending ? ListSortDirection.Ascending : ListSortDirection.Descending) };
		return RetrieveByParent(m_pNotes, cParentType, sData, pSort);
	}

	public override ArrayList GetFieldList()
	{
		return GetFieldList(m_pActFW.Notes.GetMutableEntityFieldDescriptors());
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
		m_pCurrentNote = MoveTo(m_pNotes, iPos) as Note;
		return m_pCurrentNote != null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool MoveToRecord(string sId)
	{
		int iPos = IndexOf(m_pNotes, sId);
		return iPos >= 0 && MoveToPos(iPos);
	}

	/// <summary>
	/// Besides the note fields: NOTEID (or UNIQUEID), the tab-separated ids of the note's contacts
	/// (NOTECONTACTS), companies (NOTECOMPANIES) and groups (NOTEGROUPS), and the attachment's fields.
	/// </summary>
	public override string GetFieldAsString(string sFieldName)
	{
		if (m_pCurrentNote == null || sFieldName == null)
		{
			return "";
		}
		switch (sFieldName.ToUpper())
		{
			case "NOTEID":
			case "UNIQUEID":
				return m_pCurrentNote.ID.ToString();
			case "NOTECONTACTS":
				return GetNoteContacts();
			case "NOTECOMPANIES":
				return GetNoteCompanies();
			case "NOTEGROUPS":
				return GetNoteGroups();
		}
		if (sFieldName.StartsWith("ATTACHMENT"))
		{
			return GetAttachmentFieldAsString(sFieldName, m_pCurrentNote.Attachment);
		}
		return InternalGetFieldAsString(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote);
	}

	/// <summary>
	/// Starts a new note; setting NoteContacts creates it for those contacts, and SaveRecord saves it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool AddRecord()
	{
		m_pCurrentNote = m_pActFW.Notes.CreateNote();
		m_iDBPos = -1;
		m_bAddingRecord = true;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SaveRecord()
	{
		if (m_pCurrentNote == null)
		{
			return false;
		}
		m_pCurrentNote.Update();
		if (m_bAddingRecord)
		{
			m_bAddingRecord = false;
			string sId = m_pCurrentNote.ID.ToString();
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
	/// Deletes a note of the list.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DeleteRecord(string sID, [MarshalAs(UnmanagedType.U1)] bool bDeleteChildren)
	{
		int iPos = IndexOf(m_pNotes, sID);
		if (iPos < 0)
		{
			return false;
		}
		((Note)m_pNotes.GetItem(iPos)).Delete();
		return RefreshTable();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool RefreshTable()
	{
		return Sort(m_sSortField, m_bSortAscending);
	}
}

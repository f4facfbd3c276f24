/*
 * Presents the current note of the framework's note list through the table's typed field getters
 * and setters; SellazaAct7FW also builds one instance as its memo table by setting m_bIsMemo.
 * Names not handled here go to the base class through m_pActFW.Notes.GetFieldDescriptor with
 * m_pCurrentNote, so a note must be current before a getter or SetField is called. Helpers read
 * the contact, company and group links as tab-separated ID lists. Setting NoteContacts while
 * m_bAddingRecord is set creates the note itself and repositions the table on it.
 */
using System;
using System.Runtime.InteropServices;
using Act.Framework;
using LanroZo;

using Act.Framework.Notes;		// for Note and NoteType
using Act.Framework.SupplementalFiles;		// for SupplementalFileManger and Attachment

internal partial class SellazaAct7NoteTable: SellazaAct7Table
{
	/// <summary>
	/// SellazaAct7FW sets this to true for its memo table after construction; the framework
	/// constructor here starts it at false.
	/// </summary>
	public bool m_bIsMemo;
	protected ListManager m_pNotes = null;
	protected Note m_pCurrentNote = null;
	/// <summary>
	/// Starts as true and changes only through SetFlag with "SEPARATEMEMOS".
	/// </summary>
	protected bool m_bSeparateMemos = true;
	//*********
	// Class constructors
	public SellazaAct7NoteTable(ActFramework pActFW): base(pActFW)
  {
		m_pNotes = new ListManager(pActFW, 'N');
		m_bIsMemo = false;
	}
	public SellazaAct7NoteTable()
  {
	}
	//*********
	[return: MarshalAs(UnmanagedType.U1)]
	protected bool SetNoteContacts(string sContactIds)
  {
		// Follows the same steps as the history table's contact setter: trailing tabs are trimmed,
		// an empty list returns false, and each piece must parse as a GUID. A new note always gets
		// the Notepad type, an empty regarding text and the current time.
		ListManager mgrContactList = new ListManager (m_pActFW, 'C');

		sContactIds = sContactIds.TrimEnd ('\t');
		if (sContactIds.Equals (""))
    {
  		return false;
    }

		string [] arrContactIds = sContactIds.Split ('\t');
		Guid [] gContactIds = new Guid [arrContactIds.Length];
		for (int i = 0; i < arrContactIds.Length; i++)
    {
			gContactIds [i] = new Guid (arrContactIds [i]);
    }

		mgrContactList.RetrieveListByID (gContactIds);
		mgrContactList.SetNoteContactList (m_pCurrentNote);

		if (m_bAddingRecord == true)
    {
			// the note was not created, so do it now
			NoteType nt = new NoteType (SystemNoteType.Notepad);
			string sRegarding = "";
			DateTime dtDate = DateTime.Now;
			Note note = mgrContactList.CreateNoteWithContacts (nt, sRegarding, dtDate, false);
			m_pCurrentNote = note;
			m_pCurrentNote.Update ();

			// The ID is read before Sort reorders the records, so MoveToRecord can return to the
			// new note.
			string sCurrentID = m_pCurrentNote.ID.ToString();
			Sort (gContactIds[0].ToString(), m_sSortField, m_bSortAscending);
			MoveToRecord (sCurrentID);
		}
		// End if

		return true;
	}
  
	protected string GetNoteContacts()
  {
		// Joins the ID of each linked contact with tabs and adds no trailing tab: two contacts
		// give "id1\tid2", and none gives "".
		string sContacts = "";
		ListManager mgrContacts = new ListManager (m_pActFW, 'C');
		mgrContacts.RetrieveListByNote (m_pCurrentNote);

		for (int i = 0, n = mgrContacts.Count; i < n; ++i)
    {
			object contact = mgrContacts.GetItem (i);

			if (!sContacts.Equals(""))
      {
				sContacts += "\t";
      }
			sContacts += ((Act.Framework.MutableEntities.MutableEntity) contact).ID;
			}

		return sContacts;
	}
  
	protected string GetNoteCompanies()
  {
		// Builds the same tab-joined ID list as GetNoteContacts, for the companies linked to the
		// current note.
		string strCompanies = "";
		ListManager mgrCompanies = new ListManager (m_pActFW, 'Y');
		mgrCompanies.RetrieveListByNote (m_pCurrentNote);

		for (int i = 0, n = mgrCompanies.Count; i < n; ++i)
		{
			object company = mgrCompanies.GetItem (i);

			if (!strCompanies.Equals(""))
			{
				strCompanies += "\t";
			}
			strCompanies += ((Act.Framework.MutableEntities.MutableEntity) company).ID;
			}

		return strCompanies;
	}
  
	protected string GetNoteGroups()
  {
		// Builds the same tab-joined ID list as GetNoteContacts, for the groups linked to the
		// current note.
		string strGroups = "";
		ListManager mgrGroups = new ListManager (m_pActFW, 'G');
		mgrGroups.RetrieveListByNote (m_pCurrentNote);

		for (int i = 0, n = mgrGroups.Count; i < n; ++i)
    {
			object group = mgrGroups.GetItem (i);

			if (!strGroups.Equals(""))
      {
				strGroups += "\t";
      }
			strGroups += ((Act.Framework.MutableEntities.MutableEntity) group).ID;
    }

		return strGroups;
	}
	//*********
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Open()
  {
		return true;
	}
  
	public override int GetCount()
  {
		Module1.SellazaLogWrite ("SellazaAct7NoteTable::GetCount()");
		// Logs on every call; -1 marks a table built without a framework, where m_pNotes is null.
		int iCount = -1;
		if (m_pNotes != null)
    {
			iCount = m_pNotes.Count;
    }

		return iCount;
	}
  
	public override int GetPos()
  {
		return m_iDBPos;
	}
  
	public override DateTime GetFieldAsDate(string sFieldName)
  {
		// A null name returns 1900-01-01 at midnight; the ATTACHMENT prefix test is case-sensitive
		// and nothing is caught.
		DateTime dtResult = new DateTime(1900, 1, 1, 0, 0, 0);
    if(sFieldName == null) 
    {
    }
    else if(sFieldName.StartsWith("ATTACHMENT"))
    {
      dtResult = GetAttachmentFieldAsDate(sFieldName, m_pCurrentNote.Attachment);
    }
    else
    {
		  // all of these should be valid
		  dtResult = base.InternalGetFieldAsDate(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote);
    }
		return dtResult;
	}
  
	public override int GetFieldAsInt(string sFieldName)
  {
		int iResult = 0;
    if(sFieldName == null) 
    {
      //do nothing
    }
    else if(sFieldName.Equals("NOTETYPEID"))
    {
			// "NOTETYPEID" must match exactly in upper case and is read straight from the note.
			iResult = m_pCurrentNote.NoteTypeID;
    }
    else if(sFieldName.StartsWith("ATTACHMENT"))
    {
      iResult = GetAttachmentFieldAsInt(sFieldName, m_pCurrentNote.Attachment);
    }
    else
    {
		  iResult = InternalGetFieldAsInt (m_pActFW.Notes.GetFieldDescriptor (sFieldName), m_pCurrentNote);
    }

		return iResult;
	}
  
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool GetFieldAsBool(string sFieldName)
  {
		bool bResult = false;
    if(sFieldName == null) 
    {
    }
    else if(sFieldName.StartsWith("ATTACHMENT"))
    {
      bResult = GetAttachmentFieldAsBool(sFieldName, m_pCurrentNote.Attachment);
    }
    else
    {
		  bResult = InternalGetFieldAsBool(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote);
    }

		return bResult;
	}

	public override double GetFieldAsDouble(string sFieldName)
  {
		double dResult = 0;

		try
    {
      // A null name throws on this line and is caught below, so it yields 0.
      if(sFieldName.StartsWith("ATTACHMENT"))
      {
 			  dResult = GetAttachmentFieldAsDouble(sFieldName, m_pCurrentNote.Attachment);
      }
      else
      {
			//should all be valid
			dResult = base.InternalGetFieldAsDouble (m_pActFW.Notes.GetFieldDescriptor (sFieldName), m_pCurrentNote);
      }
		}
		catch(Exception e)
    {
			Module1.SellazaErrorLogWrite("Exception: SellazaAct7NoteTable::GetFieldAsDouble(String)", null);
			Module1.SellazaErrorLogWrite (e.ToString(), e);
		}

		return dResult;
	}
  
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetField(string sFieldName, ValueType bValue)
  {
	  return base.InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, bValue);
	}
  
	[return: MarshalAs(UnmanagedType.U1)]
  public override bool SetField(string sFieldName, bool bValue)
  {
    return base.InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, bValue);
  }
  
	[return: MarshalAs(UnmanagedType.U1)]
  public override bool SetField(string sFieldName, int iValue)
  {
    return base.InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, iValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetField(string sFieldName, string sValue)
  {
		// An exact-case match, tested before the log write, so contact updates are not logged by
		// this method.
		if (sFieldName.Equals("NoteContacts"))
    {
			return SetNoteContacts(sValue);
    }

		Module1.SellazaLogWrite("SellazaAct7NoteTable::SetField(" + sFieldName + ", " + sValue + ")");

		return InternalSetField(m_pActFW.Notes.GetFieldDescriptor(sFieldName), m_pCurrentNote, sValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool EditRecord()
  {
		return (true);
	}
  
	public override string FixFieldType(string sFieldName, string sFieldType)
  {
		const string ST_STRING = "5";
		const string ST_INT = "1";

		// Names match case-sensitively; any name not listed keeps its incoming type code.
		if (sFieldName.Equals("EDITUSERID"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("MANAGEUSERID"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("CREATEUSERID"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals ("NOTETEXT"))
    {
			sFieldType = ST_STRING;
		}

		return (sFieldType);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetFlag(string sFlag, [MarshalAs(UnmanagedType.U1)]bool bValue)
  {
		Module1.SellazaLogWrite("SetFlag(" + sFlag + ", " + bValue + ")");

		// override may be needed for "SeparateMemos" flag
		if (sFlag.Equals("SEPARATEMEMOS"))
    {
			// Only the exact upper-case "SEPARATEMEMOS" updates the local field, and the flag is
			// passed to the base class either way.
			m_bSeparateMemos = bValue;
    }

		return base.SetFlag(sFlag, (bool) bValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetAttachment(string sFileName, string sDisplayName)
  {
		if (m_pCurrentNote != null)
    {
			// Uses the same attach-or-delete rule as the history table, but creates the attachment
			// with AttachmentMate.None.
			if ((sFileName != null) && (sDisplayName != null) && (sFileName.Length != 0) && (sDisplayName.Length != 0))
      {
				Module1.SellazaLogWrite("SellazaAct7NoteTable::SetAttachment() setting attachment");
				m_pCurrentNote.Attachment = m_pActFW.SupplementalFileManager.CreateAttachment(AttachmentMate.None, sFileName,
					sDisplayName, false);

			}
      else
      {
				Module1.SellazaLogWrite("SellazaAct7NoteTable::SetAttachment() deleting attachment");
				m_pActFW.SupplementalFileManager.DeleteAttachment(m_pCurrentNote.Attachment, null);
			}
		}

		// Reports false in every path, whether an attachment was set, deleted or there was no
		// current note.
		return false;
	}
}

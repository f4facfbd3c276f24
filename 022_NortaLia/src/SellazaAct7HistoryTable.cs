/*
 * Presents the current history record of the framework's history list through the table's typed
 * field getters and SetField overloads. Some names, such as contacts, companies, groups,
 * attachment fields and plain-text details, are resolved here by name. Every other name goes to
 * the base class through m_pActFW.Histories.GetFieldDescriptor together with m_pCurrentHistory, so
 * a record must be current before a getter or setter is called. Writing contacts while
 * m_bAddingRecord is set creates the history itself, makes it current and repositions the table on
 * it.
 */
using System;
using System.Runtime.InteropServices;
using Act.Framework;
using Act.Framework.MutableEntities;	// for MutableEntity
using Act.Framework.Histories;	// for HistoryType, History
using LanroZo;

using Act.Framework.SupplementalFiles;		// for AttachmentMate and Attachment

internal partial class SellazaAct7HistoryTable: SellazaAct7Table
{
	/// <summary>
	/// History list whose Count drives GetCount; it stays null when the parameterless constructor
	/// is used.
	/// </summary>
	protected ListManager m_pHistories = null;
	/// <summary>
	/// Record that every field getter, SetField and SetAttachment act on; SetHistoryContacts
	/// replaces it when it creates a new history.
	/// </summary>
	protected History m_pCurrentHistory = null;
	//*********
	// Class constructors
	public SellazaAct7HistoryTable(ActFramework pActFW): base(pActFW)
  {
		m_pHistories = new ListManager(pActFW, 'H');
	}

	public SellazaAct7HistoryTable()
  {
	}
	//*********
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Open()
  {
		// Opening does no work here and always reports success.
		return (true);
	}

	[return: MarshalAs(UnmanagedType.U1)] 
	public override bool Sort(string sField, [MarshalAs(UnmanagedType.U1)]bool bAscending)
  {
		// Sorting by a single field is not done by this override; it always reports failure.
		return false;
	}
  
	public override int GetCount()
  {
		// -1 marks a table built without a framework, where m_pHistories is null, as distinct from
		// an empty list, which gives 0.
		int iCount = -1;
		if (m_pHistories != null)
    {
			iCount = m_pHistories.Count;
    }

		return iCount;
	}
  
	public override int GetPos()
  {
		return (m_iDBPos);
	}

	public override string GetFieldAsString(string sFieldName)
  {
		string sResult = "";

		try
    {
			if (sFieldName != null)
      {
				// Names are compared ignoring case, and any of the ID aliases returns the record's
				// ID as text. A null name skips every branch and returns "".
				if (sFieldName.Equals("HistoryID", StringComparison.OrdinalIgnoreCase)
          || sFieldName.Equals("HISTORYID", StringComparison.OrdinalIgnoreCase)
          || sFieldName.Equals("UNIQUEID", StringComparison.OrdinalIgnoreCase))
        {
					sResult = m_pCurrentHistory.ID.ToString();
        }
				else if (sFieldName.Equals("HISTORYTYPETEXT", StringComparison.OrdinalIgnoreCase))
        {
					sResult = GetHistoryTypeText();
        }
				else if (sFieldName.Equals("ACTIVITYCLEAREDID", StringComparison.OrdinalIgnoreCase))
        {
					sResult = m_pCurrentHistory.ActivityClearedId.ToString();
        }
				else if (sFieldName.Equals("CREATEUSERID", StringComparison.OrdinalIgnoreCase))
        {
					sResult = m_pCurrentHistory.CreateUserID.ToString();
        }
				else if (sFieldName.Equals("HISTORYCONTACTS", StringComparison.OrdinalIgnoreCase)
          || sFieldName.Equals("CONTACTS", StringComparison.OrdinalIgnoreCase))
        {
					sResult = GetHistoryContacts();
        }
				else if (sFieldName.Equals("HISTORYCONTACT", StringComparison.OrdinalIgnoreCase)
          || sFieldName.Equals("CONTACT", StringComparison.OrdinalIgnoreCase))
        {
					// Singular names return only the first entry of the tab-separated list that
					// the plural name yields, through Module1.GetNItemsFromList with a count of 1.
					sResult = Module1.GetNItemsFromList(GetHistoryContacts(), 1);
        }
				else if (sFieldName.Equals("HISTORYCOMPANIES", StringComparison.OrdinalIgnoreCase)
          || sFieldName.Equals("COMPANIES", StringComparison.OrdinalIgnoreCase))
        {
					sResult = GetHistoryCompanies();
        }
				else if (sFieldName.Equals("HISTORYOPPORTUNITIES", StringComparison.OrdinalIgnoreCase))
        {
					sResult = GetHistoryOpportunities();
        }
				else if (sFieldName.Equals("HISTORYGROUPS", StringComparison.OrdinalIgnoreCase) 
              || sFieldName.Equals("GROUPS", StringComparison.OrdinalIgnoreCase))
        {
					sResult = GetHistoryGroups();
        }
				else if (sFieldName.StartsWith("ATTACHMENT", StringComparison.OrdinalIgnoreCase))
        {
					// Tested after the exact names, so any other name that begins with ATTACHMENT,
					// in any case, goes to the attachment reader with the current record's
					// attachment.
					sResult = GetAttachmentFieldAsString(sFieldName, m_pCurrentHistory.Attachment);
        }
				else if (sFieldName.Equals("DETAILS_NO_RTF", StringComparison.OrdinalIgnoreCase))
        {
					// The record's RTF details go through Module1.StripRtf to give a plain-text
					// copy.
					sResult = Module1.StripRtf(m_pCurrentHistory.Details);
        }
				else if (sFieldName.Equals("HISTORYCOMPANY", StringComparison.OrdinalIgnoreCase) 
              || sFieldName.Equals("COMPANY", StringComparison.OrdinalIgnoreCase))
        {
					sResult = Module1.GetNItemsFromList(GetHistoryCompanies (), 1);
        }
				else if (sFieldName.Equals("HISTORYGROUP", StringComparison.OrdinalIgnoreCase) 
              || sFieldName.Equals("GROUP", StringComparison.OrdinalIgnoreCase))
        {
					sResult = Module1.GetNItemsFromList(GetHistoryGroups (), 1);
        }
				else
				{
					// all of these should be valid
					sResult = base.InternalGetFieldAsString (m_pActFW.Histories.GetFieldDescriptor (sFieldName), m_pCurrentHistory);
				} // End if
			} // End if
		}
		catch(Exception e)
    {
			// Any failure, including a null current history, is logged with the field name and
			// swallowed, so the caller gets "" instead of an exception.
			Module1.SellazaErrorLogWrite("Exception: SellazaAct7HistoryTable::GetFieldAsString(String)", null);
			Module1.SellazaErrorLogWrite (e.ToString(), e);
			Module1.SellazaErrorLogWrite ("GetFieldAsString(" + sFieldName + ")", null);
		}

		return (sResult);
	}
  
	public override DateTime GetFieldAsDate(string sFieldName)
  {
		// A null name returns 1900-01-01 at midnight. Unlike GetFieldAsString, the ATTACHMENT
		// prefix test here is case-sensitive and nothing is caught, so failures reach the caller.
		DateTime dtResult = new DateTime(1900, 1, 1, 0, 0, 0);
    if(sFieldName == null) 
    {
    }
    else if(sFieldName.StartsWith("ATTACHMENT"))
    {
      dtResult = GetAttachmentFieldAsDate(sFieldName, m_pCurrentHistory.Attachment);
    }
    else
    {
		  // all of these should be valid
		  dtResult = base.InternalGetFieldAsDate(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory);
    }
		return dtResult;
	}
  
	public override int GetFieldAsInt(string sFieldName)
  {
		// "HISTORYTYPEID" must match exactly in upper case; that ID is read straight from the
		// record instead of through a descriptor.
		int iResult = 0;
    if(sFieldName == null) 
    {
      //do nothing
    }
    else if(sFieldName.Equals("HISTORYTYPEID"))
    {
			iResult = m_pCurrentHistory.HistoryTypeID;
    }
    else if(sFieldName.StartsWith("ATTACHMENT"))
    {
      iResult = GetAttachmentFieldAsInt(sFieldName, m_pCurrentHistory.Attachment);
    }
    else
    {
		  iResult = InternalGetFieldAsInt (m_pActFW.Histories.GetFieldDescriptor (sFieldName), m_pCurrentHistory);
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
      bResult = GetAttachmentFieldAsBool(sFieldName, m_pCurrentHistory.Attachment);
    }
    else
    {
		  bResult = InternalGetFieldAsBool(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory);
    }
		return bResult;
	}

	public override double GetFieldAsDouble(string sFieldName)
  {
		double dResult = 0;

		try
    {
      // A null name throws on this line and is caught below, so it yields 0 like any other
      // failure.
      if(sFieldName.StartsWith("ATTACHMENT"))
      {
 			  dResult = GetAttachmentFieldAsDouble(sFieldName, m_pCurrentHistory.Attachment);
      }
      else
      {
			//should all be valid
			  dResult = base.InternalGetFieldAsDouble (m_pActFW.Histories.GetFieldDescriptor (sFieldName), m_pCurrentHistory);
      }
		}
		catch(Exception e)
    {
			Module1.SellazaErrorLogWrite("Exception: SellazaAct7HistoryTable::GetFieldAsDouble(String)", null);
			Module1.SellazaErrorLogWrite (e.ToString(), e);
		}

		return dResult;
	}
  
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetField(string sFieldName, ValueType dValue)
  {
		// The log line unboxes dValue as a double, so a boxed value of any other type throws
		// InvalidCastException before anything is written.
		Module1.SellazaLogWrite ("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + (double) dValue + ")");

		return InternalSetField(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, dValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetField(string sFieldName, bool bValue)
  {
		Module1.SellazaLogWrite ("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + (bool) bValue + ")");

  	return InternalSetField(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, bValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetField(string sFieldName, int iValue)
  {
		Module1.SellazaLogWrite ("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + iValue + ")");

		// The match ignores case. The value is converted to SystemHistoryType and stored as
		// the history type rather than written through a field descriptor.
		if (sFieldName.Equals("HistoryTypeID", StringComparison.OrdinalIgnoreCase))		// this is not a standard field
    {
			// Enum.ToObject does not check that iValue matches a defined SystemHistoryType member,
			// so any integer is stored and true is returned.
			m_pCurrentHistory.HistoryType = new HistoryType ((SystemHistoryType) Enum.ToObject (typeof (SystemHistoryType), iValue));
			return true;
    }

		return InternalSetField(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, iValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetField(string sFieldName, string sValue)
  {
		Module1.SellazaLogWrite ("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + sValue + ")");

		// Matched ignoring case; contact IDs take their own path because they set links instead of
		// a field, and they may create the record.
		if (sFieldName.Equals("HistoryContact", StringComparison.OrdinalIgnoreCase))
    {
			return (SetHistoryContacts(sValue));
    }

		return InternalSetField(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, sValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool EditRecord()
  {
		Module1.SellazaLogWrite ("SellazaAct7HistoryTable::EditRecord()");

		// Only logs; field writes go straight to m_pCurrentHistory through SetField, so this
		// always reports success.
		return true;
	}

	public override string FixFieldType(string sFieldName, string sFieldType)
  {
		const string ST_STRING = "5";
		const string ST_INT = "1";
		const string ST_HIST_TYPE_ID = "7";

		// Names match case-sensitively; each listed name gets its type code replaced, and every
		// other name returns sFieldType unchanged.
		if (sFieldName.Equals("CREATEUSERID"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("EDITUSERID"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("MANAGEUSERID"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("ATTACHMENTFILESIZEDISPLAY"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("ATTACHMENTFILESIZE"))
    {
			sFieldType = ST_INT;
		}
    else if (sFieldName.Equals("DETAILS"))
    {
			sFieldType = ST_STRING;
		}
    else if (sFieldName.Equals("REGARDINGANDDETAILS"))
    {
			sFieldType = ST_STRING;
		}
    else if (sFieldName.Equals("HISTORYTYPEID"))
    {
			sFieldType = ST_HIST_TYPE_ID;
		}
		return (sFieldType);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetFlag(string sFlag, [MarshalAs(UnmanagedType.U1)]bool bValue)
  {
		return base.SetFlag(sFlag, (bool) bValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetAttachment(string sFileName, string sDisplayName)
  {
		if (m_pCurrentHistory != null)
    {
			// Both names must be non-null and non-empty to attach a file; anything else, such as
			// an empty display name, deletes the current attachment instead.
			if ((sFileName != null) && (sDisplayName != null) && (sFileName.Length != 0) && (sDisplayName.Length != 0))
      {
				Module1.SellazaLogWrite("SellazaAct7HistoryTable::SetAttachment() setting attachment");
				m_pCurrentHistory.Attachment = m_pActFW.SupplementalFileManager.CreateAttachment(AttachmentMate.History, sFileName,
					sDisplayName, false);
			}
      else
      {
				Module1.SellazaLogWrite("SellazaAct7HistoryTable::SetAttachment() deleting attachment");
				m_pActFW.SupplementalFileManager.DeleteAttachment(m_pCurrentHistory.Attachment, null);
			}
		}

		// Reports false in every path, including after an attachment was set or deleted.
		return false;
	}
  
	[return: MarshalAs(UnmanagedType.U1)]
	protected bool SetHistoryContacts(string sContactIds)
  {
		// Links the tab-separated contact GUIDs to the current history and returns false only when
		// nothing is left after trailing tabs are trimmed. For example, "g1\tg2\t" becomes
		// "g1\tg2" and yields two GUIDs. Each piece must parse as a GUID; an empty piece between
		// two tabs, or any bad text, makes the Guid constructor throw FormatException, which is
		// not caught here.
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
		mgrContactList.SetHistoryContactList (m_pCurrentHistory);

		if (m_bAddingRecord == true)
    {
			// the history was not created, so do it now
			HistoryType ht = new HistoryType (SystemHistoryType.Note);
			// Defaults to the Note type unless a type was already set, for example by
			// SetField("HistoryTypeID", n) before the contacts were written.
			if (m_pCurrentHistory.HistoryType != null)
      {
				ht = m_pCurrentHistory.HistoryType;
      }

			string sRegarding = "";
			DateTime dtDate = DateTime.Now;
			// The new history gets an empty regarding text and the current time, replaces
			// m_pCurrentHistory and is saved by Update.
			History history = mgrContactList.CreateHistoryWithContacts (ht, sRegarding, dtDate, false);
			m_pCurrentHistory = history;
			m_pCurrentHistory.Update ();

			// The ID is taken before re-sorting, because Sort can change the record order;
			// MoveToRecord then finds the new history again by that ID.
			string sCurrentID = m_pCurrentHistory.ID.ToString();
			Sort (gContactIds[0].ToString(), m_sSortField, m_bSortAscending);
			MoveToRecord (sCurrentID);
		}
		// End if

		return true;
	}
}// End of Class

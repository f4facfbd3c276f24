using System;
using System.Collections;
using System.Runtime.InteropServices;

using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Shared.Collections;

namespace NortaLia
{
    /// <summary>
    /// The contact table's cursor: the contacts of the current group (or all), or, for the secondary contact
    /// table, the secondary contacts of the parent contact.
    /// </summary>
    internal partial class SellazaAct7ContactTable
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Open()
        {
            // The secondary table has nothing to list until it is sorted under a parent contact.
            return m_bIsSecondary || Sort(m_sSortField, m_bSortAscending);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Sort(string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
        {
            SortCriteria pSort = CreateSort(GetFieldDescriptor(sField), sField, bAscending);

            if (m_bIsSecondary)
            {
                if (m_pParentContact == null)
                {
                    return false;
                }
                m_pContacts.RetrieveSecondaryContactList(pSort, m_pParentContact);
                return true;
            }
            return m_pContacts.RetrieveList(pSort, null, GetCurrentGroup());
        }

        /// <summary>
        /// Secondary contacts are listed under their parent contact ('C'); other contacts under a company or
        /// a group.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Sort(sbyte cParentType, string sData, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
        {
            if (m_bIsSecondary && cParentType == 'C')
            {
                SetParentContact(GetRecord('C', sData) as Contact);
                return Sort(sField, bAscending);
            }
            return RetrieveByParent(m_pContacts, cParentType, sData, new SortCriteria[] { CreateSort(GetFieldDescriptor(sField), sField, bAscending) });
        }

        /// <summary>
        /// The contact fields, and with bIncludeWebInfo the web links (table WEBINFO) after them.
        /// </summary>
        public ArrayList GetFieldList([MarshalAs(UnmanagedType.U1)] bool bIncludeWebInfo)
        {
            ArrayList pList = GetFieldList(m_pActFW.Contacts.GetContactFieldDescriptors());
            ArrayList pWebInfo = bIncludeWebInfo ? GetWebInfoList() : null;
            if (pWebInfo != null)
            {
                pList.AddRange(pWebInfo);
            }
            return pList;
        }

        protected DBFieldDescriptor GetFieldDescriptor(string sFieldName)
        {
            return m_pActFW.Contacts.GetFieldDescriptor(sFieldName);
        }

        public override int GetCount()
        {
            return m_pContacts.Count;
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
            m_pContact = MoveTo(m_pContacts, iPos) as Contact;
            return m_pContact != null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool MoveToRecord(string sId)
        {
            int iPos = IndexOf(m_pContacts, sId);
            return iPos >= 0 && MoveToPos(iPos);
        }

        /// <summary>
        /// Besides the contact fields: CONTACTID (or UNIQUEID), the group names (CLXGROUPS, with dynamic
        /// groups CLXGROUPS_DYNAMIC), WEBINFO (the resolved web links) and phone fields as "+code number".
        /// </summary>
        public override string GetFieldAsString(string sFieldName)
        {
            string sResult = "";

            try
            {
                DBFieldDescriptor pField = GetFieldDescriptor(sFieldName);
                if (m_pContact == null || sFieldName == null)
                {
                }
                else if (sFieldName.Equals("CONTACTID", StringComparison.OrdinalIgnoreCase) || sFieldName.Equals("UNIQUEID", StringComparison.OrdinalIgnoreCase))
                {
                    sResult = m_pContact.ID.ToString();
                }
                else if (sFieldName.Equals("CLXGROUPS", StringComparison.OrdinalIgnoreCase) || sFieldName.Equals("CLXGROUPS_DYNAMIC", StringComparison.OrdinalIgnoreCase))
                {
                    sResult = GetGroupNames(sFieldName.Length > "CLXGROUPS".Length);
                }
                else if (sFieldName.Equals("WEBINFO", StringComparison.OrdinalIgnoreCase))
                {
                    sResult = GetWebInfo();
                }
                else if (pField != null && pField.ACTFieldType == FieldDataType.Phone)
                {
                    sResult = GetPhoneFieldAsString(pField.ColumnName);
                }
                else
                {
                    sResult = InternalGetFieldAsString(pField, m_pContact);
                }
            }
            catch (Exception e)
            {
                Module1.SellazaErrorLogWrite("Exception: SellazaAct7ContactTable::GetFieldAsString(String)", null);
                Module1.SellazaErrorLogWrite(e.ToString(), e);
            }

            return sResult;
        }

        public override DateTime GetFieldAsDate(string sFieldName)
        {
            return InternalGetFieldAsDate(GetFieldDescriptor(sFieldName), m_pContact);
        }

        public override int GetFieldAsInt(string sFieldName)
        {
            return InternalGetFieldAsInt(GetFieldDescriptor(sFieldName), m_pContact);
        }

        /// <summary>
        /// Phone fields take "+code number" text; other fields their text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetField(string sFieldName, string sValue)
        {
            DBFieldDescriptor pField = GetFieldDescriptor(sFieldName);

            if (pField != null && pField.ACTFieldType == FieldDataType.Phone && m_pContact != null)
            {
                SetPhoneField(m_pActFW.PhoneManager.GetPhoneNumberFieldDescriptor(pField.TableName + "." + pField.ColumnName), sValue, m_pContact);
                return true;
            }
            return InternalSetField(pField, m_pContact, sValue);
        }

        /// <summary>
        /// Starts a new contact; it is saved by SaveRecord.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddRecord()
        {
            m_pContact = m_pActFW.Contacts.CreateContact();
            m_iDBPos = -1;
            m_bAddingRecord = true;
            return true;
        }

        /// <summary>
        /// Saves the current contact. A new one joins the default group (SetDefaultGroup), and the list is read
        /// again with the cursor on it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SaveRecord()
        {
            if (m_pContact == null)
            {
                return false;
            }
            m_pContact.Update();
            if (m_bAddingRecord)
            {
                m_bAddingRecord = false;
                if (m_gDefaultGroup != null)
                {
                    m_pContacts.HelperAddContactToGroup(m_gDefaultGroup, m_pContact);
                }
                string sId = m_pContact.ID.ToString();
                RefreshTable();
                MoveToRecord(sId);
            }
            return true;
        }

        /// <summary>
        /// Drops a new contact, or the changes to the current one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CancelRecord()
        {
            m_bAddingRecord = false;
            if (m_pContacts.Count >= 0)
            {
                m_pContacts.RefreshData();
            }
            return MoveToPos(m_iDBPos);
        }

        /// <summary>
        /// Deletes the contact, with bDeleteChildren also its notes and histories.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteRecord(string sID, [MarshalAs(UnmanagedType.U1)] bool bDeleteChildren)
        {
            Contact pContact = GetRecord('C', sID) as Contact;
            if (pContact == null)
            {
                return false;
            }
            if (bDeleteChildren)
            {
                foreach (char cChild in new char[] { 'N', 'H' })
                {
                    LanroZo.ListManager pChildren = new LanroZo.ListManager(m_pActFW, cChild);
                    pChildren.RetrieveListByContact(pContact, cChild == 'N' ? (SortCriteria[])new Act.Framework.Notes.NoteSortCriteria[0] : new Act.Framework.Histories.HistorySortCriteria[0]);
                    for (int i = pChildren.Count - 1; i >= 0; i--)
                    {
                        ((Act.Framework.MutableEntities.MutableEntity)pChildren.GetItem(i)).Delete();
                    }
                }
            }
            pContact.Delete();
            return RefreshTable();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool RefreshTable()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }
    }
}

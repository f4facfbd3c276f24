using System;
using System.Collections;

using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Shared.Collections;

namespace NortaLia
{
    /// <summary>
    /// The group table's cursor over all groups.
    /// </summary>
    partial class SellazaAct7GroupTable
    {
        public override bool Open()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }

        public override bool Sort(string sField, bool bAscending)
        {
            return m_pGroups.RetrieveList(CreateSort(GetFieldDescriptor(sField), sField, bAscending), null);
        }

        public override ArrayList GetFieldList()
        {
            return GetFieldList(m_pActFW.Groups.GetGroupFieldDescriptors());
        }

        protected DBFieldDescriptor GetFieldDescriptor(string sFieldName)
        {
            return m_pActFW.Groups.GetFieldDescriptor(sFieldName);
        }

        public override int GetCount()
        {
            return m_pGroups.Count;
        }

        public override bool MoveFirst()
        {
            return MoveToPos(0);
        }

        public override bool MoveNext()
        {
            return MoveToPos(m_iDBPos + 1);
        }

        public override bool MoveToPos(int iPos)
        {
            m_pGroup = MoveTo(m_pGroups, iPos) as Group;
            return m_pGroup != null;
        }

        public override bool MoveToRecord(string sId)
        {
            int iPos = IndexOf(m_pGroups, sId);
            return iPos >= 0 && MoveToPos(iPos);
        }

        /// <summary>
        /// Besides the group fields: GROUPID (or UNIQUEID), and the tab-separated ids of the group's contacts
        /// (GROUPCONTACTS) and opportunities (GROUPOPPORTUNITIES), newest edit first.
        /// </summary>
        public override string GetFieldAsString(string sFieldName)
        {
            if (m_pGroup == null || sFieldName == null)
            {
                return "";
            }
            switch (sFieldName.ToUpper())
            {
                case "GROUPID":
                case "UNIQUEID":
                    return m_pGroup.ID.ToString();
                case "GROUPCONTACTS":
                    return GetGroupContacts();
                case "GROUPOPPORTUNITIES":
                    return GetGroupOpportunities();
            }
            return InternalGetFieldAsString(GetFieldDescriptor(sFieldName), m_pGroup);
        }

        /// <summary>
        /// GROUPCONTACTS takes the tab-separated ids of the group's contacts: the contacts not given leave the
        /// group, the ones given join it.
        /// </summary>
        public override bool SetField(string sFieldName, string sValue)
        {
            if (m_pGroup != null && "GROUPCONTACTS".Equals(sFieldName, StringComparison.OrdinalIgnoreCase))
            {
                string sIds = "\t" + (sValue ?? "").ToLower() + "\t";
                LanroZo.ListManager pMembers = new LanroZo.ListManager(m_pActFW, 'C');
                pMembers.RetrieveListByGroup(m_pGroup, null);
                for (int i = pMembers.Count - 1; i >= 0; i--)
                {
                    Contact pContact = (Contact)pMembers.GetItem(i);
                    if (!sIds.Contains("\t" + pContact.ID + "\t"))
                    {
                        pMembers.HelperRemoveContactFromGroup(m_pGroup, pContact);
                    }
                }
                foreach (string sId in (sValue ?? "").Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Contact pContact = GetRecord('C', sId) as Contact;
                    if (pContact != null && pMembers.IndexOfKey(pContact.ID) < 0)
                    {
                        pMembers.HelperAddContactToGroup(m_pGroup, pContact);
                    }
                }
                return true;
            }
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pGroup, sValue);
        }

        public override bool AddRecord()
        {
            m_pGroup = m_pActFW.Groups.CreateGroup();
            m_iDBPos = -1;
            m_bAddingRecord = true;
            return true;
        }

        public override bool SaveRecord()
        {
            if (m_pGroup == null)
            {
                return false;
            }
            m_pGroup.Update();
            if (m_bAddingRecord)
            {
                m_bAddingRecord = false;
                string sId = m_pGroup.ID.ToString();
                RefreshTable();
                MoveToRecord(sId);
            }
            return true;
        }

        public override bool CancelRecord()
        {
            m_bAddingRecord = false;
            if (m_pGroups.Count >= 0)
            {
                m_pGroups.RefreshData();
            }
            return MoveToPos(m_iDBPos);
        }

        public override bool DeleteRecord(string sID, bool bDeleteChildren)
        {
            Group pGroup = GetRecord('G', sID) as Group;
            if (pGroup == null)
            {
                return false;
            }
            pGroup.Delete();
            return RefreshTable();
        }

        public override bool RefreshTable()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }
    }
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Histories;
using Act.Framework.Users;

using LanroZo;

namespace NortaLia
{
    /// <summary>
    /// The datebook and to-do tables' cursor. Sort lists the activities of the given types (one character a
    /// type id, or a comma-separated list, or "ALL") through a SellazaActivityListSplit: one list a type, and
    /// MoveNext goes on with the next type's list at the end of one. While a record is added, the fields go to
    /// an activity template that SaveRecord saves.
    /// </summary>
    partial class SellazaAct7ActivityTable
    {
        public SellazaAct7ActivityTable(ActFramework pActFW) : base(pActFW)
        {
            m_pActivities = new ListManager(pActFW, 'A');
            m_iRecurDayType = -1;
            m_iRecurDay = -1;
            m_dtStartFilter = new DateTime(1900, 1, 1, 0, 0, 0);
            m_dtEndFilter = new DateTime(1900, 1, 1, 0, 0, 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Open()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }

        /// <summary>
        /// Lists the activities of the types in the STARTFILTER/ENDFILTER range, without cleared ones when the
        /// FILTER_CLEARED flag is set, and reads the first type's list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Sort(string sTypes, string sField, bool bAscending)
        {
            ActivityFieldDescriptor pField = m_pActFW.Activities.GetFieldDescriptor(sField);
            CreateSort(pField, sField, bAscending);
            m_sSortTypes = sTypes;
            ActivitySortCriteria pSort = (pField == null) ? null : new ActivitySortCriteria(pField, bAscending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            IFilterCriteria[] pFilters = m_bFilterCleared
                ? new IFilterCriteria[] { new ActivityComparisonFilterCriteria(m_pActFW.Activities.GetFieldDescriptor("ISCLEARED"), ComparisonFilterCriteria.Operation.IsEqualTo, false) }
                : new IFilterCriteria[0];
            string sTypeList = (sTypes.Equals("ALL") || sTypes.Contains(",")) ? sTypes : string.Join(",", sTypes.ToCharArray());

            m_pActivityListSplit = new SellazaActivityListSplit(pFilters, pSort, sTypeList, m_pActivities, m_pActFW, m_dtStartFilter, m_dtEndFilter);
            if (!m_pActivityListSplit.GetNextList())
            {
                // No list was read, so none is left over from an earlier sort.
                m_pActivities = new ListManager(m_pActFW, 'A');
            }
            return true;
        }

        public override ArrayList GetFieldList()
        {
            return GetFieldList(m_pActFW.Activities.GetMutableEntityFieldDescriptors());
        }

        /// <summary>
        /// The number of activities in the current type's list.
        /// </summary>
        public override int GetCount()
        {
            return m_pActivities.Count;
        }

        /// <summary>
        /// Starts again with the first type's list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool MoveFirst()
        {
            return RefreshTable() && MoveToPos(0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool MoveNext()
        {
            if (MoveToPos(m_iDBPos + 1))
            {
                return true;
            }
            while (m_pActivityListSplit != null && m_pActivityListSplit.GetNextList())
            {
                if (MoveToPos(0))
                {
                    return true;
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool MoveToPos(int iPos)
        {
            m_pActivity = MoveTo(m_pActivities, iPos) as Activity;
            return m_pActivity != null;
        }

        /// <summary>
        /// Looks for the activity in each type's list in turn.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool MoveToRecord(string sId)
        {
            RefreshTable();
            do
            {
                int iPos = IndexOf(m_pActivities, sId);
                if (iPos >= 0)
                {
                    return MoveToPos(iPos);
                }
            }
            while (m_pActivityListSplit.GetNextList());
            return false;
        }

        /// <summary>
        /// Besides the activity fields: ACTIVITYID (or UNIQUEID), the linked contacts' ids (CLXCONTACTLINKS or
        /// ACTIVITYCONTACTS), the group names (CLXGROUPS), the exception dates (EXCEPTIONDATES: cleared, deleted
        /// and status dates), ALARMCLEAREDDATES and the attachment's fields.
        /// </summary>
        public override string GetFieldAsString(string sFieldName)
        {
            Activity pActivity = m_bAddingRecord ? m_pActivityTemplate : m_pActivity;
            if (pActivity == null || sFieldName == null)
            {
                return "";
            }
            switch (sFieldName)
            {
                case "ACTIVITYID":
                case "UNIQUEID":
                    return pActivity.ActivityId.ToString();
                case "CLXCONTACTLINKS":
                case "ACTIVITYCONTACTS":
                    return GetLinkedContactIds();
                case "CLXGROUPS":
                    return GetGroupNames();
                case "EXCEPTIONDATES":
                    return string.Join("\t", new string[] { GetClearedDates(), GetDeletedDates(), GetStatusExceptionDates() }.Where(s => s.Length > 0).ToArray());
                case "ALARMCLEAREDDATES":
                    return GetAlarmClearedDates();
            }
            if (sFieldName.StartsWith("ATTACHMENT"))
            {
                return GetAttachmentFieldAsString(sFieldName, pActivity.Attachment);
            }
            return InternalGetFieldAsString(m_pActFW.Activities.GetFieldDescriptor(sFieldName), pActivity);
        }

        public override DateTime GetFieldAsDate(string sFieldName)
        {
            return InternalGetFieldAsDate(m_pActFW.Activities.GetFieldDescriptor(sFieldName), m_bAddingRecord ? m_pActivityTemplate : m_pActivity);
        }

        public override int GetFieldAsInt(string sFieldName)
        {
            return InternalGetFieldAsInt(m_pActFW.Activities.GetFieldDescriptor(sFieldName), m_bAddingRecord ? m_pActivityTemplate : m_pActivity);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetFieldAsBool(string sFieldName)
        {
            return InternalGetFieldAsBool(m_pActFW.Activities.GetFieldDescriptor(sFieldName), m_bAddingRecord ? m_pActivityTemplate : m_pActivity);
        }

        /// <summary>
        /// RECURDAYTYPE and RECURDAY are kept and applied together when the record is saved.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetField(string sFieldName, int iValue)
        {
            if ("RECURDAYTYPE".Equals(sFieldName))
            {
                m_iRecurDayType = iValue;
                return true;
            }
            if ("RECURDAY".Equals(sFieldName))
            {
                m_iRecurDay = iValue;
                return true;
            }
            return SetField(sFieldName, (ValueType)iValue);
        }

        /// <summary>
        /// Starts a new activity for the current user; its fields go to the template until SaveRecord.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddRecord()
        {
            m_pActivityTemplate = m_pActFW.Activities.CreateActivity(null, DateTime.Now, DateTime.Now, m_pActFW.CurrentUser.ID);
            m_iRecurDayType = -1;
            m_iRecurDay = -1;
            m_bAddingRecord = true;
            return true;
        }

        /// <summary>
        /// Saves the new activity, and moves to it (found by its template's times and regarding), or saves the
        /// current one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SaveRecord()
        {
            if (m_bAddingRecord)
            {
                UpdateDayAndDayType();
                m_pActivityTemplate.Update();
                m_bAddingRecord = false;
                RefreshTable();
                return FindRecordByTemplate(m_pActivityTemplate) || MoveToRecord(m_pActivityTemplate.ActivityId.ToString());
            }
            if (m_pActivity == null)
            {
                return false;
            }
            UpdateDayAndDayType();
            m_pActivity.Update();
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CancelRecord()
        {
            m_bAddingRecord = false;
            m_pActivityTemplate = null;
            return m_pActivity != null && MoveToRecord(m_pActivity.ActivityId.ToString());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteRecord(string sID, bool bDeleteChildren)
        {
            Activity pActivity = GetRecord('A', sID) as Activity;
            if (pActivity == null)
            {
                return false;
            }
            pActivity.Delete();
            return RefreshTable();
        }

        /// <summary>
        /// Clears the activity, and when sCode is the id of a history type records a history of that type for
        /// its contacts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CompleteRecord(string sID, bool bCompleteChildren, string sCode)
        {
            Activity pActivity = GetRecord('A', sID) as Activity;
            if (pActivity == null)
            {
                return false;
            }
            InternalSetField(m_pActFW.Activities.GetFieldDescriptor("ISCLEARED"), pActivity, (ValueType)true);
            pActivity.Update();

            int iType;
            HistoryType pType = int.TryParse(sCode, out iType) ? GetHistoryType(iType) : null;
            if (pType != null)
            {
                m_pActFW.Histories.CreateHistory(pActivity.GetContacts(), pActivity.ActivityId, pType, false, pActivity.StartTime, pActivity.EndTime,
                    pActivity.Regarding, pActivity.Details, null);
            }
            return RefreshTable();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool RefreshTable()
        {
            return Sort(m_sSortTypes, m_sSortField, m_bSortAscending);
        }

        /// <summary>
        /// The ids of the contacts the activity is scheduled with, tab-separated.
        /// </summary>
        protected string GetLinkedContactIds()
        {
            Activity pActivity = m_bAddingRecord ? m_pActivityTemplate : m_pActivity;
            return (pActivity == null) ? null : string.Join("\t", pActivity.GetContacts().Cast<Act.Framework.Contacts.Contact>().Select(c => c.ID.ToString()).ToArray());
        }

        /// <summary>
        /// Schedules the activity with the contacts of the tab-separated ids instead of its current ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool SetContactLinks(string sContactIds)
        {
            Activity pActivity = m_bAddingRecord ? m_pActivityTemplate : m_pActivity;
            Guid[] gIds;
            try
            {
                gIds = (sContactIds ?? "").Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(s => new Guid(s)).ToArray();
            }
            catch (FormatException e)
            {
                Module1.SellazaErrorLogWrite(e.ToString(), e);
                return false;
            }
            if (pActivity == null)
            {
                return false;
            }
            pActivity.SetContacts(m_pActFW.Contacts.GetContactsByID(null, gIds));
            return true;
        }

        /// <summary>
        /// Sets who the activity is scheduled by, from a user's id; false for an id that is no user's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool SetOrganizer(string sUserId)
        {
            User pUser = m_pActFW.Users.Users.FirstOrDefault(u => u.ID.ToString().Equals(sUserId, StringComparison.OrdinalIgnoreCase));
            return pUser != null
                && InternalSetField(m_pActFW.Activities.GetFieldDescriptor("ORGANIZEUSERID"), m_bAddingRecord ? m_pActivityTemplate : m_pActivity, pUser.ID.ToString());
        }

        /// <summary>
        /// Links the activity to the groups of the ";"-separated names instead of its current ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool SetGroupNames(string sNames)
        {
            ArrayList pIds = ConvertGroupNamesToIDList((sNames ?? "").Split(';'));
            Guid[] gIds = pIds.Cast<string>().Select(s => new Guid(s)).ToArray();
            return m_pActivities.HelperSetActivityGroupList(m_bAddingRecord ? m_pActivityTemplate : m_pActivity, gIds);
        }
    }
}

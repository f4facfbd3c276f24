/*
 * Loads and holds framework record lists for one kind of record, chosen by a type code character
 * given at construction: 'A' activities, 'C' contacts, 'N' notes, 'H' histories, 'G' groups, 'g'
 * dynamic group membership, 'O' opportunities, 'Y' companies, 'E' global events, 'P' opportunity
 * products. Each retrieve method switches on that code and stores the fetched list in the matching
 * field. Count, GetItem, the indexer, IndexOfKey, Contains and RefreshData then read that same
 * field, so a retrieve has to come first. The remaining helpers build notes and histories from the
 * held contact list or change group and activity membership through the framework.
 */
using System;
using System.ComponentModel;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Notes;
using Act.Framework.Activities;
using Act.Framework.Opportunities;
using Act.Framework.CustomEntities;

namespace LanroZo
{
    public class ListManager
    {
        /// <summary>
        /// Framework session that every query and create call goes through; it is supplied by the
        /// caller and never replaced.
        /// </summary>
        private ActFramework m_ActFW;

        /// <summary>
        /// One field per record kind, each null until a retrieve for its code runs; only the field
        /// matching m_cType is read by the public accessors.
        /// </summary>
        private Act.Framework.Activities.ActivityList m_aList = null;
        private Act.Framework.Contacts.ContactList m_cList = null;
        private Act.Framework.Notes.NoteList m_nList = null;
        private Act.Framework.Histories.HistoryList m_hList = null;
        private Act.Framework.Groups.GroupList m_gList = null;
        /// <summary>
        /// Filled only by RetrieveListByContact under code 'g', with the dynamic groups a contact
        /// belongs to.
        /// </summary>
        private Act.Framework.Groups.GroupList m_gDynamicList = null;
        private Act.Framework.Opportunities.OpportunityList m_oList = null;
        private Act.Framework.Companies.CompanyList m_yList = null;
        /// <summary>
        /// Holds the global events from GetEventList or instances looked up by ID under code 'E';
        /// it reuses the activity list type.
        /// </summary>
        private Act.Framework.Activities.ActivityList m_eList = null;
        /// <summary>
        /// Filled only by RetrieveListByOpportunity under code 'P'.
        /// </summary>
        private Act.Framework.CustomEntities.CustomEntityList<Act.Framework.Opportunities.OpportunityProduct> m_pList = null;

        /// <summary>
        /// Selects which list field every public method works on. The RetrieveList overloads reset
        /// it to '\0' on a code they do not handle, after which Count and IndexOfKey return -1,
        /// GetItem returns null and Contains and RefreshData return false.
        /// </summary>
        private char m_cType;

        /// <summary>
        /// Any character is accepted here; an unsupported one is only noticed when a retrieve
        /// method fails to match it.
        /// </summary>
        public ListManager(ActFramework ActFW, char cType)
        {
            m_ActFW = ActFW;
            m_cType = cType;
        }
        /// <summary>
        /// With no sort and no filter the per-type defaults apply: activities sort by STARTTIME
        /// ascending and exclude cleared ones, and groups are fetched with a null sort array.
        /// </summary>
        public bool RetrieveList()
        {
            return RetrieveList(null, null);
        }
        public bool RetrieveList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria)
        {
            switch (m_cType)
            {
                case 'A':
                    // Without an explicit range the framework's smallest and largest
                    // small-date-time bounds are passed, so the date window does not narrow the
                    // result.
                    m_aList = GetActivityList(sortCriteria, filterCriteria, null, m_ActFW.Activities.MIN_SMALL_DATE_TIME, m_ActFW.Activities.MAX_SMALL_DATE_TIME);
                    break;
                case 'C':
                    m_cList = GetContactList(sortCriteria, filterCriteria, null);
                    break;
                case 'N':
                    m_nList = GetNoteList(sortCriteria, filterCriteria, null);
                    break;
                case 'H':
                    m_hList = GetHistoryList(sortCriteria, filterCriteria, null);
                    break;
                case 'G':
                    m_gList = GetGroupList(sortCriteria, filterCriteria);
                    break;
                case 'O':
                    m_oList = GetOpportunityList(sortCriteria, filterCriteria, null);
                    break;
                case 'Y':
                    m_yList = GetCompanyList(sortCriteria, filterCriteria, null);
                    break;
                case 'E':
                    // Events ignore sort, filter and group; the whole global event list is
                    // fetched.
                    m_eList = GetEventList();
                    break;
                default:
                    // Codes 'g' and 'P' land here as well, because other methods fill their lists,
                    // so calling RetrieveList on such a manager clears its code.
                    m_cType = '\0';
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Same dispatch as the two-argument overload, but gGroup restricts activities, contacts,
        /// opportunities and companies to that group's records; groups and events ignore it.
        /// </summary>
        public bool RetrieveList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup)
        {
            switch (m_cType)
            {
                case 'A':
                    m_aList = GetActivityList(sortCriteria, filterCriteria, gGroup, m_ActFW.Activities.MIN_SMALL_DATE_TIME, m_ActFW.Activities.MAX_SMALL_DATE_TIME);
                    break;
                case 'C':
                    m_cList = GetContactList(sortCriteria, filterCriteria, gGroup);
                    break;
                case 'N':
                    m_nList = GetNoteList(sortCriteria, filterCriteria, gGroup);
                    break;
                case 'H':
                    m_hList = GetHistoryList(sortCriteria, filterCriteria, gGroup);
                    break;
                case 'G':
                    m_gList = GetGroupList(sortCriteria, filterCriteria);
                    break;
                case 'O':
                    m_oList = GetOpportunityList(sortCriteria, filterCriteria, gGroup);
                    break;
                case 'Y':
                    m_yList = GetCompanyList(sortCriteria, filterCriteria, gGroup);
                    break;
                case 'E':
                    m_eList = GetEventList();
                    break;
                default:
                    m_cType = '\0';
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Only activities take a custom date range. Any other code, valid or not, is cleared to
        /// '\0' and false is returned, and since nothing sets the code again, that instance stays
        /// unusable.
        /// </summary>
        public bool RetrieveList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup, DateTime dtMin, DateTime dtMax)
        {
            switch (m_cType)
            {
                case 'A':
                    m_aList = GetActivityList(sortCriteria, filterCriteria, gGroup, dtMin, dtMax);
                    break;
                default:
                    m_cType = '\0';
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Returns -1 rather than 0 when the list for the current code has not been retrieved or
        /// the code is unknown, so an unloaded list can be told apart from an empty one.
        /// </summary>
        public int Count
        {
            get
            {
                int iCount = -1;
                switch (m_cType)
                {
                    case 'A':
                        if (null != m_aList )
                        {
                            iCount = m_aList.Count;
                        }                        
                        break;
                    case 'C':
                        if (null != m_cList)
                        {
                            iCount = m_cList.Count;
                        }
                        break;
                    case 'H':
                        if (null != m_hList)
                        {
                            iCount = m_hList.Count;
                        }
                        break;
                    case 'N':
                        if (null != m_nList)
                        {
                            iCount = m_nList.Count;
                        }
                        break;
                    case 'G':
                        if (null != m_gList)
                        {
                            iCount = m_gList.Count;
                        }
                        break;
                    case 'g':
                        if (null != m_gDynamicList)
                        {
                            iCount = m_gDynamicList.Count;
                        }
                        break;
                    case 'O':
                        if (null != m_oList)
                        {
                            iCount = m_oList.Count;
                        }
                        break;
                    case 'Y':
                        if (null != m_yList)
                        {
                            iCount = m_yList.Count;
                        }
                        break;    
                    case 'E':
                        if (null != m_eList)
                        {
                            iCount = m_eList.Count;
                        }
                        break;
                    case 'P':
                        if (null != m_pList)
                        {
                            iCount = m_pList.Count;
                        }
                        break;
                }
                return iCount;
            }
        }

        /// <summary>
        /// Any exception thrown while indexing, for example a NullReferenceException when the field
        /// was never retrieved, is caught and turned into null; a code with no case also yields
        /// null.
        /// </summary>
        public object GetItem(int iPos)
        {
            try
            {
                switch (m_cType)
                {
                    case 'A':
                        return m_aList[iPos];
                    case 'C':
                        return m_cList[iPos];
                    case 'H':
                        return m_hList[iPos];
                    case 'N':
                        return m_nList[iPos];
                    case 'G':
                        return m_gList[iPos];
                    case 'g':
                        return m_gDynamicList[iPos];
                    case 'O':
                        return m_oList[iPos];
                    case 'Y':
                        return m_yList[iPos];
                    case 'E':
                        return m_eList[iPos];
                    case 'P':
                        return m_pList[iPos];
                }
            }
            catch (Exception e)
            {
                e.ToString();
                return null;
            }
            return null;
        }
        /// <summary>
        /// Indexer shorthand for GetItem, with the same null result on failure.
        /// </summary>
        public object this[int iPos]
        {
            get
            {
                return GetItem(iPos);
            }
        }
        /// <summary>
        /// Activities, histories, notes and events are searched by a linear scan over their IDs.
        /// Contacts, groups, dynamic groups, opportunities and companies use the list's own
        /// IndexOfKey. 'P' and unknown codes give -1.
        /// </summary>
        public int IndexOfKey(System.Guid gGuid)
        {
            switch (m_cType)
            {
                case 'A':
                    return IndexOfKey_Activity(gGuid);
                case 'C':
                    return IndexOfKey_Contact(gGuid);
                case 'H':
                    return IndexOfKey_History(gGuid);
                case 'N':
                    return IndexOfKey_Note(gGuid);
                case 'G':
                    return IndexOfKey_Group(gGuid);
                case 'g':
                    return IndexOfKey_GroupDynamic(gGuid);
                case 'O':
                    return IndexOfKey_Opportunity(gGuid);
                case 'Y':
                    return IndexOfKey_Company(gGuid);
                case 'E':
                    return IndexOfKey_Event(gGuid);
            }
            return -1;
        }
        /// <summary>
        /// Replaces the current list with the records whose IDs are in guidArray; codes without a
        /// case, including 'g' and 'P', leave every list alone and return false.
        /// </summary>
        public bool RetrieveListByID(System.Guid[] guidArray)
        {
            bool bRC = false;
            switch (m_cType)
            {
                case 'A':
                    bRC = RetrieveListByID_Activity(guidArray);
                    break;
                case 'C':
                    bRC = RetrieveListByID_Contact(guidArray);
                    break;
                case 'H':
                    bRC = RetrieveListByID_Note(guidArray);
                    break;
                case 'N':
                    bRC = RetrieveListByID_History(guidArray);
                    break;
                case 'G':
                    bRC = RetrieveListByID_Group(guidArray);
                    break;
                case 'O':
                    bRC = RetrieveListByID_Opportunity(guidArray);
                    break;
                case 'Y':
                    bRC = RetrieveListByID_Company(guidArray);
                    break;
                case 'E':
                    bRC = RetrieveListByID_Event(guidArray);
                    break;
            }
            return bRC;
        }
        /// <summary>
        /// Re-reads contact, group, dynamic group, opportunity, company and product lists and
        /// returns true. Activity, history, note and event lists are left as they are and false is
        /// returned. The field is called directly, so the list must have been retrieved first.
        /// </summary>
        public bool RefreshData()
        {
            bool bRC = false;
            switch (m_cType)
            {
                case 'A':
                    bRC = false;
                    break;
                case 'C':
                    m_cList.RefreshData();
                    bRC = true;
                    break;
                case 'H':
                    bRC = false;
                    break;
                case 'N':
                    bRC = false;
                    break;
                case 'G':
                    m_gList.RefreshData();
                    bRC = true;
                    break;
                case 'g':
                    m_gDynamicList.RefreshData();
                    bRC = true;
                    break;
                case 'O':
                    m_oList.RefreshData();
                    bRC = true;
                    break;
                case 'Y':
                    m_yList.RefreshData();
                    bRC = true;
                    break;
                case 'E':
                    bRC = false;
                    break;
                case 'P':
                    m_pList.RefreshData();
                    bRC = true;
                    break;
            }
            return bRC;
        }

        /// <summary>
        /// Loads the notes, histories, static groups or dynamic groups linked to one contact; other
        /// codes leave every list untouched and return false.
        /// </summary>
        public bool RetrieveListByContact(Contact cContact, SortCriteria[] sortCriteria)
        {
            bool bRC = false;
            switch (m_cType)
            {
                case 'N':
                    {
                        // The array cast succeeds only if the caller created the array as
                        // NoteSortCriteria[] or passed null; a plain SortCriteria[] throws
                        // InvalidCastException even when every element is a note sort.
                        NoteSortCriteria[] noteSC = (NoteSortCriteria[])sortCriteria;
                        m_nList = m_ActFW.Notes.GetNotes(noteSC, cContact);
                        bRC = true;
                    }
                    break;
                case 'H':
                    {
                        // Same array-type rule as for notes: the caller must pass a
                        // HistorySortCriteria[] instance or null.
                        HistorySortCriteria[] historySC = (HistorySortCriteria[])sortCriteria;
                        m_hList = m_ActFW.Histories.GetHistories(historySC, cContact);
                        bRC = true;
                    }
                    break;
                case 'G':
                    // Static membership only; dynamic groups need the 'g' code.
                    m_gList = m_ActFW.Groups.GetGroupsByStaticContact(cContact, sortCriteria);
                    bRC = true;
                    break;
                case 'g':
                    m_gDynamicList = m_ActFW.Groups.GetContactDynamicGroupMembership(cContact, sortCriteria);
                    bRC = true;
                    break;
            }
            return bRC;
        }
        /// <summary>
        /// Company counterpart of RetrieveListByContact: notes and histories are fetched with
        /// Direct aggregation, and contacts and opportunities come from the company object itself.
        /// The same array-type rule applies to the note and history sorts.
        /// </summary>
        public bool RetrieveListByCompany(Company cCompany, SortCriteria[] sortCriteria)
        {
            bool bRC = false;
            switch (m_cType)
            {
                case 'N':
                    {
                        NoteSortCriteria[] noteSC = (NoteSortCriteria[])sortCriteria;
                        m_nList = m_ActFW.Notes.GetNotes(noteSC, cCompany, Act.Framework.ComponentModel.AggregationType.Direct, null, false);
                        bRC = true;
                    }
                    break;
                case 'H':
                    {
                        HistorySortCriteria[] historySC = (HistorySortCriteria[])sortCriteria;
                        m_hList = m_ActFW.Histories.GetHistories(historySC, cCompany, Act.Framework.ComponentModel.AggregationType.Direct, null, false);
                        bRC = true;
                    }
                    break;
                case 'C':
                    m_cList = cCompany.GetContacts(sortCriteria);
                    bRC = true;
                    break;
                case 'O':
                    m_oList = cCompany.GetOpportunities(sortCriteria);
                    bRC = true;
                    break;
            }
            return bRC;
        }
        /// <summary>
        /// Same pattern as RetrieveListByCompany, applied to a group.
        /// </summary>
        public bool RetrieveListByGroup(Group cGroup, SortCriteria[] sortCriteria)
        {
            bool bRC = false;
            switch (m_cType)
            {
                case 'N':
                    {
                        NoteSortCriteria[] noteSC = (NoteSortCriteria[])sortCriteria;
                        m_nList = m_ActFW.Notes.GetNotes(noteSC, cGroup, Act.Framework.ComponentModel.AggregationType.Direct, null, false);
                        bRC = true;
                    }
                    break;
                case 'H':
                    {
                        HistorySortCriteria[] historySC = (HistorySortCriteria[])sortCriteria;
                        m_hList = m_ActFW.Histories.GetHistories(historySC, cGroup, Act.Framework.ComponentModel.AggregationType.Direct, null, false);
                        bRC = true;
                    }
                    break;
                case 'C':

                    m_cList = cGroup.GetContacts(sortCriteria);
                    bRC = true;
                    break;
                case 'O':
                    m_oList = cGroup.GetOpportunities(sortCriteria);
                    bRC = true;
                    break;
            }
            return bRC;
        }
        /// <summary>
        /// Takes the contacts, opportunities, companies or groups attached to a history. If reading
        /// the property throws, the exception is swallowed, the field keeps its previous list and
        /// false is returned.
        /// </summary>
        public bool RetrieveListByHistory(History hHistory)
        {
            bool bRC = false;
            try
            {
                switch (m_cType)
                {
                    case 'C':
                        m_cList = hHistory.ContactList;
                        bRC = true;
                        break;
                    case 'O':
                        m_oList = hHistory.OpportunityList;
                        bRC = true;
                        break;                        
                    case 'Y':
                        m_yList = hHistory.CompanyList;
                        bRC = true;
                        break;
                    case 'G':
                        m_gList = hHistory.GroupList;
                        bRC = true;
                        break;
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            return bRC;
        }
        /// <summary>
        /// Note counterpart of RetrieveListByHistory without opportunities; errors are swallowed
        /// the same way.
        /// </summary>
        public bool RetrieveListByNote(Note nNote)
        {
            bool bRC = false;
            try
            {
                switch (m_cType)
                {
                    case 'C':
                        m_cList = nNote.ContactList;
                        bRC = true;
                        break;
                    case 'Y':
                        m_yList = nNote.CompanyList;
                        bRC = true;
                        break;
                    case 'G':
                        m_gList = nNote.GroupList;
                        bRC = true;
                        break;
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            return bRC;
        }
        /// <summary>
        /// Only the 'G' code is served; the activity's groups replace the held group list.
        /// </summary>
        public bool RetrieveListByActivity(Activity aActivity)
        {
            if (m_cType != 'G')
            {
                return false;
            }
            m_gList = aActivity.GetGroups();
            return true;
        }
        /// <summary>
        /// Products take a single sort wrapped in a one-element array; notes and histories ignore
        /// sortCriteria. Any other code returns false and changes nothing.
        /// </summary>
        public bool RetrieveListByOpportunity(Opportunity opp, SortCriteria sortCriteria)
        {
            bool bRC = false;
            if (m_cType == 'P')
            {
                SortCriteria[] sortCriterias = new SortCriteria[1];
                sortCriterias[0] = sortCriteria;
                m_pList = opp.GetProducts(sortCriterias);
                bRC = true;
            }
            else if (m_cType == 'N')
            {
                m_nList = opp.GetNotes();
                bRC = true;
            }
            else if (m_cType == 'H')
            {
                m_hList = opp.GetHistories();
                bRC = true;
            }
            return bRC;
        }
        /// <summary>
        /// Assigns the held contact list to the note. It requires code 'C'; if no contact retrieve
        /// has run, the assigned list is null.
        /// </summary>
        public bool SetNoteContactList(Note nNote)
        {
            if (m_cType != 'C')
            {
                return false;
            }
            nNote.ContactList = m_cList;
            return true;
        }
        /// <summary>
        /// History counterpart of SetNoteContactList, with the same 'C' requirement.
        /// </summary>
        public bool SetHistoryContactList(History hHistory)
        {
            if (m_cType != 'C')
            {
                return false;
            }
            hHistory.ContactList = m_cList;
            return true;
        }
        /// <summary>
        /// Creates a note linked to the contacts in the held list; unless the code is 'C', nothing
        /// is created and null is returned.
        /// </summary>
        public Note CreateNoteWithContacts(NoteType nType, string sNoteText, DateTime dtDisplayDate, bool bIsPrivate)
        {
            if (m_cType != 'C')
            {
                return null;
            }
            Note nNote = m_ActFW.Notes.CreateNote(nType, sNoteText, dtDisplayDate, bIsPrivate, m_cList);
            return nNote;
        }
        /// <summary>
        /// Creates a history for the held contacts, passing the display date as both date arguments
        /// and Guid.Empty, an empty string and null for the remaining parameters; null is returned
        /// unless the code is 'C'.
        /// </summary>
        public History CreateHistoryWithContacts(HistoryType hType, string sNoteText, DateTime dtDisplayDate, bool bIsPrivate)
        {
            if (m_cType != 'C')
            {
                return null;
            }
            Guid myGuid = Guid.Empty;
            History h = m_ActFW.Histories.CreateHistory(m_cList, myGuid, hType, bIsPrivate,
                dtDisplayDate, dtDisplayDate, sNoteText, "", null);
            return h;
        }
        /// <summary>
        /// Replaces the held contact list with a list holding only cContact, which the note and
        /// history helpers above can then attach.
        /// </summary>
        public bool ContactAsContactList(Contact cContact)
        {
            if (m_cType != 'C')
            {
                return false;
            }
            m_cList = m_ActFW.Contacts.GetContactAsContactList(cContact);
            return true;
        }
        /// <summary>
        /// Only the group codes are supported, and o is cast to Group, so a non-group object throws
        /// InvalidCastException; other codes return false.
        /// </summary>
        public bool Contains(object o)
        {
            bool bRC = false;
            switch (m_cType)
            {
                case 'G':
                    bRC = m_gList.Contains((Group)o);
                    break;
                case 'g':
                    bRC = m_gDynamicList.Contains((Group)o);
                    break;
            }
            return bRC;
        }
        /// <summary>
        /// Works whatever m_cType is and leaves the held lists untouched: the contact is wrapped in
        /// a one-item list and appended to the group's static members.
        /// </summary>
        public bool HelperAddContactToGroup(Group gGroup, Contact cContact)
        {
            ContactList cList = m_ActFW.Contacts.GetContactAsContactList(cContact);
            gGroup.AppendStaticContacts(cList);
            return true;
        }
        /// <summary>
        /// Rebuilds the group's static membership without cContact by collecting every other
        /// member's ID, reloading those contacts and setting them as the new static list. Example:
        /// static members A, B, C with B removed give an ID array of length 2 holding A and C.
        /// Returns false when the contact is not a static member.
        /// </summary>
        public bool HelperRemoveContactFromGroup(Group gGroup, Contact cContact)
        {
            ContactList cStaticList = gGroup.GetStaticContacts(null);
            ContactList cNewList = null;
            Guid[] gGuids = null;
            if (cStaticList.Contains((object)cContact))
            {
                int iCount = cStaticList.Count;
                int iIndex = 0;
                // Count - 1 leaves room for every member except the one being removed.
                gGuids = new Guid[iCount - 1];
                for (int i = 0; i < iCount; i++)
                {
                    if (cContact.ID != cStaticList[i].ID)
                    {
                        gGuids[iIndex++] = cStaticList[i].ID;
                    }
                }
            }
            if (gGuids != null)
            {
                // Contacts are reloaded by ID with no sort.
                cNewList = m_ActFW.Contacts.GetContactsByID(null, gGuids);
                // When the reload is empty, the static contacts are cleared rather than set to an
                // empty list.
                if (cNewList.Count > 0)
                {
                    gGroup.SetStaticContacts(cNewList);
                }
                else
                {
                    gGroup.ClearStaticContacts();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Loads the secondary contacts of cParent into the contact list whatever m_cType is,
        /// wrapping the single sort in a one-element array.
        /// </summary>
        public bool RetrieveSecondaryContactList(SortCriteria sortCriteria, Contact cParent)
        {
            bool bRC = false;
            SortCriteria[] sortCriterias = new SortCriteria[1];
            sortCriterias[0] = sortCriteria;

            m_cList = m_ActFW.Contacts.GetSecondaryContacts(sortCriterias, cParent);
            return bRC;
        }
        /// <summary>
        /// For code 'G' the lookup is cast to GroupLookup, so any other lookup type throws
        /// InvalidCastException; the lookup's groups replace the held list.
        /// </summary>
        public bool RetrieveListByLookup(Act.Framework.Lookups.Lookup lookup)
        {
            bool bRC = false;
            switch(m_cType)
            {
                case 'G':
                    m_gList = ((Act.Framework.Lookups.GroupLookup)lookup).GetGroups(null);
                    bRC = true;
                    break;
            }
            return bRC;
        }

        public bool RetrieveActivityInstanceList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria,
                DateTime dtStart, DateTime dtEnd)
        {
            return true;
        }

        public void Logon(string sPadFile, string sUserName, string sPassword)
        {
        }

        /// <summary>
        /// Works whatever m_cType is: resolves the IDs to groups and sets them as the activity's
        /// groups.
        /// </summary>
        public bool HelperSetActivityGroupList(Activity aActivity, System.Guid[] gGuids)
        {
            GroupList gList = m_ActFW.Groups.GetGroupsByID(null, gGuids);
            aActivity.SetGroups(gList);
            return true;
        }


        //helper functions
        private ActivityList GetActivityList(SortCriteria sortCriteria,
            IFilterCriteria[] filterCriteria, Group gGroup, DateTime dtMin, DateTime dtMax)
        {

            // Builds the activity query from the caller's sort or STARTTIME ascending, and from
            // the caller's filters or a single 'ISCLEARED equals false' filter. The result is
            // stored in m_aList as well as returned, so the caller's assignment stores the same
            // list again.
            ActivitySortCriteria asc = null;
            IActivityFilterCriteria[] aFilters = null;
            if (sortCriteria != null)
            {
                // The cast throws if a non-activity sort is passed for code 'A'.
                asc = (ActivitySortCriteria)sortCriteria;
            }
            else
            {
                ActivityFieldDescriptor vFieldStartDate = (ActivityFieldDescriptor)m_ActFW.Activities.GetFieldDescriptor("STARTTIME");
                asc = new ActivitySortCriteria(vFieldStartDate, ListSortDirection.Ascending);
            }

            // Caller filters are used only when the array is non-empty and its first element is
            // non-null; null elements after the first are still copied. Each element must be an
            // activity filter or the cast throws.
            if ((filterCriteria != null) && ((filterCriteria.Length > 0) && (filterCriteria[0] != null)))
            {
                
                aFilters = new IActivityFilterCriteria[filterCriteria.Length];
                for (int j = 0; j < filterCriteria.Length; j++)
                {
                    aFilters[j] = (IActivityFilterCriteria)(filterCriteria[j]);
                }
            }
            else
            {
                ActivityFieldDescriptor ft = (ActivityFieldDescriptor)m_ActFW.Activities.GetFieldDescriptor("ISCLEARED");
                aFilters = new IActivityFilterCriteria[1];
                aFilters[0] = new ActivityComparisonFilterCriteria(ft, Act.Framework.ComparisonFilterCriteria.Operation.IsEqualTo, false);
            }

            // Cleared before the query, so a call that throws leaves m_aList null rather than
            // holding the previous list.
            m_aList = null;

            // With a group, only its activities are listed; the range is passed as one more filter.
            DateTime dtTmp = dtMin;
            if (gGroup == null)
            {
                m_aList = m_ActFW.Activities.GetTaskListItems(asc, aFilters, dtTmp, dtMax,
                    Act.Framework.Activities.FirstInstanceRestriction.ExcludeRest, false);
            }
            else
            {
                // Example: two filters give a three-slot array; the copies fill slots 0 and 1 and
                // the STARTTIME date filter takes slot 2.
                IActivityFilterCriteria[] gFilters = new IActivityFilterCriteria[aFilters.Length + 1];
                aFilters.CopyTo(gFilters, 0);
                gFilters[aFilters.Length] = new ActivityDateFilterCriteria(m_ActFW.Activities.GetFieldDescriptor("STARTTIME"), dtTmp, dtMax);
                m_aList = m_ActFW.Activities.GetActivitiesForGroup(asc, gFilters, gGroup,
                    Act.Framework.Activities.FirstInstanceRestriction.ExcludeRest);
            }
            return m_aList;
        }
        /// <summary>
        /// Filters are not applied to contacts. The sort is wrapped in a one-element array even
        /// when it is null, so the framework receives an array holding null rather than a null
        /// array.
        /// </summary>
        private ContactList GetContactList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup)
        {
            SortCriteria[] sortCriterias = new SortCriteria[1];
            sortCriterias[0] = sortCriteria;

            m_cList = null;
            if (gGroup == null)
            {
                m_cList = m_ActFW.Contacts.GetContacts(sortCriterias);
            }
            else
            {
                m_cList = gGroup.GetContacts(sortCriterias);
            }
            return m_cList;
        }
        private NoteList GetNoteList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup)
        {
            return m_nList;
        }
        private HistoryList GetHistoryList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup)
        {
            return m_hList;
        }
        /// <summary>
        /// Unlike the other loaders, a null sort is passed as a null array instead of a one-element
        /// array holding null; filterCriteria is not used.
        /// </summary>
        private GroupList GetGroupList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria)
        {
            m_gList = null;
            if (sortCriteria == null)
            {
                m_gList = m_ActFW.Groups.GetGroups(null);
            }
            else
            {
                SortCriteria[] sortCriterias = new SortCriteria[1];
                sortCriterias[0] = sortCriteria;
                m_gList = m_ActFW.Groups.GetGroups(sortCriterias);
            }
            return m_gList;
        }
        /// <summary>
        /// Filters reach the framework only when no group is given; the group path uses the sort
        /// alone.
        /// </summary>
        private OpportunityList GetOpportunityList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup)
        {
            m_oList = null;
            SortCriteria[] sortCriterias = new SortCriteria[1];
            sortCriterias[0] = sortCriteria;
            if (gGroup == null)
            {
                m_oList = m_ActFW.Opportunities.GetOpportunities(sortCriterias, filterCriteria);
            }
            else
            {
                m_oList = gGroup.GetOpportunities(sortCriterias);
            }
            return m_oList;
        }
        /// <summary>
        /// Same split as GetOpportunityList, applied to companies.
        /// </summary>
        private CompanyList GetCompanyList(SortCriteria sortCriteria, IFilterCriteria[] filterCriteria, Group gGroup)
        {
            m_yList = null;
            SortCriteria[] sortCriterias = new SortCriteria[1];
            sortCriterias[0] = sortCriteria;
            if (gGroup == null)
            {
                m_yList = m_ActFW.Companies.GetCompanies(sortCriterias, filterCriteria);
            }
            else
            {
                m_yList = gGroup.GetCompanies(sortCriterias);
            }
            return m_yList;
        }
        /// <summary>
        /// Fetches the global events; no sort, filter or group applies.
        /// </summary>
        private ActivityList GetEventList()
        {
            m_eList = m_ActFW.Activities.GetGlobalEvents();
            return m_eList;
        }

        /// <summary>
        /// Linear scan comparing ActivityId that returns the first matching position or -1; it
        /// throws if the activity list was never retrieved.
        /// </summary>
        private int IndexOfKey_Activity(Guid gGuid)
        {
            for (int i = 0; i < m_aList.Count; i++)
            {
                if (m_aList[i].ActivityId == gGuid)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Only the contact lookup swallows exceptions and maps them to -1; the other lookups let
        /// them propagate.
        /// </summary>
        private int IndexOfKey_Contact(Guid gGuid)
        {
            int iPos = -1;
            try
            {
                iPos = m_cList.IndexOfKey(gGuid);
            }
            catch (Exception e)
            {
                e.ToString();
                iPos = -1;
            }
            return iPos;
        }
        /// <summary>
        /// Same first-match scan as for activities, comparing ID.
        /// </summary>
        private int IndexOfKey_History(Guid gGuid)
        {
            for (int i = 0; i < m_hList.Count; i++)
            {
                if (m_hList[i].ID == gGuid)
                {
                    return i;
                }
            }
            return -1;
        }
        private int IndexOfKey_Group(Guid gGuid)
        {
            return m_gList.IndexOfKey(gGuid);
        }
        private int IndexOfKey_GroupDynamic(Guid gGuid)
        {
            return m_gDynamicList.IndexOfKey(gGuid);
        }
        /// <summary>
        /// Same first-match scan, over the note list.
        /// </summary>
        private int IndexOfKey_Note(Guid gGuid)
        {
            for (int i = 0; i < m_nList.Count; i++)
            {
                if (m_nList[i].ID == gGuid)
                {
                    return i;
                }
            }
            return -1;
        }
        private int IndexOfKey_Opportunity(Guid gGuid)
        {
            return m_oList.IndexOfKey(gGuid);
        }
        private int IndexOfKey_Company(Guid gGuid)
        {
            return m_yList.IndexOfKey(gGuid);
        }        
        /// <summary>
        /// Same first-match scan as for activities, over the event list.
        /// </summary>
        private int IndexOfKey_Event(Guid gGuid)
        {
            for (int i = 0; i < m_eList.Count; i++)
            {
                if (m_eList[i].ActivityId == gGuid)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Fetches activity instances for the given activity IDs, replacing the held list.
        /// </summary>
        private bool RetrieveListByID_Activity(System.Guid[] guidArray)
        {
            m_aList = null;
            m_aList = m_ActFW.Activities.GetActivityInstancesByActivityId(guidArray);
            return true;
        }
        /// <summary>
        /// Contacts are fetched purely by ID, with a null sort.
        /// </summary>
        private bool RetrieveListByID_Contact(System.Guid[] guidArray)
        {
            m_cList = null;
            m_cList = m_ActFW.Contacts.GetContactsByID(null, guidArray);
            return true;
        }
        private bool RetrieveListByID_Note(System.Guid[] guidArray)
        {
            return true;
        }
        private bool RetrieveListByID_History(System.Guid[] guidArray)
        {
            return true;
        }
        private bool RetrieveListByID_Group(System.Guid[] guidArray)
        {
            m_gList = null;
            m_gList = m_ActFW.Groups.GetGroupsByID(null, guidArray);
            return true;
        }
        /// <summary>
        /// Passes guidArray first and null second, the reverse order of the contact, group and
        /// company calls.
        /// </summary>
        private bool RetrieveListByID_Opportunity(System.Guid[] guidArray)
        {
            m_oList = null;
            m_oList = m_ActFW.Opportunities.GetOpportunities(guidArray, null);
            return true;
        }
        private bool RetrieveListByID_Company(System.Guid[] guidArray)
        {
            m_yList = null;
            m_yList = m_ActFW.Companies.GetCompaniesByID(null, guidArray);
            return true;
        }
        /// <summary>
        /// Uses the same instance lookup as activities but fills the event field.
        /// </summary>
        private bool RetrieveListByID_Event(System.Guid[] guidArray)
        {
            m_eList = null;
            m_eList = m_ActFW.Activities.GetActivityInstancesByActivityId(guidArray);
            return true;
        }
    }
}

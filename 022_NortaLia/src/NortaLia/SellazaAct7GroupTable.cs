using System;

using LanroZo;

using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Opportunities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Framework.Groups;
using Act.Shared.Collections;


namespace NortaLia
{
    /// <summary>
    /// Exposes the current group as one table row; every field read and write goes through
    /// m_pGroup, so it must be set before any GetField or SetField call.
    /// </summary>
    partial class SellazaAct7GroupTable : SellazaAct7Table
    {
	    protected ListManager m_pGroups;
	    protected Group m_pGroup;


        /*
        * Main constructor to use for connection table
        **/
        public SellazaAct7GroupTable(ActFramework pActFW) : base(pActFW)
	    {
		    m_pGroups = null;

		    m_pGroup = null;

		    // 'G' picks the group list; the contact and opportunity lookups below build their own
		    // lists with 'C' and 'O'.
		    m_pGroups = new LanroZo.ListManager(pActFW, 'G');
	    }


        /*
        * Dummy constructor to avoid exceptions in DLLImport GetInstance
        **/
        public SellazaAct7GroupTable()
	    {
		    // The parameterless constructor leaves m_pGroups null, so this instance cannot
		    // retrieve group lists until one is assigned.
		    m_pGroups = null;

		    m_pGroup = null;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sorts the records in a table by a field
        //	Parameters:
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool Sort(string sTypes, string sField, bool bAscending)
	    {
		    // The type list is ignored; the two-argument Sort decides the order.
		    return Sort(sField, bAscending);
	    }


	
        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the current position of the record pointer in the table
        //	Parameters:
        //	Return Value:
        //		Number of first record is 0
        /////////////////////////////////////////////////////////////////////////////
        public override int	GetPos()
	    {
            // Groups have no sub-records, so the position is always the base row index.
            return m_iDBPos;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the value of a field in the current record (as DateTime)
        //	Parameters:
        //		Field name
        //	Return Value:
        //		Default value on error
        /////////////////////////////////////////////////////////////////////////////
        public override DateTime GetFieldAsDate(string sFieldName)
	    {
            // GetFieldDescriptor here takes a plain field name; an unknown name gives the Internal
            // helper a descriptor it must handle, and any failure comes back as the default value.
            return InternalGetFieldAsDate(GetFieldDescriptor(sFieldName), m_pGroup);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the value of a field in the current record (as int)
        //	Parameters:
        //		Field name
        //	Return Value:
        //		Default value on error
        /////////////////////////////////////////////////////////////////////////////
        public override int GetFieldAsInt(string sFieldName)
	    {
            return InternalGetFieldAsInt(GetFieldDescriptor(sFieldName), m_pGroup);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the value of a field in the current record (as bool)
        //	Parameters:
        //		Field name
        //	Return Value:
        //		Default value on error
        /////////////////////////////////////////////////////////////////////////////
        public override bool GetFieldAsBool(string sFieldName)
	    {
            return InternalGetFieldAsBool(GetFieldDescriptor(sFieldName), m_pGroup);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the value of a field in the current record (as double)
        //	Parameters:
        //		Field name
        //	Return Value:
        //		Default value on error
        /////////////////////////////////////////////////////////////////////////////
        public override double GetFieldAsDouble(string sFieldName)
	    {
            return InternalGetFieldAsDouble(GetFieldDescriptor(sFieldName), m_pGroup);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sets the value of a field in the current record to a date value
        //	Parameters:
        //      pdValue (in) - Value to set the field to
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool SetField(string sFieldName, DateTime dValue)
	    {
            // The cast to object makes this call resolve to the object-target overload of
            // InternalSetField.
            return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pGroup, dValue);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sets the value of a field in the current record to a bool value
        //	Parameters:
        //      pdValue (in) - Value to set the field to
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool SetField(string sFieldName, bool bValue)
	    {
            return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pGroup, bValue);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sets the value of a field in the current record to a numerical value
        //	Parameters:
        //      pdValue (in) - Value to set the field to
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool SetField(string sFieldName, int iValue)
	    {
            return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pGroup, iValue);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sets the value of a field in the current record to a numerical value
        //	Parameters:
        //      pdValue (in) - Value to set the field to
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool SetField(string sFieldName, double dValue)
	    {
            return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pGroup, dValue);
	    }

	
        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Saves the changes of the current record to the database
        //	Parameters:
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool EditRecord()
	    {
		    //	Not needed since the SetField() calls automatically save to database
		    return true;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sets bool flags on how things should be retrieved
        //	Parameters:
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public override bool SetFlag(string sFlag, bool bValue)
	    {
		    // Groups add no flags of their own, so every flag is left to the base table.
		    return base.SetFlag(sFlag, bValue);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Converts the full internal display name to the field name used in Act!
        //	Parameters:
        //		(in) sDisplayName - Internal display name
        //	Return Value:
        //		Act! field name
        /////////////////////////////////////////////////////////////////////////////
        public override string FixDisplayName(string sDisplayName)
	    {
		    const string GROUP_PREFIX = "TBL_GROUP.";

		    // The prefix check is case-sensitive; "tbl_group.NAME" keeps its prefix and will not
		    // match the table below.
		    if (sDisplayName.StartsWith(GROUP_PREFIX))
		    {
			    sDisplayName = sDisplayName.Substring(GROUP_PREFIX.Length);
		    }

		    // Matching runs on an upper-cased copy, so "hierlevel" and "HIERLEVEL" both become
		    // "HierLevel".
		    String sDisplayNameUpper = sDisplayName.ToUpper();

		    if (sDisplayNameUpper.Equals("CREATEDATE"))
		    {
			    sDisplayName = "CreateDate";
		    }
		    else if (sDisplayNameUpper.Equals("CREATEUSERNAME"))
		    {
			    sDisplayName = "CreateUserName";
		    }
		    else if (sDisplayNameUpper.Equals("EDITUSERNAME"))
		    {
			    sDisplayName = "EditUserName";
		    }
		    else if (sDisplayNameUpper.Equals("HASSUBGROUP"))
		    {
			    sDisplayName = "HasSubGroup";
		    }
		    else if (sDisplayNameUpper.Equals("HIERLEVEL"))
		    {
			    sDisplayName = "HierLevel";
		    }
		    else if (sDisplayNameUpper.Equals("ISPRIVATE"))
		    {
			    sDisplayName = "IsPrivate";
		    }
		    else if (sDisplayNameUpper.Equals("MANAGERUSERNAME"))
		    {
			    sDisplayName = "ManagerUserName";
		    }
		    else if (sDisplayNameUpper.Equals("BUSINESS_COUNTRYNAME"))
		    {
			    // Country and postal code take different Act! names, e.g. "BUSINESS_POSTALCODE"
			    // becomes "BusinessZIPCode", not a recased copy.
			    sDisplayName = "BusinessCountry";
		    }
		    else if (sDisplayNameUpper.Equals("BUSINESS_POSTALCODE"))
		    {
			    sDisplayName = "BusinessZIPCode";
		    }

		    // The shared capitalization fix runs last, on both mapped and unmapped names, so it
		    // can still change a name chosen above.
		    return Module1.FixDisplayNameCapitlization(sDisplayName);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets all the contact IDs corresponding to the current group and
        //		concatenates the IDs together into one delimitted string.
        //		String is sorted by the contact's edit date in descending order
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected string GetGroupContacts()
	    {
		    // An empty group gives an empty string, not null.
		    string sContactIds = "";
		    int iNumContacts, iContactIndex;

            ListManager pContacts = new ListManager(m_pActFW, 'C');

		    SortCriteria[] SearchCriteria;
		    // Contacts need the table-qualified name "TBL_CONTACT.EDITDATE", while opportunities
		    // below use plain "EDITDATE".
		    DBFieldDescriptor pModifyDateFieldDescriptor = m_pActFW.Contacts.GetFieldDescriptor("TBL_CONTACT.EDITDATE");
		    SearchCriteria = new SortCriteria[1];
		    SearchCriteria[0] = new SortCriteria(pModifyDateFieldDescriptor, System.ComponentModel.ListSortDirection.Descending);

		    // The list manager applies the descending edit-date sort, so the newest-edited contact
		    // is first.
		    pContacts.RetrieveListByGroup(m_pGroup, SearchCriteria);

		    iNumContacts = pContacts.Count;
		    iContactIndex = 0;
		    while(iContactIndex < iNumContacts)
		    {
			    Contact pContact = (Contact)pContacts.GetItem(iContactIndex);

			    // The first ID has no leading tab; three contacts give "id1\tid2\tid3".
			    if (sContactIds.Equals(""))
			    {
				    sContactIds += pContact.ID.ToString();
			    }
			    else
			    {
				    sContactIds += "\t" + pContact.ID.ToString();
			    }

			    ++iContactIndex;
		    }

		    return sContactIds;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets all the opportunity IDs corresponding to the current group and
        //		concatenates the IDs together into one delimitted string.
        //		String is sorted by the opportunity's edit date in descending order
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected string GetGroupOpportunities()
	    {
		    string sOpportunityIds = "";
		    int iNumOpportunities, iOpportunityIndex;

            ListManager pOpportunities = new ListManager(m_pActFW, 'O');

		    SortCriteria[] SearchCriteria;
		    // This descriptor lookup takes the unqualified name, unlike the contact lookup.
		    DBFieldDescriptor pModifyDateFieldDescriptor = m_pActFW.Opportunities.GetFieldDescriptor("EDITDATE");
		    SearchCriteria = new SortCriteria[1];
		    SearchCriteria[0] = new SortCriteria(pModifyDateFieldDescriptor, System.ComponentModel.ListSortDirection.Descending);

		    pOpportunities.RetrieveListByGroup(m_pGroup, SearchCriteria);

		    iNumOpportunities = pOpportunities.Count;
		    iOpportunityIndex = 0;
		    while(iOpportunityIndex < iNumOpportunities)
		    {
			    Opportunity pOpportunity = (Opportunity)pOpportunities.GetItem(iOpportunityIndex);

			    // The output is tab-joined the same way as GetGroupContacts, newest edit first.
			    if (sOpportunityIds.Equals(""))
			    {
				    sOpportunityIds += pOpportunity.ID.ToString();
			    }
			    else
			    {
				    sOpportunityIds += "\t" + pOpportunity.ID.ToString();
			    }

			    ++iOpportunityIndex;
		    }

		    return sOpportunityIds;
	    }
    }
}

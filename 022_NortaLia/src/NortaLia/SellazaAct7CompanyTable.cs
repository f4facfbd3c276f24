using System;

using LanroZo;

using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Opportunities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Shared.Collections;


namespace NortaLia
{
    /// <summary>
    /// Company table. Like the group table it has no sub-records, and m_pCompany must be the
    /// current record before fields are used.
    /// </summary>
    partial class SellazaAct7CompanyTable : SellazaAct7Table
    {
	    protected ListManager m_pCompanies;
	    protected Company m_pCompany;


        /*
        * Main constructor to use for connection table
        **/
        public SellazaAct7CompanyTable(ActFramework pActFW) : base(pActFW)
	    {
		    m_pCompanies = null;

		    m_pCompany = null;

		    // 'Y' picks the company list; contacts and opportunities still use 'C' and 'O'.
		    m_pCompanies = new LanroZo.ListManager(pActFW, 'Y');
	    }


        /*
        * Dummy constructor to avoid exceptions in DLLImport GetInstance
        **/
        public SellazaAct7CompanyTable()
	    {
		    m_pCompanies = null;

		    m_pCompany = null;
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
            return this.InternalGetFieldAsDate(this.GetFieldDescriptor(sFieldName), m_pCompany);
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
            return this.InternalGetFieldAsInt(this.GetFieldDescriptor(sFieldName), m_pCompany);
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
            return this.InternalGetFieldAsBool(this.GetFieldDescriptor(sFieldName), m_pCompany);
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
		    // Only the double getter catches errors; on failure it logs and returns 0.0.
		    double dRet = 0.0;

		    try
		    {
			    dRet = this.InternalGetFieldAsDouble(this.GetFieldDescriptor(sFieldName), m_pCompany);
		    }
		    catch(Exception e)
		    {
			    Module1.SellazaErrorLogWrite("Exception: SellazaAct7CompanyTable::GetFieldAsDouble(String)", null);
			    Module1.SellazaErrorLogWrite(e.ToString(), e);
		    }

		    return dRet;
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
            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), m_pCompany, dValue);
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
            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), m_pCompany, bValue);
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
            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), m_pCompany, iValue);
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
            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), m_pCompany, dValue);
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
		    // Companies add no flags of their own, so every flag is left to the base table.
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
        public override String FixDisplayName(String sDisplayName)
	    {
		    const String			COMPANY_PREFIX = "TBL_COMPANY."; 

		    // The prefix match is case-sensitive, so a lower-case prefix is not removed.
		    if(sDisplayName.StartsWith(COMPANY_PREFIX))
		    {
			    sDisplayName = sDisplayName.Substring(COMPANY_PREFIX.Length);
		    }

		    String sDisplayNameUpper = sDisplayName.ToUpper();
		    // Unlike the group table, capitalization is fixed first and the mapped names below
		    // override it, so e.g. "SICCODE" always becomes "SICCode".
		    sDisplayName = Module1.FixDisplayNameCapitlization(sDisplayName);

		    if(sDisplayNameUpper.Equals("BILLING_COUNTRYNAME"))
		    {
			    sDisplayName = "BillingCountry";
		    }
		    else if(sDisplayNameUpper.Equals("SHIPPING_COUNTRYNAME"))
		    {
			    sDisplayName = "ShippingCountry";
		    }
		    else if(sDisplayNameUpper.Equals("BUSINESS_COUNTRYNAME"))
		    {
			    sDisplayName = "BusinessCountry";
		    }
		    else if(sDisplayNameUpper.Equals("BILLING_POSTALCODE"))
		    {
			    sDisplayName = "BillingZIPCode";
		    }
		    else if(sDisplayNameUpper.Equals("SHIPPING_POSTALCODE"))
		    {
			    sDisplayName = "ShippingZIPCode";
		    }
		    else if(sDisplayNameUpper.Equals("BUSINESS_POSTALCODE"))
		    {
			    sDisplayName = "BusinessZIPCode";
		    }
		    else if(sDisplayNameUpper.Equals("CREATEDATE"))
		    {
			    sDisplayName = "CreateDate";
		    }
		    else if(sDisplayNameUpper.Equals("CREATEUSERNAME"))
		    {
			    sDisplayName = "CreateUserName";
		    }
		    else if(sDisplayNameUpper.Equals("EDITDATE"))
		    {
			    sDisplayName = "EditDate";
		    }
		    else if(sDisplayNameUpper.Equals("EDITUSERNAME"))
		    {
			    sDisplayName = "EditUserName";
		    }
		    else if(sDisplayNameUpper.Equals("HASSUBCOMPANY"))
		    {
			    sDisplayName = "HasSubCompany";
		    }
		    else if(sDisplayNameUpper.Equals("HIERLEVEL"))
		    {
			    sDisplayName = "HierLevel";
		    }
		    else if(sDisplayNameUpper.Equals("MANAGERUSERNAME"))
		    {
			    sDisplayName = "ManagerUserName";
		    }
		    else if(sDisplayNameUpper.Equals("NUMEMPLOYEES"))
		    {
			    sDisplayName = "NumberOfEmployees";
		    }
		    else if(sDisplayNameUpper.Equals("REFERREDBY"))
		    {
			    // "RefferedBy" is the exact target name returned and must be left as spelled.
			    sDisplayName = "RefferedBy";
		    }
		    else if(sDisplayNameUpper.Equals("SICCODE"))
		    {
			    sDisplayName = "SICCode";
		    }
		    else if(sDisplayNameUpper.Equals("TOLL-FREE_SUFFIX"))
		    {
			    sDisplayName = "Toll-FreeSuffix";
		    }
		    else if(sDisplayNameUpper.Equals("TOLL-FREE_PHONE"))
		    {
			    sDisplayName = "Toll-FreePhone";
		    }
		    else if(sDisplayNameUpper.Equals("WEBADDRESS"))
		    {
			    sDisplayName = "WebAddress";
		    }
		    else if(sDisplayNameUpper.Equals("TICKERSYMBOL"))
		    {
			    sDisplayName = "TickerSymbol";
		    }

		    return sDisplayName;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets all the contact IDs corresponding to the current company and
        //		concatenates the IDs together into one delimitted string.
        //		String is sorted by the contact's edit date in descending order
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected String GetCompanyContacts()
	    {
		    string sContactIds = "";
		    int iNumContacts;
		    int iContactIndex;

		    ListManager pContacts = new ListManager(m_pActFW, 'C');

		    SortCriteria[] SearchCriteria;
            // Same sort as the group contacts: newest edit first, tab-joined, and empty when the
            // company has no contacts.
            DBFieldDescriptor pModifyDateFieldDescriptor =  m_pActFW.Contacts.GetFieldDescriptor("TBL_CONTACT.EDITDATE");
		    SearchCriteria = new SortCriteria[1];
		    SearchCriteria[0] = new SortCriteria(pModifyDateFieldDescriptor, System.ComponentModel.ListSortDirection.Descending);

		    pContacts.RetrieveListByCompany(m_pCompany, SearchCriteria);

		    iNumContacts = pContacts.Count;
		    iContactIndex = 0;
		    while(iContactIndex < iNumContacts)
		    {
			    Contact pContact = (Contact)pContacts.GetItem(iContactIndex);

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
        //		Gets all the opportunity IDs corresponding to the current company and
        //		concatenates the IDs together into one delimitted string.
        //		String is sorted by the opportunity's edit date in descending order
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected String GetCompanyOpportunities()
	    {
		    string sOpportunityIds = "";
		    int iNumOpportunities;
		    int iOpportunityIndex;

		    ListManager pOpportunities = new ListManager(m_pActFW, 'O');

		    SortCriteria[] SearchCriteria;
            // The opportunity descriptor takes the unqualified "EDITDATE", unlike the qualified
            // contact name.
            DBFieldDescriptor pModifyDateFieldDescriptor = m_pActFW.Opportunities.GetFieldDescriptor("EDITDATE");
		    SearchCriteria = new SortCriteria[1];
		    SearchCriteria[0] =	new SortCriteria(pModifyDateFieldDescriptor, System.ComponentModel.ListSortDirection.Descending);

		    pOpportunities.RetrieveListByCompany(m_pCompany, SearchCriteria);

		    iNumOpportunities = pOpportunities.Count;
		    iOpportunityIndex = 0;
		    while(iOpportunityIndex < iNumOpportunities)
		    {
			    Opportunity pOpportunity = (Opportunity)pOpportunities.GetItem(iOpportunityIndex);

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

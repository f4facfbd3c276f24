using System;

using LanroZo;

using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Opportunities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Shared.Collections;


namespace NortaLia
{
    /// <summary>
    /// Opportunity table; when the SUBRECORD flag is set, reads, writes and position refer to the
    /// current product (m_pOpportunityProduct) instead of the opportunity.
    /// </summary>
    partial class SellazaAct7OpportunityTable : SellazaAct7Table
    {
	    protected ListManager m_pOpportunities;
	    protected Opportunity m_pOpportunity;

	    protected OpportunityProduct m_pOpportunityProduct;

	    /// <summary>
	    /// m_bSubRecord and m_iOnSubRecord are both reset by SetFlag("SUBRECORD"), so turning
	    /// product mode on or off starts at product 0.
	    /// </summary>
	    protected bool m_bSubRecord;	//	Indicates if retrieving opportunity sub-record (product)
	    protected int m_iOnSubRecord;	//	Index of current sub-record

	    //	Indicates that since table was opened, filter was cleared.  Necessary when retrieving
	    //	current opportunity based on company ID
	    protected bool m_bFilterCleared;

        protected ListManager m_pProducts;

	    protected Contact m_pContact;
	    /// <summary>
	    /// Both names are dropped in EditRecord, so they only apply to the record being edited.
	    /// </summary>
	    protected String m_sProcessName;	//	When editing the current record, this is set to the desired process name

	    protected String m_sStageName;		//	When editing the current record, this is set to the desired stage name

        protected string m_psSyncManagerId;         //  ID to override when syncing data


        /*
        * Main constructor to use for connection table
        **/
        public SellazaAct7OpportunityTable(ActFramework pActFW) : base(pActFW)
	    {
		    m_pOpportunities = null;

		    m_pOpportunity = null;
		    m_pOpportunityProduct = null;

		    // m_pProducts stays null here, so SortProducts fails through its catch until a product
		    // list is assigned.
		    m_pOpportunities = new LanroZo.ListManager(pActFW, 'O');
		    m_bSubRecord = false;
		    m_iOnSubRecord = 0;
		
		    m_pContact = null;

		    m_sProcessName = null;
		    m_sStageName = null;

		    m_bFilterCleared = false;

            m_psSyncManagerId = null;

            m_pProducts = null;
        }


        /*
        * Dummy constructor to avoid exceptions in DLLImport GetInstance
        **/
        public SellazaAct7OpportunityTable()
	    {
		    m_pOpportunities = null;

		    m_pOpportunity = null;
		    m_pOpportunityProduct = null;

		    m_bSubRecord = false;
		    m_iOnSubRecord = 0;

		    m_pContact = null;

		    m_sProcessName = null;
		    m_sStageName = null;

		    m_bFilterCleared = false;

            m_psSyncManagerId = null;

            m_pProducts = null;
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
		    int iPos;
		
		    // In product mode the position is the product index, not the opportunity row index.
		    if(m_bSubRecord)
		    {
			    iPos = m_iOnSubRecord;
		    }
		    else
		    {
                iPos = m_iDBPos;
		    }

		    return iPos;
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
		    Exception	e = null;
		    DateTime	pdRet = DateTime.MinValue;

		    try
		    {
			    // This early return is inside the try, so errors from product date reads are
			    // logged here too.
			    if(m_bSubRecord)
			    {
				    return GetProductFieldAsDate(sFieldName);
			    }

                pdRet = this.InternalGetFieldAsDate(this.GetFieldDescriptor(sFieldName), this.m_pOpportunity);
		    }
		    catch(Exception ex)
		    {
			    e = ex;

			    Module1.SellazaErrorLogWrite("Exception: SellazaAct7OpportunityTable::GetFieldAsDateString)", null);
			    Module1.SellazaErrorLogWrite(e.ToString(), e);

			    // sFieldName can be null here when GetFieldDescriptor throws on a null name; the
			    // null case is logged separately.
			    if(sFieldName != null)
			    {
				    Module1.SellazaErrorLogWrite("Parameters: " + sFieldName, null);
			    }
			    else
			    {
				    Module1.SellazaErrorLogWrite("sFieldName is NULL", null);
			    }
		    }

		    return pdRet;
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
		    // Unlike the date getter, this and the other getters below have no try block, so
		    // exceptions reach the caller.
		    if(m_bSubRecord)
		    {
			    return GetProductFieldAsBool(sFieldName);
		    }

            return this.InternalGetFieldAsBool(this.GetFieldDescriptor(sFieldName), this.m_pOpportunity);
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
		    if(m_bSubRecord)
		    {
			    return GetProductFieldAsDouble(sFieldName);
		    }

		    double dDoubleVal = 0.0;

		    // A null field name returns 0.0 without a lookup or a log line.
		    if (sFieldName != null)
		    {
			    // AMOUNT and TOTALCOST always read as 0.0 and are never looked up.
			    if(sFieldName.Equals("AMOUNT"))
			    {
				    dDoubleVal = 0.0;
			    }
			    else if (sFieldName.Equals("TOTALCOST"))
			    {
				    dDoubleVal = 0.0;
			    }
			    else if(sFieldName.Equals("WEIGHTEDTOTAL"))
			    {
				    // Weighted total and gross margin come from the opportunity's own properties,
				    // not field descriptors, matching the double type FixFieldType gives them.
				    dDoubleVal = (double)m_pOpportunity.WeightedTotal;
			    }
			    else if(sFieldName.Equals("GROSSMARGIN"))
			    {
				    dDoubleVal = (double)m_pOpportunity.GrossMargin;
			    }
			    else
			    {
                    dDoubleVal = this.InternalGetFieldAsDouble(GetFieldDescriptor(sFieldName), m_pOpportunity);
			    }

			    Module1.SellazaLogWrite("Retrieved: " + dDoubleVal);
		    }

		    return dDoubleVal;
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
		    if(m_bSubRecord)
		    {
			    return SetProductField(sFieldName, bValue);
		    }

            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), this.m_pOpportunity, bValue);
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
		    if(m_bSubRecord)
		    {
			    return SetProductField(sFieldName, iValue);
		    }

            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), this.m_pOpportunity, iValue);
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
		    if(m_bSubRecord)
		    {
			    return SetProductField(sFieldName, dValue);
		    }

            return this.InternalSetField(this.GetFieldDescriptor(sFieldName), this.m_pOpportunity, dValue);
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the value of a field in the current record (as double)
        //	Parameters:
        //		Field name
        //	Return Value:
        //		Default value on error
        /////////////////////////////////////////////////////////////////////////////
        public virtual double GetProductFieldAsDouble(string sFieldName)
	    {
		    double	dDoubleVal = 0.0;

		    try
		    {
			    // Product field names are case-sensitive; any other name logs a warning and
			    // returns 0.0. A null name throws and is caught, also giving 0.0.
			    if (sFieldName.Equals("DISCOUNT"))
			    {
				    dDoubleVal = (double)m_pOpportunityProduct.Discount;
			    }
			    else if(sFieldName.Equals("DISCOUNTPRICE"))
			    {
				    dDoubleVal = (double)m_pOpportunityProduct.DiscountPrice;
			    }
			    else if(sFieldName.Equals("QUANTITY"))
			    {
				    dDoubleVal = (double)m_pOpportunityProduct.Quantity;
			    }
			    else if(sFieldName.Equals("TOTAL"))
			    {
				    dDoubleVal = (double)m_pOpportunityProduct.Total;
			    }
			    else if (sFieldName.Equals("COST"))
			    {
				    dDoubleVal = (double)m_pOpportunityProduct.Cost;
			    }
			    else if (sFieldName.Equals("PRICE"))
			    {
				    dDoubleVal = (double)m_pOpportunityProduct.Price;
			    }
			    else
			    {
				    Module1.SellazaLogWrite("WARNING!! SellazaAct7OpportunityTable::GetProductFieldAsString() - Invalid product field: " + sFieldName);
			    }
		    }
		    catch(Exception e)
		    {
			    Module1.SellazaErrorLogWrite("Exception: SellazaAct7OpportunityTable::GetProductFieldAsDouble(String)", null);
			    Module1.SellazaErrorLogWrite(e.ToString(), e);
		    }


		    return dDoubleVal;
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
		    //	Clear SetStageProcess edits
		    m_sProcessName = null;
		    m_sStageName = null;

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
            Module1.SellazaLogWrite("SellazaAct7OpportunityTable::SetFlag(" + sFlag + ", " + bValue.ToString() + ")");

            bool bOk = true;
            // Upper-casing happens before the checks, so the manager ID saved below is upper case
            // too.
            sFlag = sFlag.ToUpper();
		    if(sFlag.Equals("SUBRECORD"))
		    {
			    m_bSubRecord = bValue;
			    m_iOnSubRecord = 0;
		    }
            else if (sFlag.Equals("FILTER_CLEARED"))
            {
                m_bFilterCleared = bValue;
            }
            else if(sFlag.StartsWith("SYNCMANAGERID="))
            {
                // bValue == bOk is the same as bValue == true: true stores the ID and false clears
                // it.
                if(bValue == bOk)
                {
                    // 14 is the length of "SYNCMANAGERID=", so everything after the '=' becomes
                    // the ID.
                    m_psSyncManagerId = sFlag.Substring(14);
                }
                else
                {
                    m_psSyncManagerId = null;
                }
                
                Module1.SellazaLogWrite("Syncing manager: " + m_psSyncManagerId);
            }
            else
                return base.SetFlag(sFlag, bValue);
		

		    return bOk;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //      Allows the table to change some field types.
        //  Parameters:
        //      sFieldName - (I) the field name
        //      sFieldType - (I) the data type for field
        //  Return Value:
        //      The field type to use
        /////////////////////////////////////////////////////////////////////////////
        public override String FixFieldType(String sFieldName, String sFieldType)
        {
            // 5 and 9 are the engine's type codes for string and double; the result is their text
            // form, e.g. "5".
            string sSTRING = 5.ToString();
            string sDOUBLE = 9.ToString();

            // Names are compared exactly, so only upper-case names are retyped; every other type
            // passes through.
            if(sFieldName.Equals("NOTETEXT"))
            {
                sFieldType = sSTRING;
            }
            else if(sFieldName.Equals("WEIGHTEDTOTAL"))
            {
                sFieldType = sDOUBLE;
            }
            else if(sFieldName.Equals("DETAILS"))
            {
                sFieldType = sSTRING;
            }
            else if(sFieldName.Equals("GROSSMARGIN"))
            {
                sFieldType = sDOUBLE;
            }

            return sFieldType;
        }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the manager ID
        //	Parameters:
        //		
        //	Return Value:
        //		Empty string if the manager is not found
        /////////////////////////////////////////////////////////////////////////////
        public String GetManager()
	    {
            bool bOk = true;

            int iIndex, iNumUsers;
		    // The stored manager name is compared to each user's logon and display name,
		    // case-sensitively.
		    string sManagerName = m_pOpportunity.Manager;
		    string sManagerId = "";

		    iNumUsers = m_pActFW.Users.Users.Length;
		    iIndex = 0;
		    if(iIndex < iNumUsers)
		    {
			    do
			    {
                    // Equals(bOk) compares the bool result with true, so this is a plain or of the
                    // two matches; the first matching user wins.
                    if (m_pActFW.Users.Users[iIndex].UserLogOn.Equals(sManagerName).Equals(bOk) ||
				        m_pActFW.Users.Users[iIndex].DisplayName.Equals(sManagerName).Equals(bOk))
				    {
					    break;
				    }

				    ++iIndex;
			    }
			    while(iIndex < iNumUsers);

                // When the loop runs to the end with no match, iIndex equals iNumUsers and the
                // empty string is returned.
                if (iIndex < iNumUsers)
                {
                    Guid pManagerId = m_pActFW.Users.Users[iIndex].ID;
			        sManagerId = pManagerId.ToString();
                }
		    }

		    return sManagerId;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Sets ID for contact for saving to database
        //	Parameters:
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public bool	SetContactId(String sID)
	    {
		    int	iIndex, iTotal;
		    Guid[] pIds;
            string[] psIds;

            bool bOk = false;

		    try
		    {
                char[] delimiterChars = { '\t' };

                // Trim removes surrounding whitespace, so a trailing tab does not give an empty
                // last ID.
                sID = sID.Trim();

			    psIds = sID.Split(delimiterChars);
			    iTotal = psIds.Length;

			    iIndex = 0;

			    pIds = new Guid[iTotal];

			    iIndex = 0;

			    while(iIndex < iTotal)
			    {
                    // An ID that is not a valid Guid, or an empty input, throws; the catch logs it
                    // and false is returned.
                    pIds[iIndex] = new Guid(psIds[iIndex]);
				    ++iIndex;
			    }

			    ListManager pContacts = new ListManager(m_pActFW, 'C');
			    pContacts.RetrieveListByID(pIds);

			    bOk = true;
		    }
		    catch(Exception e)
		    {
			    Module1.SellazaErrorLogWrite("Exception: SellazaAct7OpportunityTable::SetContactId()", null);
			    Module1.SellazaErrorLogWrite(e.ToString(), e);
		    }

		    return bOk;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the stage list corresponding to process
        //	Parameters:
        //		(in) sProcessName - Name of the process
        //		(in) sStageName - Name of the stage we are trying to find
        //	Return Value:
        //		NULL on error (stage/process not found), non-NULL on success
        /////////////////////////////////////////////////////////////////////////////
        public Stage GetStage(string sProcessName, string sStageName)
	    {
		    Stage pRetStage = null;
		    bool bFoundStage = false;

		    try
		    {
		        Module1.SellazaLogWrite("GetStage(" + sProcessName + ", " + sStageName + ")");

		        Process pProcess = null;

		        // Matching ignores case because both sides are upper-cased.
		        if(sProcessName != null) sProcessName = sProcessName.ToUpper();
		        if(sStageName != null) sStageName = sStageName.ToUpper();

		        bool bMatch = false;

		        int iStageIndex, iNumStages;
		        int iProcessIndex = 0;
                int iNumProcesses = m_pActFW.StageManager.Processes.Length;

		        // A null process name matches every process, so the first process containing the
		        // stage wins.
		        for (iProcessIndex = 0; iProcessIndex < iNumProcesses && !bFoundStage; ++iProcessIndex)
		        {
			        bMatch = false;

                    pProcess = m_pActFW.StageManager.Processes[iProcessIndex];

                    if (pProcess != null)
			        {
				        if(sProcessName != null && pProcess.Name.ToUpper().Equals(sProcessName))
				        {
					        Module1.SellazaLogWrite("Process name match");
					        bMatch = true;
				        }
				        else if(sProcessName == null)
				        {
					        bMatch = true;
				        }

				        // With no stage name nothing is searched and the result is null.
				        if(bMatch && sStageName != null)
				        {
					        iNumStages = pProcess.Stages.Length;
					        for (iStageIndex = 0; iStageIndex < iNumStages; ++iStageIndex)
					        {
						        // pRetStage keeps the last stage checked even when nothing
						        // matches; the bFoundStage check below resets it to null.
						        pRetStage = pProcess.Stages[iStageIndex];

						        if (pRetStage != null && pRetStage.Name.ToUpper().Equals(sStageName))
						        {
							        Module1.SellazaLogWrite("Found stage name match");
							        bFoundStage = true;
							        break;
						        }
					        }
				        }
			        }
		        }
		    }
		    catch(Exception e)
		    {
			    Module1.SellazaErrorLogWrite("Exception: SellazaAct7OpportunityTable::GetStage()", null);
			    Module1.SellazaErrorLogWrite(e.ToString(), e);
			    bFoundStage = false;
		    }

		    if(bFoundStage == false)
		    {
			    Module1.SellazaLogWrite("Stage not found");
			    pRetStage = null;
		    }

		    return pRetStage;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Retrieves the products of the current opportunity
        //	Parameters:
        //	Return Value:
        //		FALSE on error, TRUE on success
        /////////////////////////////////////////////////////////////////////////////
        public bool SortProducts()
	    {
		    bool bOk = false;

		    try
		    {
                Opportunity pOpportunity = m_pOpportunity;

                if (pOpportunity != null)
                {
                    // A null opportunity returns false without querying.
                    m_pProducts.RetrieveListByOpportunity(pOpportunity, (SortCriteria)null);
		            bOk = true;
                }
		    }
		    catch(Exception e)
		    {
			    Module1.SellazaErrorLogWrite("Exception: SellazaAct7OpportunityTable::SortProducts()", null);
			    Module1.SellazaErrorLogWrite(e.ToString(), e);
		    }

		    return bOk;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Converts the Act! field name to the field descriptor
        //	Parameters:
        //		(in) sFieldName - Act! field name
        //	Return Value:
        //		Field descriptor
        //		NULL if not found
        /////////////////////////////////////////////////////////////////////////////
        protected DBFieldDescriptor GetFieldDescriptor(string sFieldName)
	    {
		    DBFieldDescriptor pRetDesc;

            // These names go through the standard field enum instead of a name lookup; MANAGERID
            // maps to the Manager field.
            if(sFieldName.Equals("STATUS"))
			    pRetDesc = m_pActFW.Opportunities.GetMutableEntityFieldDescriptor(StandardOpportunityField.Status);
            else if(sFieldName.Equals("PROBABILITY"))
			    pRetDesc = m_pActFW.Opportunities.GetMutableEntityFieldDescriptor(StandardOpportunityField.Probability);
            else if(sFieldName.Equals("PRODUCTTOTAL"))
			    pRetDesc = m_pActFW.Opportunities.GetMutableEntityFieldDescriptor(StandardOpportunityField.ProductTotal);
            else if(sFieldName.Equals("PROCESSNAME"))
			    pRetDesc = m_pActFW.Opportunities.GetMutableEntityFieldDescriptor(StandardOpportunityField.ProcessName);
            else if(sFieldName.Equals("MANAGERID"))
			    pRetDesc = m_pActFW.Opportunities.GetMutableEntityFieldDescriptor(StandardOpportunityField.Manager);
		    else
                pRetDesc = this.m_pActFW.Opportunities.GetMutableEntityFieldDescriptor(sFieldName);

		    return pRetDesc;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the IDs of all groups, which are invisible to this opportunity.
        //		Always returns an empty string.
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected string GetOpportunityInvisibleGroups()
	    {
            return "";
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the IDs of all groups, which are visible to this opportunity,
        //		and concatenates the IDs together into one delimitted string.
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected string GetOpportunityVisibleGroups()
	    {
		    string sGroupIds = "";
		    int iNumGroups;

		    GroupList groups;
		    groups = m_pOpportunity.GetGroups(null);

            iNumGroups = groups.Count;
		    for(int index = 0; index < iNumGroups; ++index)
		    {
			    // The text is each group's ToString(), which may not be its ID.
			    string tempStr = groups[index].ToString();

			    // The first group string has no leading tab; later ones are tab-prefixed.
			    if (sGroupIds.Equals(""))
			    {
				    sGroupIds += tempStr;
			    }
			    else
			    {
				    sGroupIds += "\t" + tempStr;
			    }
		    }

		    return sGroupIds;
	    }


        /////////////////////////////////////////////////////////////////////////////
        //	Description:
        //		Gets the IDs of all companies, which are visible to this opportunity,
        //		and concatenates the IDs together into one delimitted string.
        //	Parameters:
        //	Return Value:
        /////////////////////////////////////////////////////////////////////////////
        protected string GetOpportunityVisibleCompanies()
	    {
		    string sCompanyIds = "";
		    int iNumCompanies;

            Act.Framework.Companies.CompanyList companies;
		    companies = m_pOpportunity.GetCompanies(null);

            iNumCompanies = companies.Count;
		    for(int index = 0; index < iNumCompanies; ++index)
		    {
			    // As with groups, each company is written with ToString(), tab-joined.
			    string tempStr = companies[index].ToString();

			    if (sCompanyIds.Equals(""))
			    {
				    sCompanyIds += tempStr;
			    }
			    else
			    {
				    sCompanyIds += "\t" + tempStr;
			    }
		    }

		    return sCompanyIds;
	    }
    }
}

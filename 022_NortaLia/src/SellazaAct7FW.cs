using System;
using Act.Framework;
using System.Collections;		// for ArrayList
using System.Runtime.InteropServices;

internal partial class SellazaAct7FW
{
	protected int m_iExceptionType = 0;

	//for separating the GetLastError()
	protected string m_psLastError = "";

  //the dictionary names to try
  protected ArrayList m_psLocaleAttempts = null;

  //current index into m_psLocaleAttempts
  protected int m_iOnLocaleAttempt = -1;

  //Counter
  protected int m_iCounter = 0 ;

  // Class constructor
  public SellazaAct7FW()
  {
    m_pActFW = new ActFramework();
   	// Every table shares one framework instance, so they all work through the same connection.
   	m_pContactTable = new SellazaAct7ContactTable(m_pActFW);
   	m_pDateBookTable = new SellazaAct7ActivityTable(m_pActFW);
   	m_pToDoTable = new SellazaAct7ActivityTable(m_pActFW);
   	m_pNoteTable = new SellazaAct7NoteTable(m_pActFW);
   	m_pHistoryTable = new SellazaAct7HistoryTable(m_pActFW);
   	m_pSecondaryContactTable = new SellazaAct7ContactTable(m_pActFW);
   	// The memo table is a note table that is flagged as a memo table just below, as the secondary
   	// contact table is flagged as secondary.
   	m_pMemoTable = new SellazaAct7NoteTable(m_pActFW);
    m_pOpportunityTable = new SellazaAct7OpportunityTable(m_pActFW);
    m_pCompanyTable = new SellazaAct7CompanyTable(m_pActFW);
    m_pGroupTable = new SellazaAct7GroupTable(m_pActFW);

    ((SellazaAct7ContactTable) m_pSecondaryContactTable).m_bIsSecondary = true;
    ((SellazaAct7NoteTable) m_pMemoTable).m_bIsMemo = true;

  }
  // This version only needed for C++
  [return: MarshalAs(UnmanagedType.U1)]
  public bool Connect(string sActDB, string sUserName, string sUserPWD)
  {
    // Passes null as the fourth argument of the longer overload.
    return Connect(sActDB, sUserName, sUserPWD, null);
  }
  
	// Gets a double from a table field type
  public double GetFieldAsDouble(sbyte cType, string sName)
  {
		double dResult = 0;

   	try
    {
    	SellazaAct7Table pTable = GetTable(cType);
      // The assert fires only in debug builds; in release an unknown type code returns 0.
      System.Diagnostics.Debug.Assert(pTable != null);
    	if (pTable != null)
      {
      	dResult = pTable.GetFieldAsDouble(sName);
      }	
    }
   	catch(Exception e)
    {
    	Module1.SellazaErrorLogWrite("Exception: SellazaAct7Framework::GetFieldAsDouble(char, String)", null);
    	Module1.SellazaErrorLogWrite("Field: " + sName + ", Type: " + cType, null);
   	  if (e != null)
   	  {
    		 Module1.SellazaErrorLogWrite (e.ToString(), e);
     	}
 			// don't rethrow it !
   	}
   	// Errors are logged and swallowed, so 0 can mean either a real zero or a failure.
   	return dResult;
  }

 	// Gets a byte array from a variant field type
  public byte [] GetFieldAsBinary(sbyte cType, string sName)
  {
		byte [] arrResult = null;

   	try
    {
      SellazaAct7Table pTable = GetTable(cType);
      System.Diagnostics.Debug.Assert(pTable != null);
      if (pTable != null)
      {
        arrResult = pTable.GetFieldAsBinary(sName);
      }	
    }
		catch (Exception e)
		{
			Module1.SellazaErrorLogWrite("Exception: SellazaAct7Framework::GetFieldAsBinary(char, String)", null);
    	Module1.SellazaErrorLogWrite("Field: " + sName + ", Type: " + cType, null);
   	  if (e != null)
   	  {
    		 Module1.SellazaErrorLogWrite(e.ToString(), e);
   	  }	
			// don't rethrow it !
		}
		// null is returned both for an unknown table and after a logged failure.
		return arrResult;
	}
  
  public void FixMemory()
  {
    // Waiting for pending finalizers after the collection lets objects released by the framework
    // be finalized before this call returns.
    GC.Collect();
    GC.WaitForPendingFinalizers();
  }

	//Gets a somewhat semi standardized preference name
	public string GetPreferenceName(int iSectionType, string sPreferenceName)
  {
   //unknown section
    if (0 == iSectionType)
   	{
   		return (sPreferenceName);
    }

 		string sName = null;

 		if (1 == iSectionType)
 		{
   		sName = "ACTOUTLOOKSYNC";
  	}
   	else if (2 == iSectionType)
   	{
   		sName = "GI";
 		}

    // Needs a connected user; the id is upper-cased, so the result reads like "USERID_GI_name". A
    // section other than 0, 1 or 2 leaves sName null, which gives "USERID__name".
    string sUser =  m_pActFW.CurrentUser.ID.ToString();
    sUser = sUser.ToUpper();

    return (sUser + "_" + sName + "_" + sPreferenceName);
  }

  /****************************
  * Private data members, in Class
  ****************************/ 
  protected ActFramework m_pActFW; //root api interface
  protected SellazaAct7Table m_pContactTable; //yeah... all the SellazaAct7...Table's are really the same type,
  protected SellazaAct7Table m_pDateBookTable; //just like the 4 tables in a jet ACT!Database
  protected SellazaAct7Table m_pToDoTable;
  protected SellazaAct7Table m_pNoteTable;
  protected SellazaAct7Table m_pHistoryTable;
  protected SellazaAct7Table m_pSecondaryContactTable;
  protected SellazaAct7Table m_pMemoTable;
  protected SellazaAct7Table m_pOpportunityTable;
  protected SellazaAct7Table m_pCompanyTable;
  protected SellazaAct7Table m_pGroupTable;
  protected ArrayList m_gGroups = null;
}

using System;
using System.Windows.Forms;
using System.Collections;

using Act.Framework;
using Act.Framework.Database;

namespace EvveNex
{
	internal partial class SellazaAct7FW
	{
        // Members
        protected ActFramework	    m_pActFW;
        /// <summary>
        /// All ten table fields below are built on m_pActFW, so a connection made through that one
        /// object serves every table.
        /// </summary>
        protected SellazaAct7Table      m_pContactTable;
        protected SellazaAct7Table      m_pDateBookTable;
        protected SellazaAct7Table      m_pToDoTable;
        protected SellazaAct7Table      m_pNoteTable;
        protected SellazaAct7Table      m_pHistoryTable;
        protected SellazaAct7Table      m_pSecondaryContactTable;
        protected SellazaAct7Table      m_pMemoTable;
        protected SellazaAct7Table      m_pOpportunityTable;
        protected SellazaAct7Table      m_pCompanyTable;
        protected SellazaAct7Table       m_pGroupTable;
        protected ArrayList          m_gGroups;
        protected int               m_iExceptionType;
        protected String            m_psLastError;
        protected ArrayList         m_psLocaleAttempts;
        /// <summary>
        /// -1 means no entry of m_psLocaleAttempts has been tried yet; the constructor sets it
        /// while the list itself is still null.
        /// </summary>
        protected int               m_iOnLocaleAttempt;
        protected int               m_iCounter;

        public SellazaAct7FW()
        {
            m_pActFW = new ActFramework();
            m_pContactTable = new SellazaAct7ContactTable(m_pActFW);
            // The date book and to-do tables are two separate ActivityTable instances, and nothing
            // in this constructor sets them apart.
            m_pDateBookTable = new SellazaAct7ActivityTable(m_pActFW);
            m_pToDoTable = new SellazaAct7ActivityTable(m_pActFW);
            m_pNoteTable = new SellazaAct7NoteTable(m_pActFW);
            m_pHistoryTable = new SellazaAct7HistoryTable(m_pActFW);
            // Same class as the primary contact table; its m_bIsSecondary is set to true further
            // down, and that flag is the only difference this constructor makes between the two.
            m_pSecondaryContactTable = new SellazaAct7ContactTable(m_pActFW);
            // A second NoteTable; it is flagged as the memo table below through m_bIsMemo.
            m_pMemoTable = new SellazaAct7NoteTable(m_pActFW);
            m_pOpportunityTable = new SellazaAct7OpportunityTable(m_pActFW);
            m_pCompanyTable = new SellazaAct7CompanyTable(m_pActFW);
            m_pGroupTable = new SellazaAct7GroupTable(m_pActFW);
            m_iExceptionType = 0;
            m_psLastError = "";
            m_gGroups = null; // No specific group filter
            ((SellazaAct7ContactTable) m_pSecondaryContactTable).m_bIsSecondary = true;
            ((SellazaAct7NoteTable) m_pMemoTable).m_bIsMemo = true;
            m_psLocaleAttempts = null;
            m_iOnLocaleAttempt = -1;
            m_iCounter = 0;
        }

        public bool Connect(String sActDB, String sUserName, String sUserPWD)
        {
            // Passes null as the last argument, so callers that need no fourth value can use this
            // shorter form.
            return Connect(sActDB, sUserName, sUserPWD, null);
        }

        public void FixMemory()
        {
            // Collect queues unreachable objects that have finalizers, and the wait makes those
            // finalizers run before the method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    } // end SellazaAct7FW
	
}

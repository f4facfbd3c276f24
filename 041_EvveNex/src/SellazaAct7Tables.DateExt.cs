/*
 * Handles activity records: it positions on activities, writes double fields and looks up history
 * types by numeric id. The double SetField reads its field descriptor from m_pActFW.Activities and
 * writes into one of two targets. While m_bAddingRecord is set the value goes into
 * m_pActivityTemplate, and otherwise into m_pActivity. GetHistoryType scans the framework's
 * history types linearly and logs what it finds. GetPos logs the position before returning it.
 */
using System;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Histories;
using Act.Framework.Activities;
using Act.Framework.Groups;
using Act.Framework.Contacts;
using Act.Framework.ACTCompanies;
using Act.Framework.ACTOpportunities;
using Act.Framework.Database;
using Act.Framework.Expressions;

using LanroZo;

namespace EvveNex
{
	internal partial class SellazaAct7ActivityTable : SellazaAct7Table
	{
        // Members
        protected ListManager		    m_pActivities;
        protected Activity              m_pActivity;
        protected ActivityTemplate      m_pActivityTemplate;
        protected SellazaActivityListSplit  m_pActivityListSplit;
        protected ListManager		    m_pEvents;
        protected int                   m_iRecurDayType;
        protected int                   m_iRecurDay;
        protected bool                  m_bFilterCleared;
        protected String                m_psParentId;
        protected DateTime              m_dtExceptionStartTime;
        protected String                m_psSyncAccessorId;
        protected DateTime              m_dtStartFilter;
        protected DateTime              m_dtEndFilter;
        protected String                m_sLastDatabase;
        protected int                   m_iOnEvent;

        // Utility Functions
        public override int GetPos()
        {		
            int iReturn;

            iReturn = m_iDBPos;

            // iReturn only feeds the log message; it holds the same value as m_iDBPos, so
            // returning either gives the same result.
            Module1.SellazaLogWrite("SellazaAct7ActivityTable::GetPos() returning" + iReturn.ToString());

            return m_iDBPos;
        }
		
		public override bool SetField(String sFieldName, ref Double bValue)
		{
			bool bReturn;

            // Assume failure
            bReturn = false;

            // A null name skips the descriptor lookup entirely, and the method returns false.
            if (sFieldName != null) 
            {		
			    // During an add the value lands in the template, not the current activity. For
			    // example, SetField("x", ref 2.5) after an add has begun writes into
			    // m_pActivityTemplate.
			    if(m_bAddingRecord)
			    {
				    bReturn = InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName), m_pActivityTemplate, ref bValue);
			    }
			    else
			    {
				    bReturn = InternalSetField(m_pActFW.Activities.GetFieldDescriptor(sFieldName), m_pActivity, ref bValue);
			    }
            };

            return bReturn;
		}

        /// <summary>
        /// Does no preparation and always reports success.
        /// </summary>
        public override bool EditRecord()
        {
            return true;
        }

        /// <summary>
        /// Returns the first history type whose HistoryTypeId matches, or null. With type ids [3,
        /// 7, 9], an argument of 7 returns the second entry, while 5 logs "Returning NULL" and
        /// returns null. A null array from GetHistoryTypes also yields null.
        /// </summary>
        protected HistoryType GetHistoryType(int eHistoryType)
        {
            HistoryType pType;
            HistoryType[] aTypes;
            int iCount;
            int iOnType;

            Module1.SellazaLogWrite("GetHistoryType(" + eHistoryType + ")");

            // Assume failure
            pType = null;
            
            // Get the histories
            aTypes = m_pActFW.Histories.GetHistoryTypes();
            if (aTypes != null)
            {
                // Search them until we find the type
                iCount = aTypes.Length;
                // The break stops at the first match, so if two types share an id, the earlier one
                // wins.
                for (iOnType = 0; iOnType < iCount; iOnType++)
                {
                    if (aTypes[iOnType].HistoryTypeId == eHistoryType)
                    {
                        pType = aTypes[iOnType];
                        break;
                    }
                }
            }

            if (pType != null)
            {
                Module1.SellazaLogWrite("Returning " + pType.ActivityTypeName);
            } 
            else
            {
                Module1.SellazaLogWrite("Returning NULL");
            }

            return pType;
        }
	} // end SellazaAct7ActivityTable
}

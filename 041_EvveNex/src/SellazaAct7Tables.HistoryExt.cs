using System;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Histories;

using LanroZo;

namespace EvveNex
{
	internal partial class SellazaAct7HistoryTable : SellazaAct7Table
	{
        // Members
        protected ListManager	        m_pHistories;
        protected History               m_pCurrentHistory;

        /// <summary>
        /// 'H' selects the history list.
        /// </summary>
        public SellazaAct7HistoryTable(ActFramework pActFW) : base(pActFW)
        {
            m_pHistories = null;
            m_pCurrentHistory = null;

            m_pHistories = new ListManager(pActFW, 'H');
        }

        public SellazaAct7HistoryTable()
        {
            m_pHistories = null;
            m_pCurrentHistory = null;
        }

        // Constructive
        public override bool Open()
        {
            return true;
        }

        // Utility Functions
        public override bool Sort(String sField, bool bAscending)
        {
            // We can't sort what is already sorted
            return false;
        }

        public override int GetCount()
        {
            // -1 means no list is set, which is not the same as an empty table (0).
            int iRet = -1;

            if (m_pHistories != null)
            {
                iRet = m_pHistories.Count;
            }

            return iRet;
        }

        public override int GetPos()
        {
            return m_iDBPos;
        }

        /////////////////////////////////////////////////////
        // Setters
        //
        /// <summary>
        /// Sets a field that has a value of a double
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="dValue"></param>
        /// <returns></returns>
        public override bool SetField(String sFieldName, ref double dValue)
        {
            // Copied before logging so that the ref argument is read once; the value written is
            // still the caller's variable.
            Double dVal = dValue;
            Module1.SellazaLogWrite("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + dVal.ToString() + ")");
            return InternalSetField( m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, ref dValue );
        }

        /// <summary>
        /// Sets a field that has a value of a boolean
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="bValue"></param>
        /// <returns></returns>
        public override bool SetField(String sFieldName, ref bool bValue)
        {
            bool bVal = bValue;
            Module1.SellazaLogWrite("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + bVal.ToString() + ")");
            return InternalSetField(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, ref bValue);
        }

        /// <summary>
        /// Sets a field that has a value of a datetime
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="dValue"></param>
        /// <returns></returns>
        public override bool SetField(String sFieldName, ref DateTime dValue)
        {
            Module1.SellazaLogWrite("SellazaAct7HistoryTable::SetField(" + sFieldName + ", " + dValue.ToString() + ")");
            return InternalSetField(m_pActFW.Histories.GetFieldDescriptor(sFieldName), m_pCurrentHistory, ref dValue);
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override bool SetFlag(String sFlag, bool bValue)
        {
            return base.SetFlag (sFlag, bValue);
        }
    } // end SellazaAct7HistoryTable
}

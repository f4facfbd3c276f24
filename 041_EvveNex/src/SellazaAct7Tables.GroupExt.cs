/*
 * Wraps group records behind the common table interface. Every getter and setter passes the
 * descriptor from GetFieldDescriptor and the current group, m_pGroup, to the shared Internal
 * helpers in the base class. Only the constructor that takes a framework builds a 'G' ListManager.
 * The three-argument Sort ignores the type filter, and EditRecord and SetFlag add no behaviour of
 * their own.
 */
using System;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Database;

using LanroZo;

namespace EvveNex
{
	internal partial class SellazaAct7GroupTable : SellazaAct7Table
	{
		// Members
		protected LanroZo.ListManager	m_pGroups;
        protected Group          m_pGroup;

        public SellazaAct7GroupTable(ActFramework pActFW) : base(pActFW)
        {
            m_pGroups = null;
            m_pGroup = null;

            // Only this constructor creates the list manager; the parameterless one leaves
            // m_pGroups null.
            m_pGroups = new ListManager(pActFW, 'G');
        }

        public SellazaAct7GroupTable()
        {
            m_pGroups = null;
            m_pGroup = null;
        }

        // Utility Functions
        public override bool Sort(String sTypes, String sField, bool bAscending)
        {
            // sTypes is dropped, so sorting uses only the field name and the direction.
            return Sort(sField, bAscending);
        }

        public override int GetPos()
        {
            return (m_iDBPos);
        }
        /////////////////////////////////////////////////////
		//
		// Getters
		//	
		public override DateTime GetFieldAsDate(String sFieldName)
		{			
            // Each accessor acts on m_pGroup, so reads and writes apply to whichever group record
            // is current at the time of the call.
            return InternalGetFieldAsDate( GetFieldDescriptor(sFieldName), m_pGroup ); 
		}

		public override int GetFieldAsInt(String sFieldName)
		{
            return InternalGetFieldAsInt( GetFieldDescriptor(sFieldName), m_pGroup );
		}

		public override bool GetFieldAsBool(String sFieldName)
		{
            return InternalGetFieldAsBool( GetFieldDescriptor(sFieldName), m_pGroup );
		}

        public override Double GetFieldAsDouble(String sFieldName)
        {
            return InternalGetFieldAsDouble( GetFieldDescriptor(sFieldName), m_pGroup );
        }

        //
        // Setters
        //
        public override bool SetField(String sFieldName, ref Double dValue)
        {
            // Goes through the base Double helper: Act signed and unsigned number fields receive a
            // Decimal converted from dValue, and any other field type receives the double
            // unchanged.
            return InternalSetField( GetFieldDescriptor(sFieldName), m_pGroup, ref dValue );
        }

        public override bool SetField(String sFieldName, ref bool bValue)
        {
            return InternalSetField( GetFieldDescriptor(sFieldName), m_pGroup, ref bValue );
        }

        public override bool SetField(String sFieldName, ref int iValue)
        {
            return InternalSetField( GetFieldDescriptor(sFieldName), m_pGroup, ref iValue );
        }

        public override bool SetField(String sFieldName, ref DateTime dValue)
        {
            return InternalSetField( GetFieldDescriptor(sFieldName), m_pGroup, ref dValue );
        }

        public override bool EditRecord()
        {
            // No preparation is needed before editing a group; this always returns true.
            return true;
        }

        public override bool SetFlag(String sFlag, bool bValue)
        {
            // Defers entirely to the base implementation.
            return base.SetFlag (sFlag, bValue);
        }
    } // end SellazaAct7GroupTable
}

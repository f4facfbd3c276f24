/*
 * Presents Act! opportunities and their product lines as one table. m_bSubRecord picks the target
 * row. While it is false, position and field calls work on m_pOpportunity at m_iDBPos. While it is
 * true, they go to the product helpers, and GetPos reports m_iOnSubRecord. GetManager maps the
 * opportunity's manager name to the matching user's ID, and EditRecord resets the cached process
 * and stage names.
 */
using System;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Act.Shared;
using LanroZo;

using System.Runtime.InteropServices;

namespace EvveNex
{
	internal partial class SellazaAct7OpportunityTable : SellazaAct7Table
	{
		protected LanroZo.ListManager m_pOpportunities;
		protected Act.Framework.Opportunities.Opportunity m_pOpportunity;
		protected Act.Framework.Opportunities.OpportunityProduct m_pOpportunityProduct;
		/// <summary>
		/// Selects opportunity or product rows; GetPos, GetFieldAsBool and each SetField overload
		/// check it before doing anything else.
		/// </summary>
		protected bool m_bSubRecord;
		/// <summary>
		/// Position that GetPos reports while m_bSubRecord is true.
		/// </summary>
		protected int m_iOnSubRecord;
		protected bool m_bFilterCleared;
		protected LanroZo.ListManager m_pProducts;
		protected Act.Framework.Contacts.Contact m_pContact;
		protected string m_sProcessName;
		protected string m_sStageName;
		protected string m_psSyncManagerId;
		
		public SellazaAct7OpportunityTable(Act.Framework.ActFramework pActFW) : base (pActFW)
		{
			m_pOpportunities = null;
			m_pOpportunity = null;
			m_pOpportunityProduct = null;
			// Only this constructor creates the opportunity list, using the 'O' code; the
			// parameterless one leaves it null.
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
		
		public SellazaAct7OpportunityTable() : base()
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
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Sort(string sTypes, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
		{
			return Sort(sField, bAscending);
		}
		
		public override int GetPos()
		{
			int functionReturnValue = 0;
			// Example: with m_bSubRecord true and m_iOnSubRecord 2, this returns 2 whatever
			// m_iDBPos holds.
			if (m_bSubRecord)
			{
				functionReturnValue = m_iOnSubRecord;
			}
			else
			{
				functionReturnValue = m_iDBPos;
			}
			return functionReturnValue;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetFieldAsBool(string sFieldName)
		{
			if (m_bSubRecord)
			{
				return GetProductFieldAsBool(sFieldName);
			}
			
			return InternalGetFieldAsBool(GetFieldDescriptor(sFieldName), m_pOpportunity);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref double bValue)
		{
			if (m_bSubRecord)
			{
				// Product rows have their own setter, so m_pOpportunity is not written on this
				// path.
				return SetProductField(sFieldName, ref bValue);
			}
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pOpportunity, ref bValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref bool bValue)
		{
			if (m_bSubRecord)
			{
				return SetProductField(sFieldName, ref bValue);
			}
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pOpportunity, ref bValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref int iValue)
		{
			if (m_bSubRecord)
			{
				return SetProductField(sFieldName, ref iValue);
			}
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pOpportunity, ref iValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool EditRecord()
		{
			// Drops the cached process and stage names; nothing else changes, and the call always
			// reports success.
			m_sProcessName = null;
			m_sStageName = null;
			return true;
		}
		
		public string GetManager()
		{
			bool bOk = true;
			int i = 0;
			int iNumUsers = 0;
			string sUser = "";
			// Reads the manager from m_pOpportunity, so an opportunity must be loaded before this
			// is called.
			string sSearchUser = m_pOpportunity.Manager;
			
			iNumUsers = m_pActFW.Users.Users.Length;
			
			for (i = 0; i < iNumUsers; i++)
			{
				
				// A user matches when the logon name or the display name equals the manager string
				// exactly, by an ordinal, case-sensitive comparison. Because bOk is true, the ==
				// test just keeps the Equals result.
				if ((m_pActFW.Users.Users[i].UserLogOn.Equals(sSearchUser) == bOk) || (m_pActFW.Users.Users[i].DisplayName.Equals(sSearchUser) == bOk))
				{
					Guid guidTemp = m_pActFW.Users.Users[i].ID;
					// The first match wins; its ID is returned as GUID text, 32 hex digits split
					// by hyphens into groups of 8-4-4-4-12.
					sUser = guidTemp.ToString();
					break;
				}
			}
			// Empty string when no user matches or the user list is empty.
			return sUser;
		}
		
		protected string GetOpportunityInvisibleGroups()
		{
			// Always empty, so no groups are reported as hidden.
			return "";
		}
	}
}

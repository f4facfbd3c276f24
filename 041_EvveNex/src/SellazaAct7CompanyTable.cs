/*
 * Exposes Act! company records through the shared SellazaAct7Table calls. Each typed field getter
 * and setter turns the field name into a descriptor with GetFieldDescriptor. It then hands that
 * descriptor and the current company in m_pCompany to the matching Internal helper of the base
 * class. The sort overload that takes a type list drops the list. Editing and flag setting add
 * nothing specific to companies.
 */
using System;
using Act.Framework;
using Act.Framework.Companies;
using Act.Shared;
using LanroZo;

using System.Runtime.InteropServices;

namespace EvveNex
{
	internal partial class SellazaAct7CompanyTable : SellazaAct7Table
	{
		/// <summary>
		/// List manager built by the framework constructor with the 'Y' code; the parameterless
		/// constructor leaves it null.
		/// </summary>
		protected LanroZo.ListManager m_pCompanies;
		/// <summary>
		/// Company whose fields every getter and setter here reads or writes; both constructors
		/// leave it null.
		/// </summary>
		protected Act.Framework.Companies.Company m_pCompany;
		
		
		public SellazaAct7CompanyTable(Act.Framework.ActFramework pActFW) : base (pActFW)
		{
			m_pCompanies = null;
			m_pCompany = null;
			// Replaces the null assigned just above, so after this constructor the list manager is
			// always set.
			m_pCompanies = new LanroZo.ListManager(pActFW, 'Y');
		}
		
		public SellazaAct7CompanyTable() : base()
		{
			m_pCompanies = null;
			m_pCompany = null;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Sort(string sTypes, string sField, [MarshalAs(UnmanagedType.U1)] bool bAscending)
		{
			// sTypes is ignored: the result depends only on the field name and the direction.
			return Sort(sField, bAscending);
		}
		
		public override int GetPos()
		{
			// No sub-record state is kept here, so the position is just the inherited m_iDBPos.
			return m_iDBPos;
		}
		
		public override DateTime GetFieldAsDate(string sFieldName)
		{
			return InternalGetFieldAsDate(GetFieldDescriptor(sFieldName), m_pCompany);
		}
		
		public override int GetFieldAsInt(string sFieldName)
		{
			return InternalGetFieldAsInt(GetFieldDescriptor(sFieldName), m_pCompany);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetFieldAsBool(string sFieldName)
		{
			return InternalGetFieldAsBool(GetFieldDescriptor(sFieldName), m_pCompany);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref double dValue)
		{
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pCompany, ref dValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref bool bValue)
		{
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pCompany, ref bValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref int iValue)
		{
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pCompany, ref iValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetField(string sFieldName, ref DateTime dValue)
		{
			return InternalSetField(GetFieldDescriptor(sFieldName), (object)m_pCompany, ref dValue);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool EditRecord()
		{
			// Nothing is prepared before a company edit, so this reports success without changing
			// any state.
			return true;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetFlag(string sFlag, [MarshalAs(UnmanagedType.U1)] bool bValue)
		{
			// Adds nothing to the base behaviour; the flag and its value pass through unchanged.
			return base.SetFlag(sFlag, bValue);
		}
	}
}

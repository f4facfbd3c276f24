/*
 * Stores the inputs for a split activity list: filters, sort, type string, list manager, framework
 * and a start and end time. It collects SellazaListItem entries in m_aList, each an activity type
 * id with its own time range. The constructor stores every input, creates the empty list and then
 * calls CreateBaseListItems.
 */
using System;
using System.Collections;

using Act.Framework.Activities;
using Act.Framework;
using Act.Shared;
using LanroZo;

namespace EvveNex
{
	internal partial class SellazaActivityListSplit
	{
		protected IFilterCriteria[] m_pFilter;
		protected string m_sTypes;
		protected ActivitySortCriteria m_pSort;
		protected LanroZo.ListManager m_pList;
		protected System.Collections.ArrayList m_aList;
		protected Act.Framework.ActFramework m_pActFW;
		protected System.DateTime m_dtStart;
		protected System.DateTime m_dtEnd;
		
		public SellazaActivityListSplit(IFilterCriteria[] pFilter, ActivitySortCriteria pSort, string sTypes, LanroZo.ListManager pList, Act.Framework.ActFramework pActFW, System.DateTime dtStart, System.DateTime dtEnd)
		{
			m_pFilter = pFilter;
			m_sTypes = sTypes;
			m_pSort = pSort;
			m_pList = pList;
			m_aList = new System.Collections.ArrayList();
			m_pActFW = pActFW;
			m_dtStart = dtStart;
			m_dtEnd = dtEnd;
			// Runs last, once every field holds its value and m_aList exists.
			CreateBaseListItems();
		}
		
		protected void AddListItem(int iActivityTypeId, System.DateTime dtStart, System.DateTime dtEnd)
		{
			int ActivityTypeId = iActivityTypeId;
			// Each entry is logged with its type id and time bounds before it is stored.
			Module1.SellazaLogWrite("Adding list item: " + ActivityTypeId.ToString() + ", Min = " + dtStart.ToString() + ", Max = " + dtEnd.ToString());
			m_aList.Add(new SellazaListItem(iActivityTypeId, dtStart, dtEnd));
		}
		
		public void Dispose()
		{
			// Only suppresses finalization; nothing is released and m_aList is left as it is.
			System.GC.SuppressFinalize(this);
		}
	}
	
	/// <summary>
	/// One entry: an activity type id with the start and end times passed to AddListItem.
	/// </summary>
	internal class SellazaListItem
	{
		public int m_iActivityTypeId;
		public System.DateTime m_dtStart;
		public System.DateTime m_dtEnd;
		
		public SellazaListItem(int iActivityTypeId, System.DateTime dtStart, System.DateTime dtEnd)
		{
			m_iActivityTypeId = iActivityTypeId;
			m_dtStart = dtStart;
			m_dtEnd = dtEnd;
		}
		
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	}
}

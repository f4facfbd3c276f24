using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using Act.Framework.ComponentModel;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace NortaLia
{
    /// <summary>
    /// The cursor pieces the tables share: moving over a ListManager's list, reading and writing a field
    /// through its descriptor, listing by a parent record, and the value setters the native entry points call.
    /// </summary>
    internal abstract partial class SellazaAct7Table
    {
        /// <summary>
        /// The parent a table is listed under (see Sort by parent): its ListManager type code and id.
        /// </summary>
        protected sbyte m_cParentType = 0;
        protected string m_sParentId = null;

        // A table without its own setter for these values hands them on to SetField(string, ValueType).
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetField(string sFieldName, [MarshalAs(UnmanagedType.U1)] bool bValue)
        {
            return SetField(sFieldName, (ValueType)bValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetField(string sFieldName, int iValue)
        {
            return SetField(sFieldName, (ValueType)iValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetField(string sFieldName, double dValue)
        {
            return SetField(sFieldName, (ValueType)dValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetField(string sFieldName, DateTime dtValue)
        {
            return SetField(sFieldName, (ValueType)dtValue);
        }

        /// <summary>
        /// Dates are given as "yyyy-MM-dd HH:mm:ss", other values in the invariant culture; "" when the field
        /// or the record is missing or the field is empty.
        /// </summary>
        protected string InternalGetFieldAsString(DBFieldDescriptor pFieldDesc, object pItem)
        {
            object pValue = InternalGetValue(pFieldDesc, pItem);
            if (pValue is DateTime)
            {
                return Module1.DateTimeToSellazaString((DateTime)pValue);
            }
            return Convert.ToString(pValue, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// 1 January 1900 when the field or the record is missing, the field is empty or not a date.
        /// </summary>
        protected DateTime InternalGetFieldAsDate(DBFieldDescriptor pFieldDesc, object pItem)
        {
            return InternalGetFieldAs(pFieldDesc, pItem, new DateTime(1900, 1, 1, 0, 0, 0));
        }

        protected int InternalGetFieldAsInt(DBFieldDescriptor pFieldDesc, object pItem)
        {
            return InternalGetFieldAs(pFieldDesc, pItem, 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool InternalGetFieldAsBool(DBFieldDescriptor pFieldDesc, object pItem)
        {
            return InternalGetFieldAs(pFieldDesc, pItem, false);
        }

        protected double InternalGetFieldAsDouble(DBFieldDescriptor pFieldDesc, object pItem)
        {
            return InternalGetFieldAs(pFieldDesc, pItem, 0.0);
        }

        /// <summary>
        /// Text goes into a text field as it is; any other field takes it converted to its type (dates as
        /// "yyyy-MM-dd HH:mm:ss"), and "" clears it. Returns false when the field is missing or the text does
        /// not convert.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool InternalSetField(DBFieldDescriptor pFieldDesc, object pItem, string sValue)
        {
            bool bResult = false;

            try
            {
                if (pFieldDesc != null)
                {
                    object pValue = sValue;
                    if (pFieldDesc.PropertyType != typeof(string))
                    {
                        pValue = string.IsNullOrEmpty(sValue) ? null : Convert.ChangeType(sValue, pFieldDesc.PropertyType, CultureInfo.InvariantCulture);
                    }
                    pFieldDesc.SetValue(pItem, pValue);
                    bResult = true;
                }
            }
            catch (Exception e)
            {
                Module1.SellazaErrorLogWrite("InternalSetField(" + pFieldDesc.ColumnName + ", " + sValue + ")", null);
                Module1.SellazaErrorLogWrite(e.ToString(), e);
            }

            return bResult;
        }

        private object InternalGetValue(DBFieldDescriptor pFieldDesc, object pItem)
        {
            object pValue = (pFieldDesc != null && pItem != null) ? pFieldDesc.GetValue(pItem) : null;
            return (pValue is string && ((string)pValue).Length == 0) ? null : pValue;
        }

        private T InternalGetFieldAs<T>(DBFieldDescriptor pFieldDesc, object pItem, T tDefault)
        {
            try
            {
                object pValue = InternalGetValue(pFieldDesc, pItem);
                if (pValue != null)
                {
                    return (T)Convert.ChangeType(pValue, typeof(T), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                Module1.SellazaErrorLogWrite("InternalGetFieldAs" + typeof(T).Name + "(" + pFieldDesc.ColumnName + ")", null);
                Module1.SellazaErrorLogWrite(e.ToString(), e);
            }
            return tDefault;
        }

        /// <summary>
        /// Makes the record at iPos of the list the current one and returns it; outside the list there is no
        /// current record (position -1) and null is returned.
        /// </summary>
        protected object MoveTo(LanroZo.ListManager pList, int iPos)
        {
            object pItem = (pList != null && iPos >= 0 && iPos < pList.Count) ? pList.GetItem(iPos) : null;
            m_iDBPos = (pItem != null) ? iPos : -1;
            return pItem;
        }

        /// <summary>
        /// The position of the record with that id in the list, or -1 (also for an id that is not a Guid).
        /// </summary>
        protected int IndexOf(LanroZo.ListManager pList, string sId)
        {
            Guid gId;
            return (pList != null && pList.Count >= 0 && Guid.TryParse(sId, out gId)) ? pList.IndexOfKey(gId) : -1;
        }

        /// <summary>
        /// The group the table lists, from the group list SetGroups gave; null without one.
        /// </summary>
        protected Group GetCurrentGroup()
        {
            if (m_gGroupsList != null && m_iOnGroup >= 0 && m_iOnGroup < m_gGroupsList.Count)
            {
                return m_gGroupsList[m_iOnGroup] as Group;
            }
            return null;
        }

        /// <summary>
        /// Remembers the sort field and direction, and gives the criterion for the field (null when the field
        /// is unknown, which leaves the list unsorted).
        /// </summary>
        protected SortCriteria CreateSort(DBFieldDescriptor pField, string sField, bool bAscending)
        {
            m_sSortField = sField;
            m_bSortAscending = bAscending;
            m_iDBPos = -1;
            return (pField == null) ? null : new SortCriteria(pField, bAscending ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }

        /// <summary>
        /// The record of that ListManager type code ('C', 'Y', 'G', 'O') and id, or null.
        /// </summary>
        protected object GetRecord(char cType, string sId)
        {
            Guid gId;
            if (!Guid.TryParse(sId, out gId))
            {
                return null;
            }
            LanroZo.ListManager pList = new LanroZo.ListManager(m_pActFW, cType);
            pList.RetrieveListByID(new Guid[] { gId });
            return pList.GetItem(0);
        }

        /// <summary>
        /// Lists the records of a parent: a contact ('C'), company ('Y'), group ('G') or opportunity ('O'),
        /// sorted by pSort, whose array type is the one the list needs (NoteSortCriteria[] for notes,
        /// HistorySortCriteria[] for histories). The parent is kept for RefreshTable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool RetrieveByParent(LanroZo.ListManager pList, sbyte cParentType, string sParentId, SortCriteria[] pSort)
        {
            m_cParentType = cParentType;
            m_sParentId = sParentId;
            object pParent = GetRecord((char)cParentType, sParentId);
            if (pParent == null)
            {
                return false;
            }
            switch ((char)cParentType)
            {
                case 'C':
                    return pList.RetrieveListByContact((Contact)pParent, pSort);
                case 'Y':
                    return pList.RetrieveListByCompany((Company)pParent, pSort);
                case 'G':
                    return pList.RetrieveListByGroup((Group)pParent, pSort);
                case 'O':
                    return pList.RetrieveListByOpportunity((Opportunity)pParent, pSort[0]);
            }
            return false;
        }

        /// <summary>
        /// The ids of a list's records, tab-separated, e.g. "id1\tid2"; "" for an empty list.
        /// </summary>
        protected string JoinIds(LanroZo.ListManager pList)
        {
            string sIds = "";
            for (int i = 0, n = pList.Count; i < n; ++i)
            {
                if (!sIds.Equals(""))
                {
                    sIds += "\t";
                }
                sIds += ((MutableEntity)pList.GetItem(i)).ID;
            }
            return sIds;
        }

        /// <summary>
        /// One field description (see CreateFieldInfo) per field: its display name as FixDisplayName gives it,
        /// column, field type number as FixFieldType gives it, table and "ReadOnly" when it cannot be written.
        /// The list is sorted by display name when the SORTFIELDLIST flag is set.
        /// </summary>
        protected ArrayList GetFieldList(DBFieldDescriptor[] pFields)
        {
            ArrayList pList = new ArrayList();
            foreach (DBFieldDescriptor pField in pFields)
            {
                pList.Add(CreateFieldInfo(FixDisplayName(pField.DisplayName), pField.ColumnName,
                    FixFieldType(pField.ColumnName, ((int)pField.ACTFieldType).ToString()), pField.TableName, pField.IsReadOnly ? "ReadOnly" : ""));
            }
            if (m_bSortFieldList)
            {
                pList.Sort(StringComparer.OrdinalIgnoreCase);
            }
            return pList;
        }
    }
}

using System;
using System.Collections;
using System.Globalization;

using LanroZo;

using Act.Framework.Opportunities;

namespace NortaLia
{
    /// <summary>
    /// The opportunity table's cursor over all opportunities, or, with the SUBRECORD flag, over the products
    /// of the current opportunity.
    /// </summary>
    partial class SellazaAct7OpportunityTable
    {
        public override bool Open()
        {
            m_pProducts = new ListManager(m_pActFW, 'P');
            return Sort(m_sSortField, m_bSortAscending);
        }

        public override bool Sort(string sField, bool bAscending)
        {
            return m_pOpportunities.RetrieveList(CreateSort(GetFieldDescriptor(sField), sField, bAscending), null);
        }

        public override ArrayList GetFieldList()
        {
            return GetFieldList(m_pActFW.Opportunities.GetOpportunityFieldDescriptors());
        }

        public override int GetCount()
        {
            return m_bSubRecord ? m_pProducts.Count : m_pOpportunities.Count;
        }

        public override bool MoveFirst()
        {
            return MoveToPos(0);
        }

        public override bool MoveNext()
        {
            return MoveToPos(GetPos() + 1);
        }

        /// <summary>
        /// Moves to an opportunity, and reads its products; in product mode, moves to a product of the
        /// current opportunity.
        /// </summary>
        public override bool MoveToPos(int iPos)
        {
            if (m_bSubRecord)
            {
                m_pOpportunityProduct = (iPos >= 0 && iPos < m_pProducts.Count) ? m_pProducts.GetItem(iPos) as OpportunityProduct : null;
                m_iOnSubRecord = (m_pOpportunityProduct != null) ? iPos : 0;
                return m_pOpportunityProduct != null;
            }
            m_pOpportunity = MoveTo(m_pOpportunities, iPos) as Opportunity;
            return m_pOpportunity != null && SortProducts();
        }

        public override bool MoveToRecord(string sId)
        {
            int iPos = IndexOf(m_pOpportunities, sId);
            return iPos >= 0 && MoveToPos(iPos);
        }

        /// <summary>
        /// Besides the opportunity fields: OPPORTUNITYID (or UNIQUEID), MANAGERID (the manager's user id) and
        /// the tab-separated groups and companies the opportunity is visible to; in product mode, the product
        /// fields.
        /// </summary>
        public override string GetFieldAsString(string sFieldName)
        {
            if (m_bSubRecord)
            {
                return GetProductFieldAsString(sFieldName);
            }
            if (m_pOpportunity == null || sFieldName == null)
            {
                return "";
            }
            switch (sFieldName.ToUpper())
            {
                case "OPPORTUNITYID":
                case "UNIQUEID":
                    return m_pOpportunity.ID.ToString();
                case "MANAGERID":
                    return GetManager();
                case "VISIBLEGROUPS":
                    return GetOpportunityVisibleGroups();
                case "INVISIBLEGROUPS":
                    return GetOpportunityInvisibleGroups();
                case "VISIBLECOMPANIES":
                    return GetOpportunityVisibleCompanies();
            }
            return InternalGetFieldAsString(GetFieldDescriptor(sFieldName), m_pOpportunity);
        }

        public override int GetFieldAsInt(string sFieldName)
        {
            if (m_bSubRecord)
            {
                return (int)GetProductFieldAsDouble(sFieldName);
            }
            return InternalGetFieldAsInt(GetFieldDescriptor(sFieldName), m_pOpportunity);
        }

        /// <summary>
        /// PROCESSNAME and STAGENAME are kept until SaveRecord moves the opportunity to that stage.
        /// </summary>
        public override bool SetField(string sFieldName, string sValue)
        {
            if (m_bSubRecord)
            {
                double dValue;
                if ("NAME".Equals(sFieldName) && m_pOpportunityProduct != null)
                {
                    m_pOpportunityProduct.Name = sValue;
                    return true;
                }
                return double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) && SetProductField(sFieldName, dValue);
            }
            if ("PROCESSNAME".Equals(sFieldName))
            {
                m_sProcessName = sValue;
                return true;
            }
            if ("STAGENAME".Equals(sFieldName))
            {
                m_sStageName = sValue;
                return true;
            }
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pOpportunity, sValue);
        }

        public override bool AddRecord()
        {
            if (m_bSubRecord)
            {
                return false;
            }
            m_pOpportunity = m_pActFW.Opportunities.CreateOpportunity();
            m_iDBPos = -1;
            m_bAddingRecord = true;
            return true;
        }

        /// <summary>
        /// Saves the current opportunity, moved to the stage SetField named if that stage is found; in product
        /// mode the current product.
        /// </summary>
        public override bool SaveRecord()
        {
            if (m_bSubRecord)
            {
                m_pOpportunityProduct?.Update();
                return m_pOpportunityProduct != null;
            }
            if (m_pOpportunity == null)
            {
                return false;
            }
            if (m_sStageName != null)
            {
                Stage pStage = GetStage(m_sProcessName, m_sStageName);
                if (pStage != null)
                {
                    m_pOpportunity.Stage = pStage;
                }
            }
            m_pOpportunity.Update();
            if (m_bAddingRecord)
            {
                m_bAddingRecord = false;
                string sId = m_pOpportunity.ID.ToString();
                RefreshTable();
                MoveToRecord(sId);
            }
            return true;
        }

        public override bool CancelRecord()
        {
            m_bAddingRecord = false;
            m_sProcessName = null;
            m_sStageName = null;
            if (m_pOpportunities.Count >= 0)
            {
                m_pOpportunities.RefreshData();
            }
            return MoveToPos(GetPos());
        }

        public override bool DeleteRecord(string sID, bool bDeleteChildren)
        {
            Opportunity pOpportunity = GetRecord('O', sID) as Opportunity;
            if (pOpportunity == null)
            {
                return false;
            }
            pOpportunity.Delete();
            return RefreshTable();
        }

        public override bool RefreshTable()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }

        /// <summary>
        /// NAME, or a number field of the product as GetProductFieldAsDouble reads it.
        /// </summary>
        public virtual string GetProductFieldAsString(string sFieldName)
        {
            if ("NAME".Equals(sFieldName))
            {
                return m_pOpportunityProduct?.Name ?? "";
            }
            return GetProductFieldAsDouble(sFieldName).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A product has no date fields: this logs the name and gives DateTime.MinValue.
        /// </summary>
        public virtual DateTime GetProductFieldAsDate(string sFieldName)
        {
            Module1.SellazaLogWrite("WARNING!! SellazaAct7OpportunityTable::GetProductFieldAsDate() - Invalid product field: " + sFieldName);
            return DateTime.MinValue;
        }

        /// <summary>
        /// A product has no yes/no fields: this logs the name and gives false.
        /// </summary>
        public virtual bool GetProductFieldAsBool(string sFieldName)
        {
            Module1.SellazaLogWrite("WARNING!! SellazaAct7OpportunityTable::GetProductFieldAsBool() - Invalid product field: " + sFieldName);
            return false;
        }

        /// <summary>
        /// Sets DISCOUNT, PRICE, QUANTITY or COST of the current product; false for another name.
        /// </summary>
        public virtual bool SetProductField(string sFieldName, double dValue)
        {
            if (m_pOpportunityProduct == null)
            {
                return false;
            }
            switch (sFieldName)
            {
                case "DISCOUNT":
                    m_pOpportunityProduct.Discount = (decimal)dValue;
                    return true;
                case "PRICE":
                    m_pOpportunityProduct.Price = (decimal)dValue;
                    return true;
                case "QUANTITY":
                    m_pOpportunityProduct.Quantity = (decimal)dValue;
                    return true;
                case "COST":
                    m_pOpportunityProduct.Cost = (decimal)dValue;
                    return true;
            }
            Module1.SellazaLogWrite("WARNING!! SellazaAct7OpportunityTable::SetProductField() - Invalid product field: " + sFieldName);
            return false;
        }

        public virtual bool SetProductField(string sFieldName, int iValue)
        {
            return SetProductField(sFieldName, (double)iValue);
        }

        /// <summary>
        /// A product has no yes/no fields: this logs the name and gives false.
        /// </summary>
        public virtual bool SetProductField(string sFieldName, bool bValue)
        {
            Module1.SellazaLogWrite("WARNING!! SellazaAct7OpportunityTable::SetProductField() - Invalid product field: " + sFieldName);
            return false;
        }
    }
}

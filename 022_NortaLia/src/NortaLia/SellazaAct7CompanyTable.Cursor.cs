using System;
using System.Collections;

using Act.Framework.ComponentModel;
using Act.Framework.Companies;
using Act.Shared.Collections;

namespace NortaLia
{
    /// <summary>
    /// The company table's cursor over all companies.
    /// </summary>
    partial class SellazaAct7CompanyTable
    {
        public override bool Open()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }

        public override bool Sort(string sField, bool bAscending)
        {
            return m_pCompanies.RetrieveList(CreateSort(GetFieldDescriptor(sField), sField, bAscending), null);
        }

        public override ArrayList GetFieldList()
        {
            return GetFieldList(m_pActFW.Companies.GetCompanyFieldDescriptors());
        }

        protected DBFieldDescriptor GetFieldDescriptor(string sFieldName)
        {
            return m_pActFW.Companies.GetFieldDescriptor(sFieldName);
        }

        public override int GetCount()
        {
            return m_pCompanies.Count;
        }

        public override bool MoveFirst()
        {
            return MoveToPos(0);
        }

        public override bool MoveNext()
        {
            return MoveToPos(m_iDBPos + 1);
        }

        public override bool MoveToPos(int iPos)
        {
            m_pCompany = MoveTo(m_pCompanies, iPos) as Company;
            return m_pCompany != null;
        }

        public override bool MoveToRecord(string sId)
        {
            int iPos = IndexOf(m_pCompanies, sId);
            return iPos >= 0 && MoveToPos(iPos);
        }

        /// <summary>
        /// Besides the company fields: COMPANYID (or UNIQUEID), and the tab-separated ids of the company's contacts
        /// (COMPANYCONTACTS) and opportunities (COMPANYOPPORTUNITIES), newest edit first.
        /// </summary>
        public override string GetFieldAsString(string sFieldName)
        {
            if (m_pCompany == null || sFieldName == null)
            {
                return "";
            }
            switch (sFieldName.ToUpper())
            {
                case "COMPANYID":
                case "UNIQUEID":
                    return m_pCompany.ID.ToString();
                case "COMPANYCONTACTS":
                    return GetCompanyContacts();
                case "COMPANYOPPORTUNITIES":
                    return GetCompanyOpportunities();
            }
            return InternalGetFieldAsString(GetFieldDescriptor(sFieldName), m_pCompany);
        }

        public override bool SetField(string sFieldName, string sValue)
        {
            return InternalSetField(GetFieldDescriptor(sFieldName), m_pCompany, sValue);
        }

        public override bool AddRecord()
        {
            m_pCompany = m_pActFW.Companies.CreateCompany();
            m_iDBPos = -1;
            m_bAddingRecord = true;
            return true;
        }

        public override bool SaveRecord()
        {
            if (m_pCompany == null)
            {
                return false;
            }
            m_pCompany.Update();
            if (m_bAddingRecord)
            {
                m_bAddingRecord = false;
                string sId = m_pCompany.ID.ToString();
                RefreshTable();
                MoveToRecord(sId);
            }
            return true;
        }

        public override bool CancelRecord()
        {
            m_bAddingRecord = false;
            if (m_pCompanies.Count >= 0)
            {
                m_pCompanies.RefreshData();
            }
            return MoveToPos(m_iDBPos);
        }

        public override bool DeleteRecord(string sID, bool bDeleteChildren)
        {
            Company pCompany = GetRecord('Y', sID) as Company;
            if (pCompany == null)
            {
                return false;
            }
            pCompany.Delete();
            return RefreshTable();
        }

        public override bool RefreshTable()
        {
            return Sort(m_sSortField, m_bSortAscending);
        }
    }
}

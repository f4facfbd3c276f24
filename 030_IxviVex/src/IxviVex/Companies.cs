/*
 * Wraps company record access for one library: resolving company field descriptors, finding
 * companies by ID, name, field values or date ranges, gathering contacts linked to companies,
 * creating companies and working out the next numeric ID for a field. Overloads that take a field
 * name resolve it with getCompanyFieldDescriptor and delegate to the overload that takes a
 * descriptor. Lookups sort ascending by a named field when one is given, and otherwise fall back
 * to SortBy_CompanyName. Most finders return null when there is no match or the input gives no
 * usable criteria.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework;
using Act.Shared;
using Act.Shared.Collections;
using Act.Framework.Lookups;
using Act.Framework.Companies;
using CO = Act.Framework.Companies;
using Act.Framework.AccountFields;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Ds = System.Diagnostics;
using Act.WebFramework;
using Act.WebFramework.Core;
using Act.Web.Framework;

namespace IxviVex
{
    public class Companies : MutableEntities
    {
        #region URN

        public static string MenuURN = "Companies";

        #endregion

        #region Constructors

        /// <summary>
        /// Passes RecordType.Company to the base class, which ties this instance to company
        /// records.
        /// </summary>
        public Companies(ActLibrary actLibrary)
            : base(actLibrary, RecordType.Company)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts whatever the base getFieldDescriptor returns; a null descriptor passes through as
        /// null, but a descriptor of another type throws InvalidCastException.
        /// </summary>
        public CompanyFieldDescriptor getCompanyFieldDescriptor(string fieldName)
        {
            return (CompanyFieldDescriptor)this.getFieldDescriptor(fieldName);
        }

        public CompanyFieldDescriptor fdCompanyName
        {
            get
            {
                return (CompanyFieldDescriptor)this.getFieldDescriptor("Company Name");
            }
        }

        #endregion

        #region Next ID Number Stuff

        /// <summary>
        /// Sorts companies descending on the field and walks them until a value parses as an
        /// integer, then returns that value plus one, left-padded. For example, if the first
        /// parsable value is "0042", with paddingCount 5 and '0' this returns "00043". If no value
        /// parses, the result is defaultValue + 1, so defaultValue 0 gives "1" padded. PadLeft
        /// leaves longer results untouched.
        /// </summary>
        public String nextID(string fieldName, int defaultValue, int paddingCount, Char paddingCharacter)
        {
            int idx = defaultValue;
            CompanyList companies = actfwk.Companies.GetCompanies(new SortCriteria[] { new SortCriteria(ac.Companies.getCompanyFieldDescriptor(fieldName), ListSortDirection.Descending) });
            if ((companies != null) && (companies.Count > 0))
            {
                foreach (CO.Company item in companies)
                {
                    // Any exception while reading one company's field skips only that company, and
                    // the search moves on to the next.
                    try
                    {
                        String str = ac.Companies.getField_String(item, fieldName, null, "");
                        // A failed TryParse sets its out value to 0, so parsing goes into a
                        // separate variable and idx keeps defaultValue until a value parses.
                        int parsed;
                        if (int.TryParse(str, out parsed)) { idx = parsed; break; }
                    }
                    catch { }
                }
            }
            idx = idx + 1;
            return idx.ToString().PadLeft(paddingCount, paddingCharacter);
        }

        #endregion

        #region Company Methods

        /// <summary>
        /// A malformed string makes the Guid constructor throw before the guarded lookup below
        /// runs, so this overload can throw where the Guid overload returns null.
        /// </summary>
        public Company getCompanyBy_Id(String idStr)
        {
            return getCompanyBy_Id(new Guid(idStr));
        }

        public Company getCompanyBy_Id(Guid id)
        {
            // Any failure, including an empty result making list[0] throw, comes back as null.
            try
            {
                CompanyList list = actfwk.Companies.GetCompaniesByID(null, new Guid[] { id });
                return list[0];
            }
            catch { return null; }
        }

        /// <summary>
        /// Looks for an exact match on Company Name and returns the first match, or null when there
        /// is none.
        /// </summary>
        public Company getCompany(String companyName)
        {
            Company _comp;
            CompanyList companies = actfwk.Lookups.LookupCompaniesReplace(companyName, OperatorEnum.EqualTo, fdCompanyName).GetCompanies(null);
            if ((companies != null) && (companies.Count > 0))
                _comp = (Company)companies[0];
            else _comp = null;
            return _comp;
        }

        /// <summary>
        /// Same exact-match lookup as getCompany(name), but on any company field descriptor.
        /// </summary>
        public Company getCompany(CompanyFieldDescriptor fd, String fieldValue)
        {
            CompanyList dlist;

            dlist = actfwk.Lookups.LookupCompaniesReplace(fieldValue, OperatorEnum.EqualTo, fd).GetCompanies(null);

            if ((dlist != null) && (dlist.Count > 0))
                return dlist[0];
            else return null;
        }

        /// <summary>
        /// A contact with an empty CompanyID has no link, so no lookup is made and the result is
        /// null.
        /// </summary>
        public Company getLinkedCompany(Contact c)
        {
            Company _comp = null;

            if (c.CompanyID != Guid.Empty)
            {
                CompanyList _companies = actfwk.Companies.GetCompaniesByID(SortBy_CompanyName, new Guid[] { c.CompanyID });
                if (_companies != null && _companies.Count > 0)
                    _comp = _companies[0];
            }
            return _comp;
        }

        /// <summary>
        /// Collects the distinct contact IDs across all the companies, then fetches them in one
        /// call. A contact shared by several companies appears once. Returns null when the list is
        /// null or empty, or no company has contacts.
        /// </summary>
        public ContactList getLinkedContacts(CompanyList companies)
        {
            // list of contact assignes for an list of companies
            List<Guid> lmem = null;

            if ((companies != null) && (companies.Count > 0))
            {
                lmem = new List<Guid>();
                foreach (Company com in companies)
                {
                    ContactList conts = com.GetContacts(null);
                    if ((conts != null) && (conts.Count > 0))
                    {
                        foreach (Contact cont in conts)
                            if (!lmem.Contains(cont.ID))
                                lmem.Add(cont.ID);
                    }
                }
            }
            if ((lmem != null) && (lmem.Count > 0))
                return this.actfwk.Contacts.GetContactsByID(null, lmem.ToArray());
            else return null;
        }

        /// <summary>
        /// Here and in the overload below, the default operator is EqualTo and the default sort is
        /// SortBy_CompanyName.
        /// </summary>
        public CompanyList lookupCompanies(String fieldName, String fieldValue, OperatorEnum operater = OperatorEnum.EqualTo, String sortByFieldName = null)
        {
            return this.lookupCompanies(this.getCompanyFieldDescriptor(fieldName), fieldValue, operater, sortByFieldName);
        }
        public CompanyList lookupCompanies(CompanyFieldDescriptor fd, String fieldValue, OperatorEnum operater = OperatorEnum.EqualTo, String sortByFieldName = null)
        {
            SortCriteria[] sortBy;

            if (sortByFieldName != null)
                sortBy = new SortCriteria[] { new SortCriteria(this.getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending) };
            else sortBy = SortBy_CompanyName;

            CompanyList companies = actfwk.Lookups.LookupCompaniesReplace(fieldValue, operater, fd).GetCompanies(sortBy);

            return companies;
        }

        public CompanyList getCompanies(String fieldName, String[] fieldValues, OperatorEnum operater = OperatorEnum.EqualTo, String sortByFieldName = null)
        {
            return this.getCompanies(this.getCompanyFieldDescriptor(fieldName), fieldValues, operater, sortByFieldName);
        }
        /// <summary>
        /// fieldValues must not be null. An empty array yields no criteria and so returns null, as
        /// does a null descriptor or a missing criteria column.
        /// </summary>
        public CompanyList getCompanies(CompanyFieldDescriptor fd, String[] fieldValues, OperatorEnum operater = OperatorEnum.EqualTo, String sortByFieldName = null)
        {
            if (fd != null)
            {
                CriteriaColumn cc = actfwk.Lookups.GetCriteriaColumn(fd);
                if (cc != null)
                {
                    List<Criteria> criteria = new List<Criteria>();
                    foreach (String val in fieldValues)
                        criteria.Add(new Criteria(LogicalOperator.Or, 0, 0, cc, operater, val));
                    if (criteria.Count > 0)
                    {
                        SortCriteria[] sortBy;
                        if (sortByFieldName != null)
                            sortBy = new SortCriteria[] { new SortCriteria(this.getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending) };
                        else sortBy = SortBy_CompanyName;
                        // The last criterion has nothing after it, so its link operator is cleared
                        // to Null.
                        criteria[criteria.Count -1].LogicalOperator = LogicalOperator.Null;
                        return actfwk.Lookups.LookupCompaniesReplace(criteria.ToArray()).GetCompanies(sortBy);
                    }
                }
            }
            return null;
        }

        public CompanyList lookupCompanies_DateRange(String fieldName, DateTime? fromDate, DateTime? toDate, String sortByFieldName = null)
        {
            return this.lookupCompanies_DateRange(this.getCompanyFieldDescriptor(fieldName), fromDate, toDate, sortByFieldName);
        }
        /// <summary>
        /// Dates go into the criteria as short-date strings ("d" format, current culture), so any
        /// time part is ignored. With no dates at all, cat stays null and the method returns null.
        /// </summary>
        public CompanyList lookupCompanies_DateRange(CompanyFieldDescriptor fd, DateTime? fromDate, DateTime? toDate, String sortByFieldName = null)
        {
            if (fd != null)
            {
                CriteriaColumn cc = actfwk.Lookups.GetCriteriaColumn(fd);
                Criteria[] cat = null;
                // A lone criterion here uses Null as its logical operator, like the other
                // single-criterion cases.
                if (fromDate.HasValue && !toDate.HasValue)
                    cat = new Criteria[] { 
                        new Criteria(LogicalOperator.Null, 0, 0, cc, OperatorEnum.GreaterOrEqualThan, fromDate.Value.ToString("d"))
                    };
                else if (!fromDate.HasValue && toDate.HasValue)
                    cat = new Criteria[] { 
                        new Criteria(LogicalOperator.Null, 0, 0, cc, OperatorEnum.LessOrEqualThan, toDate.Value.ToString("d"))
                    };
                else if (fromDate.HasValue && toDate.HasValue)
                {
                    // When both dates fall on the same day, one EqualTo criterion is used instead
                    // of a >= and <= pair.
                    if (fromDate.Value.Date == toDate.Value.Date)
                        cat = new Criteria[] {
                            new Criteria(LogicalOperator.Null, 0, 0, cc, OperatorEnum.EqualTo, fromDate.Value.ToString("d"))
                        };
                    else cat = new Criteria[] { 
                        new Criteria(LogicalOperator.And, 0, 0, cc, OperatorEnum.GreaterOrEqualThan, fromDate.Value.ToString("d")),
                        new Criteria(LogicalOperator.Null, 0, 0, cc, OperatorEnum.LessOrEqualThan, toDate.Value.ToString("d"))
                    };
                }
                if (cat != null)
                {
                    SortCriteria[] sortBy;
                    if (sortByFieldName != null)
                        sortBy = new SortCriteria[] { new SortCriteria(this.getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending) };
                    else sortBy = SortBy_CompanyName;
                    return actfwk.Lookups.LookupCompaniesReplace(cat).GetCompanies(sortBy);
                }
            }
            return null;
        }

        /// <summary>
        /// This is an inclusive lower bound on the day only, so companies edited earlier on the
        /// same day as editDate also match. Results are sorted ascending by Date Edited.
        /// </summary>
        public CompanyList getCompanies_EditedAfter(DateTime editDate)
        {
            return this.lookupCompanies_DateRange(this.getCompanyFieldDescriptor("Date Edited"), editDate, null, "Date Edited");
        }

        /// <summary>
        /// The name must be set before Update, because Update is the step that saves the new
        /// record, and the saved company is returned.
        /// </summary>
        public Company new_Company(string _CompanyName)
        {
            Company c;

            c = this.actfwk.Companies.CreateCompany();
            c.Name = _CompanyName;
            c.Update();
            return c;
        }

        #endregion

        #region SortBy

        /// <summary>
        /// Builds a new one-element ascending array on each get, so callers can't share or alter a
        /// cached sort.
        /// </summary>
        public SortCriteria[] SortBy_CompanyName
        {
            get
            {
                CompanyFieldDescriptor fd;

                fd = this.fdCompanyName;
                return new SortCriteria[] { new SortCriteria(fd, ListSortDirection.Ascending) };
            }
        }

        /// <summary>
        /// Ascending by Date Created, built fresh on each access like SortBy_CompanyName.
        /// </summary>
        public SortCriteria[] SortBy_CreateDate
        {
            get
            {
                return new SortCriteria[] { new SortCriteria(this.getFieldDescriptor("Date Created"), ListSortDirection.Ascending) };
            }
        }
        #endregion
    }
}

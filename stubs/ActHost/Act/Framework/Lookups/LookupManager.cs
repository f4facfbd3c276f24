// Stand-in for the CRM SDK's lookup manager: finds records whose fields pass criteria, in all records or within a list.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;

namespace Act.Framework.Lookups
{
    public class LookupManager
    {
        private readonly ActFramework framework;

        internal LookupManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public CriteriaColumn GetCriteriaColumn(MutableEntityFieldDescriptor field) => new CriteriaColumn(field.TableName, field.ColumnName);

        public CriteriaColumn GetCriteriaColumn(string tableName, string columnName, bool isRealName) => new CriteriaColumn(tableName.ToUpperInvariant(), columnName.ToUpperInvariant());

        /// <summary>A column by any name a field has (TABLE.COLUMN, Kind.COLUMN, display name), searched in every table; null if none.</summary>
        public CriteriaColumn GetCriteriaColumn(string name, bool isRealName)
        {
            StoreColumn column = framework.Store.Tables.Values.Select(t => t.FindColumn(name)).FirstOrDefault(c => c != null);
            return column == null ? null : new CriteriaColumn(column.Table.Name, column.Name);
        }

        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool includePrivate, bool includeUsers) => new ContactLookup(framework, Find(DataStore.Contact, null, criteria));
        public ContactLookup LookupContactsReplace(object value, OperatorEnum op, MutableEntityFieldDescriptor field, bool includePrivate, bool includeUsers) => new ContactLookup(framework, Find(DataStore.Contact, null, One(field, op, value)));
        public ContactLookup LookupContactsNarrow(ContactList contacts, object value, OperatorEnum op, MutableEntityFieldDescriptor field) => new ContactLookup(framework, Find(DataStore.Contact, contacts, One(field, op, value)));
        public CompanyLookup LookupCompaniesReplace(Criteria[] criteria) => new CompanyLookup(framework, Find(DataStore.Company, null, criteria));
        public CompanyLookup LookupCompaniesReplace(object value, OperatorEnum op, MutableEntityFieldDescriptor field) => new CompanyLookup(framework, Find(DataStore.Company, null, One(field, op, value)));
        public GroupLookup LookupGroupsReplace(Criteria[] criteria) => new GroupLookup(framework, Find(DataStore.Group, null, criteria));
        public GroupLookup LookupGroupsReplace(object value, OperatorEnum op, MutableEntityFieldDescriptor field) => new GroupLookup(framework, Find(DataStore.Group, null, One(field, op, value)));
        public OpportunityLookup LookupOpportunitiesReplace(Criteria[] criteria) => new OpportunityLookup(framework, Find(DataStore.Opportunity, null, criteria));
        public OpportunityLookup LookupOpportunitiesReplace(object value, OperatorEnum op, MutableEntityFieldDescriptor field) => new OpportunityLookup(framework, Find(DataStore.Opportunity, null, One(field, op, value)));

        private Criteria[] One(MutableEntityFieldDescriptor field, OperatorEnum op, object value)
        {
            return new[] { new Criteria(LogicalOperator.None, 0, 0, GetCriteriaColumn(field), op, value) };
        }

        /// <summary>
        /// The ids of the table's rows (or of the list's records) that pass the criteria, read left to right: each
        /// criterion's LogicalOperator joins it to the next (Or, else And); parentheses are not read.
        /// </summary>
        private List<Guid> Find(string tableName, EntityList within, Criteria[] criteria)
        {
            StoreTable table = framework.Store.Table(tableName);
            IEnumerable<Guid> ids = within == null ? table.Order : within.Items.Select(e => e.ID);
            var found = new List<Guid>();
            foreach (Guid id in ids)
            {
                Dictionary<string, object> row;
                if (!table.Rows.TryGetValue(id, out row)) continue;
                bool? result = null;
                LogicalOperator join = LogicalOperator.And;
                foreach (Criteria c in criteria ?? new Criteria[0])
                {
                    bool pass = c.Test(row);
                    result = result == null ? pass : join == LogicalOperator.Or ? result.Value || pass : result.Value && pass;
                    join = c.LogicalOperator;
                }
                if (result ?? true) found.Add(id);
            }
            return found;
        }
    }
}

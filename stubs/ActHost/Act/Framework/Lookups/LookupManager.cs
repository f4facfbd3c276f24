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
        /// <summary>The lookup column that tests all of a contact's e-mail addresses (TBL_CONTACT.ANY_ADDRESS).</summary>
        internal const string AnyAddress = "ANY_ADDRESS";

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
            if (column == null && name.EndsWith("." + AnyAddress, StringComparison.OrdinalIgnoreCase))
                return new CriteriaColumn(name.Substring(0, name.Length - AnyAddress.Length - 1).ToUpperInvariant(), AnyAddress);
            return column == null ? null : new CriteriaColumn(column.Table.Name, column.Name);
        }

        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool includePrivate, bool includeUsers) => new ContactLookup(framework, Find(DataStore.Contact, null, criteria));
        public ContactLookup LookupContactsReplace(object value, OperatorEnum op, MutableEntityFieldDescriptor field, bool includePrivate, bool includeUsers) => new ContactLookup(framework, Find(DataStore.Contact, null, One(field, op, value)));
        public ContactLookup LookupContactsNarrow(ContactList contacts, object value, OperatorEnum op, MutableEntityFieldDescriptor field) => new ContactLookup(framework, Find(DataStore.Contact, contacts, One(field, op, value)));
        public ContactLookup LookupContactsNarrow(object value, OperatorEnum op, MutableEntityFieldDescriptor field, ContactLookup within) => new ContactLookup(framework, Find(DataStore.Contact, within.GetContacts(), One(field, op, value)));
        /// <summary>The group's contacts whose field passes.</summary>
        public ContactLookup LookupContactsNarrow(object value, OperatorEnum op, MutableEntityFieldDescriptor field, Groups.Group group) => new ContactLookup(framework, Find(DataStore.Contact, group.GetContacts(), One(field, op, value)));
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
        /// The ids of the table's rows (or of the list's records) that pass the criteria: each criterion's LogicalOperator
        /// joins it to the next (Or, else And), And before Or, within the criteria's parentheses.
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
                var expression = new System.Text.StringBuilder();
                for (int i = 0; i < (criteria?.Length ?? 0); i++)
                {
                    if (i > 0) expression.Append(criteria[i - 1].LogicalOperator == LogicalOperator.Or ? '|' : '&');
                    expression.Append('(', criteria[i].OpenParentheses).Append(criteria[i].Test(row) ? 'T' : 'F').Append(')', criteria[i].CloseParentheses);
                }
                int at = 0;
                if (expression.Length == 0 || Evaluate(expression.ToString(), ref at)) found.Add(id);
            }
            return found;
        }

        /// <summary>Evaluates T/F joined by | and &amp; with parentheses (And before Or); unbalanced parentheses close at the end.</summary>
        private static bool Evaluate(string e, ref int at)
        {
            bool result = Term(e, ref at);
            while (at < e.Length && e[at] == '|')
            {
                at++;
                result = Term(e, ref at) | result;
            }
            return result;
        }

        private static bool Term(string e, ref int at)
        {
            bool result = Factor(e, ref at);
            while (at < e.Length && e[at] == '&')
            {
                at++;
                result = Factor(e, ref at) & result;
            }
            return result;
        }

        private static bool Factor(string e, ref int at)
        {
            if (at < e.Length && e[at] == '(')
            {
                at++;
                bool inner = Evaluate(e, ref at);
                if (at < e.Length && e[at] == ')') at++;
                return inner;
            }
            bool value = at < e.Length && e[at] == 'T';
            at++;
            while (at < e.Length && e[at] == ')' && !Closes(e, at)) at++;
            return value;
        }

        /// <summary>Whether the ')' at this position closes an open '(' before it.</summary>
        private static bool Closes(string e, int at)
        {
            int depth = 0;
            for (int i = 0; i < at; i++) depth += e[i] == '(' ? 1 : e[i] == ')' ? -1 : 0;
            return depth > 0;
        }
    }
}

/*
 * Exposes a read-only, bindable property for a custom sub-entity. The value is read from the
 * sub-entity's first linked contact, company, group or opportunity, or from the sub-entity itself.
 * GetValue passes the call through the wrapped descriptor. If the field stores a link, the stored
 * ID is replaced by display text. Failures are absorbed in GetValue, which then returns a
 * type-based default.
 */
using System;
using System.ComponentModel;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Activities;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using ValroTix.Shared;

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Wrapped descriptor that reads the raw field value; when it is null, GetValue skips the
        /// lookup and returns the default.
        /// </summary>
        private PropertyDescriptor propertyDescriptor;
        private CRecordType recordType;
        private FieldLinkType linkType;
        private Type propertyType;
        private Type componentType;

        public override bool CanResetValue(object component) { return false; }
        public override Type ComponentType { get { return componentType; } }

        /// <summary>
        /// Any exception from GetFieldValue is discarded, such as a failed cast or an index of zero
        /// on an empty linked list, so the caller gets the default instead.
        /// </summary>
        public override object GetValue(object o)
        {
            try
            {
                if (propertyDescriptor != null)
                    return GetFieldValue(o);
            }
            catch
            {
            }
            // Bool-typed properties get false rather than null, so callers still receive a value
            // of the declared type.
            if (propertyType == typeof(bool))
                return false;
            return null;
        }

        private object GetFieldValue(object o)
        {
            object result = null;
            // First step chooses the record to read from: the first linked record of the matching
            // kind, via index zero, or the sub-entity itself for any other record type.
            switch (recordType)
            {
                case CRecordType.Contact:
                    Act.Framework.Contacts.Contact contact = (Act.Framework.Contacts.Contact)((CustomSubEntity)o).GetContacts(null)[0];
                    result = propertyDescriptor.GetValue(contact);
                    break;
                case CRecordType.Company:
                    Act.Framework.Companies.Company company = (Act.Framework.Companies.Company)((CustomSubEntity)o).GetCompanies(null)[0];
                    result = propertyDescriptor.GetValue(company);
                    break;
                case CRecordType.Group:
                    Act.Framework.Groups.Group group = (Act.Framework.Groups.Group)((CustomSubEntity)o).GetGroups(null)[0];
                    result = propertyDescriptor.GetValue(group);
                    break;
                case CRecordType.Opporunity:
                    Act.Framework.Opportunities.Opportunity opportunity = (Act.Framework.Opportunities.Opportunity)((CustomSubEntity)o).GetOpportunities(null)[0];
                    result = propertyDescriptor.GetValue(opportunity);
                    break;
                default:
                    CustomSubEntity cse = (CustomSubEntity)o;
                    result = propertyDescriptor.GetValue(cse);
                    break;
            }

            // Second step treats the raw value as an ID for link fields, looks it up through
            // ActHelper and keeps the first match's ToString text, or an empty string when nothing
            // is found; other link types pass the raw value through.
            switch (linkType)
            {
                case FieldLinkType.ContactLink:
                    ContactList contacts = (ContactList)ActHelper.GetContactsByIDObject(result);
                    result = contacts != null && contacts.Count > 0 ? contacts[0].ToString() : "";
                    break;
                case FieldLinkType.GroupLink:
                    GroupList groups = (GroupList)ActHelper.GetGroupsByIDObject(result);
                    result = groups != null && groups.Count > 0 ? groups[0].ToString() : "";
                    break;
                case FieldLinkType.CompanyLink:
                    CompanyList companies = (CompanyList)ActHelper.GetCompaniesByIDObject(result);
                    result = companies != null && companies.Count > 0 ? companies[0].ToString() : "";
                    break;
                case FieldLinkType.OpportunityLink:
                    OpportunityList opportunities = (OpportunityList)ActHelper.GetOpportunitiesByIDObject(result);
                    result = opportunities != null && opportunities.Count > 0 ? opportunities[0].ToString() : "";
                    break;
                case FieldLinkType.Activity:
                    Act.Framework.Activities.Activity actBase = (Act.Framework.Activities.Activity)ActHelper.GetActivityByID(result);
                    // Activity text joins the activity type, an opening parenthesis and the occur
                    // time.
                    result = actBase != null ? string.Concat(actBase.Type, "(", actBase.OccurTime) : "";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The descriptor is read-only: SetValue and ResetValue do nothing, and the value is never
        /// reset or serialized.
        /// </summary>
        public override bool IsReadOnly { get { return true; } }
        public override Type PropertyType { get { return propertyType; } }
        public override void ResetValue(object o) { }
        public override void SetValue(object o, object obj) { }
        public override bool ShouldSerializeValue(object o) { return false; }
    }
}

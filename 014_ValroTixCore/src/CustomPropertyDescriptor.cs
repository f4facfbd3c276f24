/*
 * Defines link kinds for custom fields and a read-only PropertyDescriptor that exposes one field
 * of a custom sub-entity. GetValue calls GetFieldValue, which reads m_fieldInfo from the entity
 * itself or, for the Contact, Company, Group and Opportunity record types, from the first record
 * of that type linked to the entity. When m_linkType marks the value as an ID, the ID is replaced
 * by the linked record's display text. Writing, resetting and serialising are all disabled, so
 * values only flow out.
 */
namespace ValroTix.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using ValroTix.Shared;
    using global::Security.Helpers;
    using Act.Shared.Collections;
    using Act.Framework.CustomEntities;
    using Act.Framework.Contacts;
    using Act.Framework.Companies;
    using Act.Framework.Groups;
    using Act.Framework.Opportunities;
    using Act.Framework.Activities;

    /// <summary>
    /// Normal shares 0 with None, and Action and CallScript share 1 with Activity, so a comparison
    /// against any of these cannot tell the aliases apart.
    /// </summary>
    public enum FieldLinkType
    {
        None = 0,
        Activity = 1,
        ContactLink = 2,
        CompanyLink = 3,
        GroupLink = 4,
        OpportunityLink = 5,
        // The same kinds under the names 025's grids use: a plain field, and an activity field (shown as a link that runs a script).
        Normal = None,
        Action = Activity,
        CallScript = Activity
    }

    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object c)
        {
            return false;
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_entityType; }
        }

        /// <summary>
        /// Any exception from GetFieldValue, such as indexing an empty linked list, is swallowed;
        /// in that case, as when m_fieldInfo is null, a bool property yields false and any other
        /// type yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object c)
        {
            try
            {
                if (m_fieldInfo != null)
                    return GetFieldValue(c);
            }
            catch
            {
            }

            if (m_type == typeof(bool))
                return false;
            else
                return null;
        }

        /// <summary>
        /// Reads the raw field value, then turns it into display text if m_linkType names a link
        /// kind; for None the raw value is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object GetFieldValue(object c)
        {
            object value = null;
            // Passed as a null sort order to each lookup below, and the field is read from
            // whichever record comes first.
            SortCriteria[] sortCriteria = null;

            if (m_recordType == CRecordType.Contact)
            {
                // The field is read from the first contact linked to the sub-entity; an empty list
                // throws here, and GetValue then returns its fallback.
                ContactList contacts = (ContactList)((CustomSubEntity)c).GetContacts(sortCriteria);
                value = m_fieldInfo.GetValue(contacts[0]);
            }
            else if (m_recordType == CRecordType.Company)
            {
                CompanyList companies = (CompanyList)((CustomSubEntity)c).GetCompanies(sortCriteria);
                value = m_fieldInfo.GetValue(companies[0]);
            }
            else if (m_recordType == CRecordType.Group)
            {
                GroupList groups = (GroupList)((CustomSubEntity)c).GetGroups(sortCriteria);
                value = m_fieldInfo.GetValue(groups[0]);
            }
            else if (m_recordType == CRecordType.Opporunity)
            {
                OpportunityList opportunities = (OpportunityList)((CustomSubEntity)c).GetOpportunities(sortCriteria);
                value = m_fieldInfo.GetValue(opportunities[0]);
            }
            else
            {
                // CustomTable, and any record type not matched above, reads the field directly
                // from the sub-entity.
                CustomSubEntity entity = (CustomSubEntity)c;
                value = m_fieldInfo.GetValue(entity);
            }

            // The value is an activity ID; it becomes the activity's type text, then a string from
            // CryptoHelper, then its occur time, all joined; a missing activity gives an empty
            // string.
            if (m_linkType == FieldLinkType.Activity)
            {
                Activity activity = (Activity)ActHelper.GetActivityByID(value);
                if (activity != null)
                {
                    object activityType = activity.Type;
                    string typeText = activityType != null ? activityType.ToString() : null;
                    value = string.Concat(typeText, (string)CryptoHelper.DecryptString(12704), activity.OccurTime.ToString());
                }
                else
                    value = "";
            }
            else if (m_linkType == FieldLinkType.ContactLink)
            {
                // Each link kind resolves the ID through ActHelper and shows the first match's
                // ToString text, or an empty string if the lookup returns null or no records.
                ContactList contacts = (ContactList)ActHelper.GetContactsByIDObject(value);
                if (contacts != null && contacts.Count > 0)
                    value = contacts[0].ToString();
                else
                    value = "";
            }
            else if (m_linkType == FieldLinkType.CompanyLink)
            {
                CompanyList companies = (CompanyList)ActHelper.GetCompaniesByIDObject(value);
                if (companies != null && companies.Count > 0)
                    value = companies[0].ToString();
                else
                    value = "";
            }
            else if (m_linkType == FieldLinkType.GroupLink)
            {
                GroupList groups = (GroupList)ActHelper.GetGroupsByIDObject(value);
                if (groups != null && groups.Count > 0)
                    value = groups[0].ToString();
                else
                    value = "";
            }
            else if (m_linkType == FieldLinkType.OpportunityLink)
            {
                OpportunityList opportunities = (OpportunityList)ActHelper.GetOpportunitiesByIDObject(value);
                if (opportunities != null && opportunities.Count > 0)
                    value = opportunities[0].ToString();
                else
                    value = "";
            }

            return value;
        }

        /// <summary>
        /// Always true; SetValue and ResetValue below do nothing, and CanResetValue and
        /// ShouldSerializeValue return false.
        /// </summary>
        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_type; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object c, object o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object c)
        {
            return false;
        }
    }
}

/*
 * A read-only PropertyDescriptor that exposes one field of a custom sub-entity, or of a record
 * attached to it, for data binding. GetValue reads the value through a field info object, choosing
 * the source by record type: the first attached opportunity, company, group or contact, or else
 * the sub-entity itself. For link fields, the raw value is treated as an ID and turned into
 * display text by looking up the referenced record. Writes and resets do nothing, and the
 * descriptor always reports itself as read-only and not serialized.
 */
using System;
using Act.Framework.Entities.DB;
using System.ComponentModel;
using Act.Shared.Types;
using Act.Framework.CustomEntities;
using Act.Framework.Core;
using ValroTix.Shared;
using Act.Shared.Collections;
using Act.Framework.Entities;
using Act.Framework.Sorting;
using Act.Framework.Activities;
using Act.Framework.Opportunities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;

namespace ValroTix.Core
{
    using System;
    using System.ComponentModel;
    using Act.Framework.Entities.DB;
    using Act.Framework.Groups;
    using Act.Framework.Opportunities;
    using Act.Framework.Activities;
    using Act.Shared.Types;
    using Act.Framework.Contacts;
    using Act.Framework.Companies;
    using ValroTix.Shared;

    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        #region PropertyDescriptor members

        public override Boolean CanResetValue(Object o)
        {
            // Reset is never offered, which matches the empty ResetValue below.
            return false;
        }

        public override Type ComponentType => this.componentType;

        public override Object GetValue(Object o)
        {
            Object result = null;

            // Any exception during the read is swallowed and falls through to the defaults below.
            // Examples are a failed cast of the component or indexing an empty attached list.
            try
            {
                // Without field info there is nothing to read, so the type-based default is
                // returned.
                if (this.fieldInfo != null)
                {
                    result = GetValueByType(o);
                    return result;
                }
            }
            catch {}
            // Boolean fields fall back to false rather than null when no value could be read.
            // Every other type falls back to null.
            if (this.fieldDataType == typeof(Boolean))
            {
                return false;
            }
            return null;
        }

        private Object GetValueByType(Object o)
        {
            Object result = null;

            // Each record-type branch reads from the first attached record of that kind, fetched
            // with a null argument. If none is attached, indexing [0] throws, and GetValue returns
            // its default.
            if (this.type == CRecordType.Opporunity)
            {
                // custom entity type
                // opportunities field
                Opportunity opp = ((CustomSubEntity)o).GetOpportunities(null)[0];
                result = this.fieldInfo.GetValue(opp);
            }
            else if (this.type == CRecordType.Company)
            {
                // custom entity type
                // companies field
                Company company = ((CustomSubEntity)o).GetCompanies(null)[0];
                result = this.fieldInfo.GetValue(company);
            }
            else if (this.type == CRecordType.Group)
            {
                // custom entity type
                // groups field
                Group group = ((CustomSubEntity)o).GetGroups(null)[0];
                result = this.fieldInfo.GetValue(group);
            }
            else if (this.type == CRecordType.Contact)
            {
                // custom entity type
                // contacts field
                Contact contact = ((CustomSubEntity)o).GetContacts(null)[0];
                result = this.fieldInfo.GetValue(contact);
            }
            else
            {
                // custom entity field
                CustomSubEntity entity = (CustomSubEntity)o;
                // For any other record type, the field is read directly from the sub-entity.
                result = this.fieldInfo.GetValue(entity);
            }

            // linked fields
            if (this.linkType == FieldLinkType.ContactLink)
            {
                // The raw field value is passed in as the ID object. The first matching contact's
                // text is returned, or an empty string when the lookup yields nothing. The
                // company, opportunity and group branches below follow the same pattern.
                ContactList contacts = ActHelper.GetContactsByIDObject(result);
                if (contacts?.Count > 0)
                {
                    return contacts[0].ToString();
                }
                return "";
            }
            if (this.linkType == FieldLinkType.CompanyLink)
            {
                Act.Framework.Companies.CompanyList companies = ActHelper.GetCompaniesByIDObject(result);
                if (companies?.Count > 0)
                {
                    return companies[0].ToString();
                }
                return "";
            }
            if (this.linkType == FieldLinkType.OpportunityLink)
            {
                Act.Framework.Opportunities.OpportunityList opps = ActHelper.GetOpportunitiesByIDObject(result);
                if (opps?.Count > 0)
                {
                    return opps[0].ToString();
                }
                return "";
            }
            if (this.linkType == FieldLinkType.GroupLink)
            {
                Act.Framework.Groups.GroupList groups = ActHelper.GetGroupsByIDObject(result);
                if (groups?.Count > 0)
                {
                    return groups[0].ToString();
                }
                return "";
            }
            if (this.linkType == FieldLinkType.Activity)
            {
                // Activity links show the activity type and occurrence time joined by a single
                // space. A missing activity gives an empty string.
                Activity activity = (Activity)ActHelper.GetActivityByID(result);
                if (activity == null)
                {
                    return "";
                }
                return activity.Type + " " + activity.OccurTime;
            }
            // else simple field
            return result;
        }

        /// <summary>
        /// Because the descriptor is read-only, SetValue and ResetValue are empty, and any assigned
        /// value is silently dropped.
        /// </summary>
        public override Boolean IsReadOnly => true;

        /// <summary>
        /// This is the field's data type even for link fields, although GetValue returns display
        /// strings for those.
        /// </summary>
        public override Type PropertyType => this.fieldDataType;

        public override void ResetValue(Object o) {}

        public override void SetValue(Object o, Object x) {}

        public override Boolean ShouldSerializeValue(Object o)
        {
            // Returning false means the value is never treated as differing from its default, so
            // it is not persisted.
            return false;
        }
        #endregion
    }
}

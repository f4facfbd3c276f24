/*
 * Exposes a read-only column for a custom sub-entity. GetValue reads a value by reflection, either
 * from the first contact, company, group or opportunity linked to the sub-entity, or from the
 * sub-entity itself. For link fields, it then turns the stored ID into display text. Any failure
 * while reading yields a default value instead of an exception. Writes, resets and serialization
 * are all disabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Companies;
using Act.Shared;
using Act.Shared.Collections;
using Act.Framework.CustomEntities;
using Act.Framework.Activities;
using Act.Framework.Opportunities;
using Act.Framework.Documents;
using ValroTix.Shared;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Values cannot be reset, which matches IsReadOnly and the empty ResetValue.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return _type; }
        }

        public override object GetValue(object component)
        {
            // Every exception from GetRecordValue, such as a bad cast or an empty linked list, is
            // swallowed here, and the code falls through to the default below.
            try
            {
                if (_propertyInfo != null)
                {
                    return GetRecordValue(component);
                }
            }
            catch
            {

            }
            // Also reached when _propertyInfo is null. A bool-typed property yields false and any
            // other type yields null.
            if (_propertyTypeStr == typeof(bool))
            {
                return false;
            }
            return null;
        }

        private object GetRecordValue(object component)
        {
            object result = null;
            // The cast requires the component to be a CustomSubEntity. Any other object throws,
            // and GetValue catches that.
            CustomSubEntity customSubEntity = (CustomSubEntity)component;

            if (_recordType == CRecordType.Contact)
            {
                // Only the first linked contact is read. If nothing is linked, the index throws
                // and GetValue returns the default.
                Contact contact = (Contact)customSubEntity.GetContacts(null)[0];
                result = _propertyInfo.GetValue(contact);
            }
            else if (_recordType == CRecordType.Company)
            {
                Company company = (Company)customSubEntity.GetCompanies(null)[0];
                result = _propertyInfo.GetValue(company);
            }
            else if (_recordType == CRecordType.Group)
            {
                Group group = (Group)customSubEntity.GetGroups(null)[0];
                result = _propertyInfo.GetValue(group);
            }
            else if (_recordType == CRecordType.Opporunity)
            {
                Opportunity opportunity = (Opportunity)customSubEntity.GetOpportunities(null)[0];
                result = _propertyInfo.GetValue(opportunity);
            }
            else
            {
                // For any other record type, the property is read directly from the sub-entity.
                result = _propertyInfo.GetValue(customSubEntity);
            }

            // For link fields, result holds an ID and is replaced by text. When a lookup finds
            // nothing, the result is an empty string, not null.
            if (_linkType == FieldLinkType.Activity)
            {
                Activity activitys = (Activity)ActHelper.GetActivityByID(result);
                if (activitys != null)
                {
                    // The text joins the activity type, a phrase fetched by a fixed ID, and the
                    // occur time.
                    result = (activitys.Type + PhraseHelper.GetPhrase(11662) + activitys.OccurTime);
                }
                else
                {
                    result = ("");
                }
            }
            else if (_linkType == FieldLinkType.ContactLink)
            {
                ContactList contacts = ActHelper.GetContactsByIDObject(result);
                if (contacts != null && contacts.Count > 0)
                {
                    // When several records match, only the first one's ToString is shown.
                    result = (contacts[0].ToString());
                }
                else
                {
                    result = ("");
                }
            }
            else if (_linkType == FieldLinkType.CompanyLink)
            {
                CompanyList companys = ActHelper.GetCompaniesByIDObject(result);

                if (companys != null && companys.Count > 0)
                {
                    result = (companys[0].ToString());
                }
                else
                {
                    result = ("");
                }
            }
            else if (_linkType == FieldLinkType.GroupLink)
            {
                GroupList groups = ActHelper.GetGroupsByIDObject(result);
                if (groups != null && groups.Count > 0)
                {
                    result = groups[0].ToString();
                }
                else
                {
                    result = "";
                }
            }
            else if (_linkType == FieldLinkType.OpportunityLink)
            {
                OpportunityList opportunities = ActHelper.GetOpportunitiesByIDObject(result);
                if (opportunities != null && opportunities.Count > 0)
                {
                    result = (opportunities[0].ToString());
                }
                else
                {
                    result = ("");
                }
            }
            // If _linkType matches none of the branches above, the raw reflected value is returned
            // unchanged.
            return result;
        }

        /// <summary>
        /// Because the property is read-only, the empty SetValue below means assigned values are
        /// discarded.
        /// </summary>
        public override bool IsReadOnly => true;

        public override Type PropertyType => _propertyTypeStr;

        public override void ResetValue(object component)
        {

        }

        public override void SetValue(object component, object value)
        {

        }

        /// <summary>
        /// Returning false keeps this property's value out of designer serialization.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}

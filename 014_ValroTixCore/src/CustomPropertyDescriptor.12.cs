using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using System;
using System.ComponentModel;
using ValroTix.Shared;

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Gets the object that contains the property, it would appear.
        /// </summary>
        public override Type ComponentType { get { return _containerType; } }

        /// <summary>
        /// Determines whether the current property is read-only.
        /// </summary>
        public override bool IsReadOnly { get { return true; } }

        /// <summary>
        /// Gets the type that can be assigned to the current property.
        /// </summary>
        public override Type PropertyType { get { return _propertyType; } }

        /// <summary>
        /// Determines whether the current property can be reset to its original value.
        /// </summary>
        public override bool CanResetValue(object o) { return false; }

        /// <summary>
        /// Gets the current value of a property. That's what's important here!
        /// </summary>
        public override object GetValue(object o)
        {
            // Every failure while reading, such as a record with no linked contact where the [0]
            // index throws, is swallowed here, so a grid cell shows the fallback instead of an
            // error.
            object value = null;
            try
            {
                if (_sourceProperty != null)
                {
                    value = _drive(o);
                    return value;
                }
            }
            catch (Exception)
            {
            }

            // Boolean columns get false rather than null on failure or when no source property is
            // set, so a check box column always receives a bool.
            if (_propertyType == typeof(bool))
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Gets the value of the field on the linked record.
        /// </summary>
        private object _drive(object o)
        {
            object value = null;

            // Only the first linked record of the chosen type is read; an entry with several
            // linked contacts, companies, groups or opportunities shows just one.
            if (_recordType == CRecordType.Contact)
            {
                var c = (Contact)((CustomSubEntity)o).GetContacts(null)[0];
                value = _sourceProperty.GetValue(c);
            }
            else if (_recordType == CRecordType.Company)
            {
                var cpy = (Company)((CustomSubEntity)o).GetCompanies(null)[0];
                value = _sourceProperty.GetValue(cpy);
            }
            else if (_recordType == CRecordType.Group)
            {
                var g = (Group)((CustomSubEntity)o).GetGroups(null)[0];
                value = _sourceProperty.GetValue(g);
            }
            else if (_recordType == CRecordType.Opporunity)
            {
                var opp = (Opportunity)((CustomSubEntity)o).GetOpportunities(null)[0];
                value = _sourceProperty.GetValue(opp);
            }
            else
            {
                // With no linked record type, the field is read straight from the custom entry
                // itself.
                value = _sourceProperty.GetValue((CustomSubEntity)o);
            }

            // The raw field value is an ID, and this step replaces it with readable text; a failed
            // lookup gives an empty string, not null.
            if (_fieldLinkType == FieldLinkType.Activity)
            {
                // The activity is shown as its type and occurrence time joined by a colon and a
                // space.
                Activity baseActivity = (Activity)ActHelper.GetActivityByID(value);
                if (baseActivity != null)
                    value = baseActivity.Type + ": " + baseActivity.OccurTime;
                else
                    value = "";
            }
            else if (_fieldLinkType == FieldLinkType.ContactLink)
            {
                ContactList cList = ActHelper.GetContactsByIDObject(value);
                // When several records match the ID, the first one's text is used.
                if ((cList != null) && (cList.Count > 0))
                    value = cList[0].ToString();
                else
                    value = "";
            }
            else if (_fieldLinkType == FieldLinkType.CompanyLink)
            {
                CompanyList cList = ActHelper.GetCompaniesByIDObject(value);
                if ((cList != null) && (cList.Count > 0))
                    value = cList[0].ToString();
                else
                    value = "";
            }
            else if (_fieldLinkType == FieldLinkType.GroupLink)
            {
                GroupList cList = ActHelper.GetGroupsByIDObject(value);
                if ((cList != null) && (cList.Count > 0))
                    value = cList[0].ToString();
                else
                    value = "";
            }
            else if (_fieldLinkType == FieldLinkType.OpportunityLink)
            {
                OpportunityList cList = ActHelper.GetOpportunitiesByIDObject(value);
                if ((cList != null) && (cList.Count > 0))
                    value = cList[0].ToString();
                else
                    value = "";
            }

            // For any other link type the raw field value is returned unchanged.
            return value;
        }

        /// <summary>
        /// Resets the value of the custom property. Not used.
        /// </summary>
        public override void ResetValue(object o)
        {
        }

        /// <summary>
        /// Sets the value of the custom property. Not used.
        /// </summary>
        public override void SetValue(object o, object x)
        {
        }

        /// <summary>
        /// Serializing... not used.
        /// </summary>
        public override bool ShouldSerializeValue(object o)
        {
            return false;
        }
    }
}

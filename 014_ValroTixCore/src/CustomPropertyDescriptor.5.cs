/*
 * Exposes a column of a custom sub-entity, or of the first contact, company, group or opportunity
 * linked to it, as a read-only PropertyDescriptor value. GetValue passes the component to
 * GetCustomEntityColumnAdeptValue. That method chooses the record by m_recordType, reads it
 * through m_columnAdept, and turns a link field's stored ID into display text according to
 * m_fieldLinkType. When there is no adapter or the lookup throws, Boolean properties get false and
 * all others get null. Writes, resets and serialization are ignored or refused.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Act.Shared.Collections;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Logger;

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Always false, consistent with ResetValue doing nothing.
        /// </summary>
        public override bool CanResetValue(object o)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return m_ownerType; }
        }

        /// <summary>
        /// Any exception from the lookup is swallowed here, so a bad component or a missing related
        /// record falls through to the typed default below.
        /// </summary>
        public override object GetValue(object o)
        {
            object _value = null;
            try
            {
                if (m_columnAdept != null)
                {
                    _value = this.GetCustomEntityColumnAdeptValue(o);
                    return _value;
                }

            }
            catch
            {
            }

            // A Boolean property gets false rather than null, so consumers still receive a bool.
            if (this.PropertyType == typeof(Boolean))
            {
                return false;
            }
            return null;
        }

        /// <summary>
        /// Expects o to be a CustomSubEntity. For the four related record types it takes element
        /// [0] of the related list, so an empty list throws, and GetValue turns that into the
        /// default value.
        /// </summary>
        private object GetCustomEntityColumnAdeptValue(object o)
        {
            object _value = null;
            Activity _activity = null;
            ContactList _contactList = null;
            CompanyList _companyList = null;
            GroupList _groupList = null;
            OpportunityList _opportunityList = null;

            if (m_recordType == CRecordType.Contact)
            {
                Contact _contact = (Contact)((CustomSubEntity)o).GetContacts(null)[0];
                _value = m_columnAdept.GetValue(_contact);
            }
            else if (m_recordType == CRecordType.Company)
            {
                Company _company = (Company)((CustomSubEntity)o).GetCompanies(null)[0];
                _value = m_columnAdept.GetValue(_company);
            }
            else if (m_recordType == CRecordType.Group)
            {
                Group _group = (Group)((CustomSubEntity)o).GetGroups(null)[0];
                _value = m_columnAdept.GetValue(_group);
            }
            else if (m_recordType == CRecordType.Opporunity)
            {
                Opportunity oportunity = (Opportunity)((CustomSubEntity)o).GetOpportunities(null)[0];
                _value = m_columnAdept.GetValue(oportunity);
            }
            else
            {
                CustomSubEntity _customEntity = (CustomSubEntity)o;
                _value = m_columnAdept.GetValue(_customEntity);
            }

            // For link field types the column value is treated as an ID and replaced by display
            // text. An ID that finds nothing becomes an empty string, not the raw ID.
            if (m_fieldLinkType == FieldLinkType.Activity)
            {
                _activity = (Activity)ActHelper.GetActivityByID(_value);
                if (_activity != null)
                {
                    // The display text is the activity type, then resource text 11110, then the
                    // occurrence time, all joined as strings.
                    _value = string.Concat(_activity.Type, ActHelper.GetTextFromRes(11110), _activity.OccurTime);
                }
                else
                {
                    _value = "";
                }
            }
            else if (m_fieldLinkType == FieldLinkType.ContactLink)
            {
                _contactList = (ContactList)ActHelper.GetContactsByIDObject(_value);
                if (_contactList != null && _contactList.Count > 0)
                {
                    // Only the first matching contact is shown, as its ToString text; the company,
                    // group and opportunity branches below do the same.
                    _value = _contactList[0].ToString();
                }
                else
                {
                    _value = "";
                }
            }
            else if (m_fieldLinkType == FieldLinkType.CompanyLink)
            {
                _companyList = (CompanyList)ActHelper.GetCompaniesByIDObject(_value);
                if (_companyList != null && _companyList.Count > 0)
                {
                    _value = _companyList[0].ToString();
                }
                else
                {
                    _value = "";
                }
            }
            else if (m_fieldLinkType == FieldLinkType.GroupLink)
            {
                _groupList = (GroupList)ActHelper.GetGroupsByIDObject(_value);
                if (_groupList != null && _groupList.Count > 0)
                {
                    _value = _groupList[0].ToString();
                }
                else
                {
                    _value = "";
                }
            }
            else if (m_fieldLinkType == FieldLinkType.OpportunityLink)
            {
                _opportunityList = (OpportunityList)ActHelper.GetOpportunitiesByIDObject(_value);
                if (_opportunityList != null && _opportunityList.Count > 0)
                {
                    _value = _opportunityList[0].ToString();
                }
                else
                {
                    _value = "";
                }
            }

            // For any other FieldLinkType the column value is returned unchanged.
            return _value;
        }

        public override bool IsReadOnly
        {
            // Always true, matching SetValue, which discards the value passed to it.
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return m_propertyType; }
        }

        public override void ResetValue(object o)
        {
        }

        public override void SetValue(object o, object x)
        {
        }

        public override bool ShouldSerializeValue(object o)
        {
            // Returning false means designers never persist this value.
            return false;
        }
    }
}

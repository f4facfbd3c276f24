/*
 * Supplies a read-only view of one field for binding, reading it either from a custom sub-entity
 * or from the first contact, company, group or opportunity linked to that entity. GetValue calls
 * GetLinkedValue, which first picks the record by RecordType and reads Field from it. It then uses
 * LinkType to turn a stored link value into a display string. Any exception during that read is
 * swallowed, so the caller gets false for bool properties and null otherwise. Writes and resets do
 * nothing, and values are never marked for serialization.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Shared.Collections;

#endregion

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor
    {
        public override bool CanResetValue(object o)
        {
            // Reset is not supported, which matches the empty ResetValue below.
            bool canReset = false;
            return canReset;
        }

        public override Type ComponentType
        {
            get { return componentType; }
        }

        public override object GetValue(object o)
        {
            // Exceptions such as a failed cast to CustomSubEntity, or an empty related list, are
            // caught here, so a bad row yields a default value instead of throwing.
            try
            {
                if (Field != null)
                {
                    object ReturnValue = GetLinkedValue(o);
                    return ReturnValue;
                }
            }
            catch
            {
            }
            // Bool properties get false rather than null, so they still receive a boolean value.
            if (PropertyType == typeof(bool))
            {
                return false;
            }
            else
            {
                return null;
            }
        }

        private object GetLinkedValue(object o)
        {
            object ReturnValue = null;

            // Each linked record type takes the first entry via index 0. If that list is empty,
            // the index throws and GetValue falls back to its default. The default case reads the
            // field from the sub-entity itself.
            switch (RecordType)
            {
                case CRecordType.Contact:
                    Contact NewContact = ((CustomSubEntity)o).GetContacts(null)[0];
                    ReturnValue = Field.GetValue(NewContact);
                    break;
                case CRecordType.Company:
                    Company NewCompany = ((CustomSubEntity)o).GetCompanies(null)[0];
                    ReturnValue = Field.GetValue(NewCompany);
                    break;
                case CRecordType.Group:
                    Group NewGroup = ((CustomSubEntity)o).GetGroups(null)[0];
                    ReturnValue = Field.GetValue(NewGroup);
                    break;
                case CRecordType.Opporunity:
                    Opportunity NewOpportunity = ((CustomSubEntity)o).GetOpportunities(null)[0];
                    ReturnValue = Field.GetValue(NewOpportunity);
                    break;
                default:
                    CustomSubEntity NewEntity = (CustomSubEntity)o;
                    ReturnValue = Field.GetValue(NewEntity);
                    break;
            }

            // The value read above is passed as an ID and replaced by readable text. A link that
            // resolves to nothing becomes an empty string, and any LinkType not listed leaves the
            // raw value unchanged.
            switch (LinkType)
            {
                case FieldLinkType.Activity:
                    Activity NewActivity = (Activity)ValroTix.Shared.ActHelper.GetActivityByID(ReturnValue);
                    if (NewActivity != null)
                    {
                        // The display text is the activity type, then the language string at index
                        // 9078, then the occurrence time.
                        ReturnValue = string.Concat(NewActivity.Type,
                            Global.LangStrings[9078], NewActivity.OccurTime);
                    }
                    else { ReturnValue = ""; }
                    break;
                case FieldLinkType.ContactLink:
                    ContactList NewContacts = (ContactList)ValroTix.Shared.ActHelper.GetContactsByIDObject(ReturnValue);
                    if ((NewContacts != null) && (NewContacts.Count > 0))
                    { ReturnValue = NewContacts[0].ToString(); }
                    else { ReturnValue = ""; }
                    break;
                case FieldLinkType.CompanyLink:
                    CompanyList NewCompanies = (CompanyList)ValroTix.Shared.ActHelper.GetCompaniesByIDObject(ReturnValue);
                    if ((NewCompanies != null) && (NewCompanies.Count > 0))
                    { ReturnValue = NewCompanies[0].ToString(); }
                    else { ReturnValue = ""; }
                    break;
                case FieldLinkType.GroupLink:
                    GroupList NewGroups = (GroupList)ValroTix.Shared.ActHelper.GetGroupsByIDObject(ReturnValue);
                    if ((NewGroups != null) && (NewGroups.Count > 0))
                    { ReturnValue = NewGroups[0].ToString(); }
                    else { ReturnValue = ""; }
                    break;
                case FieldLinkType.OpportunityLink:
                    OpportunityList NewOpportunities = (OpportunityList)ValroTix.Shared.ActHelper.GetOpportunitiesByIDObject(ReturnValue);
                    if ((NewOpportunities != null) && (NewOpportunities.Count > 0))
                    { ReturnValue = NewOpportunities[0].ToString(); }
                    else { ReturnValue = ""; }
                    break;
            }

            return ReturnValue;
        }

        public override bool IsReadOnly
        {
            // Reported as read-only, which matches the empty SetValue.
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return propertyType; }
        }

        public override void ResetValue(object o)
        {
        }

        public override void SetValue(object o, object x)
        {
        }

        public override bool ShouldSerializeValue(object o)
        {
            // No value is ever marked for serialization.
            bool canReset = false;
            return canReset;
        }
    }
}

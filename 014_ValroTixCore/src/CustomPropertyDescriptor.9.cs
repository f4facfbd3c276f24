using System;
using System.ComponentModel;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using ValroTix.Shared;

namespace ValroTix.Core
{
    public partial class CustomPropertyDescriptor : PropertyDescriptor 
    {
        #region PropertyDescriptor
        #region PropertyDescriptor: CanResetValue
        /// <summary>
        /// Gets a value indicating whether resetting the component changes its value.
        /// </summary>
        /// <param name="o">The object to test for a "reset" method which would cause a change in value.</param>
        /// <returns>False always.</returns>
        public override bool CanResetValue(object o)
        {
            return false;
        }
        #endregion
        #region PropertyDescriptor: ComponentType
        /// <summary>
        /// Gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>The component type of this descriptor.</returns>
        public override Type ComponentType
        {
            get
            {
                return componentType;
            }
        }
        #endregion
        #region PropertyDescriptor: GetValue
        /// <summary>
        /// Gets the current value of the property on a component.
        /// </summary>
        /// <param name="o">The component with the property for which to retrieve the value.</param>
        /// <returns>value depending on the type and the settings</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override object GetValue(object o)
        {
            try
            {
                // With no CRecord set, or when any lookup or cast in GetLinkedValue throws,
                // control falls through to the defaults below, so a broken row shows an empty cell
                // instead of raising in the grid.
                if (CRecord != null)
                {
                    return GetLinkedValue(o);
                }
            }
            catch { }

            // Bool columns get false rather than null so a check box column always receives a
            // value of its own type.
            if (PropertyType == typeof(bool))
                return false;
            return null;
        }

        /// <summary>
        /// Reads the value from the record belonging to the component and resolves it when it is a link.
        /// </summary>
        /// <param name="o">The component with the property for which to retrieve the value.</param>
        /// <returns>The record value, or the display text of the linked record.</returns>
        private object GetLinkedValue(object o)
        {
            object value;

            //1.5 Contact
            if (recordType == CRecordType.Contact)
            {
                // Only the first linked contact is used; a row with no linked contact makes the
                // [0] index throw, which GetValue catches and turns into the default value.
                var contact = (Contact)((CustomSubEntity)o).GetContacts(null)[0];
                value = CRecord.GetValue(contact);
            }
            //1.5 Company
            else if (recordType == CRecordType.Company)
            {
                // As with contacts, only the first linked company is read, and an empty list ends
                // in the default value.
                var company = (Company)((CustomSubEntity)o).GetCompanies(null)[0];
                value = CRecord.GetValue(company);
            }
            //1.5 Group 
            else if (recordType == CRecordType.Group)
            {
                // Only the first linked group is read; an empty list ends in the default value.
                var group = (Group)((CustomSubEntity)o).GetGroups(null)[0];
                value = CRecord.GetValue(group);
            }
            //1.5 Opportunity
            else if (recordType == CRecordType.Opporunity)
            {
                // Only the first linked opportunity is read; an empty list ends in the default
                // value.
                var opportunity = (Opportunity)((CustomSubEntity)o).GetOpportunities(null)[0];
                value = CRecord.GetValue(opportunity);
            }
            //1.5 RecordFields
            else
            {
                // Any record type not matched above reads the field straight from the row's own
                // custom record.
                var customSubEntity = (CustomSubEntity) o;
                value = CRecord.GetValue(customSubEntity);
            }

            // The raw value is an ID when the field is a link; these cases swap it for display
            // text, and an ID that finds no record yields an empty string.
            switch (linkType)
            {
                case FieldLinkType.Activity:
                    var act = (Activity)ActHelper.GetActivityByID(value);
                    if (act == null)
                    {
                        return "";
                    }
                    // The activity is shown as its type and occur time joined by " - ".
                    return act.Type + " - " + act.OccurTime;
                case FieldLinkType.ContactLink:
                    var contactList = (ContactList)ActHelper.GetContactsByIDObject(value);
                    if (contactList != null && contactList.Count > 0)
                    {
                        // Only the first record found is shown, even if the ID lookup returns
                        // more.
                        return contactList[0].ToString();
                    }
                    return "";
                case FieldLinkType.CompanyLink:
                    var companyList = (CompanyList)ActHelper.GetCompaniesByIDObject(value);
                    if (companyList != null && companyList.Count > 0)
                    {
                        return companyList[0].ToString();
                    }
                    return "";
                case FieldLinkType.GroupLink:
                    var groupList = (GroupList)ActHelper.GetGroupsByIDObject(value);
                    if (groupList != null && groupList.Count > 0)
                    {
                        return groupList[0].ToString();
                    }
                    return "";
                case FieldLinkType.OpportunityLink:
                    var opportunityList = (OpportunityList)ActHelper.GetOpportunitiesByIDObject(value);
                    if (opportunityList != null && opportunityList.Count > 0)
                    {
                        return opportunityList[0].ToString();
                    }
                    return "";
                default:
                    // Fields that are not links are returned unchanged, so their type must match
                    // PropertyType.
                    return value;
            }
        }
        #endregion
        #region PropertyDescriptor: IsReadOnly
        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        /// <param></param>
        /// <returns>True since linkfields are always readonly</returns>
        public override bool IsReadOnly
        {
            get
            {
                // Linked values come from another record, so the grid must never offer to edit
                // them; SetValue and ResetValue do nothing for the same reason.
                return true;
            }
        }
        #endregion
        #region PropertyDescriptor: PropertyType
        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <param></param>
        /// <returns>The property type of this descriptor.</returns>
        public override Type PropertyType
        {
            get
            {
                return propertyType;
            }
        }
        #endregion
        #region PropertyDescriptor: ResetValue
        /// <summary>
        /// Resets the value for this property of the component.
        /// </summary>
        /// <param name="o">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object o)
        {
           
        }
        #endregion
        #region PropertyDescriptor: SetValue
        /// <summary>
        /// Sets the value of the component to a different value.
        /// </summary>
        /// <param name="o">The component with the property value that is to be set.</param>
        /// <param name="x">The new value.</param>
        public override void SetValue(object o, object x)
        {
           
        }
        #endregion
        #region PropertyDescriptor: ShouldSerializeValue
        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <param name="o">The component with the property to be examined for persistence.</param>
        /// <returns>Always False</returns>
        public override bool ShouldSerializeValue(object o)
        {
            // Nothing is persisted because the value is always read again from the linked record.
            return false;
        }
        #endregion
        #endregion
    }
}

/*
 * Exposes a read-only property of a custom sub-entity for data binding by reading the value
 * through a wrapped descriptor. GetValue chooses which record the wrapped descriptor reads from by
 * CurrentRecordType: the first linked contact, company, group or opportunity, or else the
 * sub-entity itself. When FieldLinkType marks the field as a link, the raw value is then turned
 * into display text. Writes and resets do nothing, and values are never serialized.
 */
using System;
using System.ComponentModel;
using Act.Shared.Collections;
using ValroTix.Shared;
using Act.Framework;
using Act.Framework.Common;
using Act.Framework.Activities;
using Act.Framework.Groups;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Opportunities;
using Act.Framework.CustomEntities;

namespace ValroTix.Core
{
	public partial class CustomPropertyDescriptor : PropertyDescriptor
	{
		public override bool CanResetValue(object o)
		{
			return false;
		}

		public override Type ComponentType
		{
			get { return m_componentType; }
		}

		/// <summary>
		/// Returns null, or false for Boolean properties, when no wrapped descriptor is set or when
		/// any step throws.
		/// </summary>
		public override object GetValue(object o)
		{
			object value = null;

			try
			{
				if (m_propertyDescriptor != null)
				{
					// The component passed in is always cast to CustomSubEntity, whatever the
					// record type.
					if (CurrentRecordType == CRecordType.Contact)
					{
						var myCustomEntity = (CustomSubEntity)o;
						// Only the first linked contact is read. The same holds for the company,
						// group and opportunity branches.
						Contact myContact = myCustomEntity.GetContacts(null)[0];
						value = m_propertyDescriptor.GetValue(myContact);
					}
					else if (CurrentRecordType == CRecordType.Company)
					{
						var myCustomEntity = (CustomSubEntity)o;
						Company myCompany = myCustomEntity.GetCompanies(null)[0];
						value = m_propertyDescriptor.GetValue(myCompany);
					}
					else if (CurrentRecordType == CRecordType.Group)
					{
						var myCustomEntity = (CustomSubEntity)o;
						Group myGroup = myCustomEntity.GetGroups(null)[0];
						value = m_propertyDescriptor.GetValue(myGroup);
					}
					else if (CurrentRecordType == CRecordType.Opporunity)
					{
						var myCustomEntity = (CustomSubEntity)o;
						Opportunity myOpportunity = myCustomEntity.GetOpportunities(null)[0];
						value = m_propertyDescriptor.GetValue(myOpportunity);
					}
					else
					{
						var myCustomEntity = (CustomSubEntity)o;
						value = m_propertyDescriptor.GetValue(myCustomEntity);
					}

					// A link field holds an ID, so it is replaced by text naming the linked
					// record. When no record is found, the result is an empty string.
					if (FieldLinkType == FieldLinkType.Activity)
					{
						Activity myActivity = ActHelper.GetActivityByID(value);
						// The text is the activity type, " - ", a translated system word and the
						// occurrence time.
						value = (myActivity == null ? "" : myActivity.Type.ToString() + " - " + SyTranslations.GetSystemWords(2103) + " " + myActivity.OccurTime.ToString());
					}
					else if (FieldLinkType == FieldLinkType.ContactLink)
					{
						ContactList myContactList = ActHelper.GetContactsByIDObject(value);
						// When several contacts match, only the first one's text is shown.
						value = (myContactList != null && myContactList.Count > 0 ? myContactList[0].ToString() : "");
					}
					else if (FieldLinkType == FieldLinkType.CompanyLink)
					{
						CompanyList myCompanyList = ActHelper.GetCompaniesByIDObject(value);
						value = (myCompanyList != null && myCompanyList.Count > 0 ? myCompanyList[0].ToString() : "");
					}
					else if (FieldLinkType == FieldLinkType.GroupLink)
					{
						GroupList myGroupList = ActHelper.GetGroupsByIDObject(value);
						value = (myGroupList != null && myGroupList.Count > 0 ? myGroupList[0].ToString() : "");
					}
					else if (FieldLinkType == FieldLinkType.OpportunityLink)
					{
						OpportunityList myOpportunityList = ActHelper.GetOpportunitiesByIDObject(value);
						value = (myOpportunityList != null && myOpportunityList.Count > 0 ? myOpportunityList[0].ToString() : "");
					}

					return value;
				}
			}
			catch
			{
			}

			// This is reached only when the wrapped descriptor is null or an exception was caught.
			if (ValueType == typeof(Boolean))
				return false;  // Default to false
			else
				return null;
		}


        /// <summary>
        /// The property is read-only, which matches SetValue and ResetValue doing nothing.
        /// </summary>
        public override bool IsReadOnly
		{
			get { return true; }
		}

		public override Type PropertyType
		{
			get { return ValueType; }
		}

		public override void ResetValue(object o)
		{
		}

		public override void SetValue(object o, object x)
		{
		}

		public override bool ShouldSerializeValue(object o)
		{
			return false;
		}
	}
}

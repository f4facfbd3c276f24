/*
 * Supplies read-only display values for a grid column whose rows are CustomSubEntity objects.
 * GetValue hands the row to GetCellValueByDisplayContent when _displayContent is set. That method
 * first picks the first linked contact, company, group or opportunity, or the row itself,
 * according to _displayContentType. It reads a value from that record through _displayContent,
 * then turns linked IDs into text according to _linkFieldType. Writing, resetting and
 * serialization do nothing.
 */
using System;
using System.ComponentModel;
using Act.Framework.CustomEntities;
using ValroTix.Shared;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Activities;

namespace ValroTix.Core
{
	public partial class CustomPropertyDescriptor : PropertyDescriptor
	{
		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get { return _componentType; }
		}
		
		public override object GetValue(object c)
		{
			try
			{
				// Any exception in the lookup is swallowed, so a missing link or a failed cast
				// shows as a default instead of breaking the grid.
				if (_displayContent != null)
				{
					return GetCellValueByDisplayContent(c);
				}
			}
			catch
			{
			}

			// Bool columns get false rather than null, so a check-box cell still has a value.
			if (_propertyType == typeof(bool))
			{
				return false;
			}

			return null;
		}

		/// <summary>
		/// displayContent must be a CustomSubEntity, and each typed case reads index 0 of its
		/// linked list. An empty list throws, and GetValue then returns its default.
		/// </summary>
		private object GetCellValueByDisplayContent(object displayContent)
		{
			object resultValue;

			switch (_displayContentType)
			{
				case CRecordType.Contact:
					var firstContactFromCustomSubEntity = ((CustomSubEntity)displayContent).GetContacts(null)[0];
					resultValue = _displayContent.GetValue(firstContactFromCustomSubEntity);
					break;

				case CRecordType.Company:
					var firstCompanyFromCustomSubEntity = ((CustomSubEntity)displayContent).GetCompanies(null)[0];
					resultValue = _displayContent.GetValue(firstCompanyFromCustomSubEntity);
					break;

				case CRecordType.Group:
					var firstGroupFromCustomSubEntity = ((CustomSubEntity)displayContent).GetGroups(null)[0];
					resultValue = _displayContent.GetValue(firstGroupFromCustomSubEntity);
					break;

				case CRecordType.Opporunity:
					var firstOpportunityFromCustomSubEntity = ((CustomSubEntity)displayContent).GetOpportunities(null)[0];
					resultValue = _displayContent.GetValue(firstOpportunityFromCustomSubEntity);
					break;

				// Other record types read the field straight from the sub-entity.
				default:
					resultValue = _displayContent.GetValue((CustomSubEntity)displayContent);
					break;
			}

			// Here the read value is treated as an ID and replaced by readable text. A missing
			// activity gives an empty string.
			if (_linkFieldType == FieldLinkType.Activity)
			{
				var activity = (Activity)ActHelper.GetActivityByID(resultValue);
				if (activity == null)
				{
					return "";
				}

				var activityType = activity.Type == null ? null : activity.Type.ToString();
				// Type text and occurrence time are joined with no separator. A null type adds
				// nothing.
				resultValue = activityType + "" + activity.OccurTime.ToString();
			}
			else if (_linkFieldType == FieldLinkType.ContactLink)
			{
				// Only the first linked record's ToString is shown. A null or empty list gives an
				// empty string.
				var contactsFromActivity = (ContactList)ActHelper.GetContactsByIDObject(resultValue);
				if (contactsFromActivity == null)
				{
					resultValue = "";
				}
				else
				{
					resultValue = contactsFromActivity.Count > 0 ? contactsFromActivity[0].ToString() : "";
				}
			}
			else if (_linkFieldType == FieldLinkType.CompanyLink)
			{
				var compaiesFromActivity = (CompanyList)ActHelper.GetCompaniesByIDObject(resultValue);
				if (compaiesFromActivity == null)
				{
					resultValue = "";
				}
				else
				{
					resultValue = compaiesFromActivity.Count > 0 ? compaiesFromActivity[0].ToString() : "";
				}
			}
			else if (_linkFieldType == FieldLinkType.GroupLink)
			{
				var groupsFromActivity = (GroupList)ActHelper.GetGroupsByIDObject(resultValue);
				if (groupsFromActivity == null)
				{
					resultValue = "";
				}
				else
				{
					resultValue = groupsFromActivity.Count > 0 ? groupsFromActivity[0].ToString() : "";
				}
			}
			else if (_linkFieldType == FieldLinkType.OpportunityLink)
			{
				var opportunitiesFromActivity = (OpportunityList)ActHelper.GetOpportunitiesByIDObject(resultValue);
				if (opportunitiesFromActivity == null)
				{
					resultValue = "";
				}
				else
				{
					resultValue = opportunitiesFromActivity.Count > 0 ? opportunitiesFromActivity[0].ToString() : "";
				}
			}

			return resultValue;
		}

		/// <summary>
		/// Always true, which matches the empty SetValue and ResetValue bodies.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		public override Type PropertyType
		{
			get { return _propertyType; }
		}

		public override void ResetValue(object c)
		{
		}

		public override void SetValue(object c, object value)
		{
		}

		public override bool ShouldSerializeValue(object c)
		{
			return false;
		}
	}
}

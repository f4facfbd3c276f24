namespace ValroTix.Web.Shared
{
    using System;
    using Act.Framework.MutableEntities;
    using ValroTix.Core;

    public partial class CustomWebPropertyDescriptor
    {
        /// <summary>The field the column shows (null for an ID column); the pickers read it.</summary>
        public readonly MutableEntityFieldDescriptor @field;
        private readonly CRecordType recordType;
        private readonly FieldLinkType linkType;
        private readonly Type propertyType;
        private readonly Type componentType;

        /// <summary>
        /// A read-only grid column over custom-table rows: a field of the row, or of the first linked record of the given
        /// type; an activity field shows the activity's type and time; with no field, the row's ID.
        /// </summary>
        public CustomWebPropertyDescriptor(string name, MutableEntityFieldDescriptor field, CRecordType recordType, Type propertyType, Type componentType, FieldLinkType linkType)
            : base(name, null)
        {
            this.@field = field;
            this.recordType = recordType;
            this.linkType = linkType;
            this.propertyType = propertyType;
            this.componentType = componentType;
        }

        public override object GetValue(object o)
        {
            try
            {
                if (@field == null) return GetWebEntityId(o);
                object record = o;
                if (recordType == CRecordType.Contact) record = GetContactAt(GetContacts2(o, null), 0);
                else if (recordType == CRecordType.Company) record = GetCompanyAt(GetCompanies2(o, null), 0);
                else if (recordType == CRecordType.Group) record = GetGroupAt(GetGroups2(o, null), 0);
                else if (recordType == CRecordType.Opporunity) record = GetOpportunityAt(GetOpportunities2(o, null), 0);
                object value = GetDescriptorValue(@field, record);
                if (linkType != FieldLinkType.Activity) return value;
                object activity = ResolveWebValue(GetActFramework(GetFwkHelperInstance()), value);
                return activity == null ? "" : GetActivityType(activity) + " " + GetActivityOccurTime(activity);
            }
            catch
            {
            }
            if (IsSameWebType(propertyType, GetWebTypeOf(typeof(bool).TypeHandle))) return false;
            return null;
        }
    }
}

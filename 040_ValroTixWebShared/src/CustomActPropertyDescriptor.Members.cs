namespace ValroTix.Web.Shared
{
    using System;
    using Act.Framework.MutableEntities;

    public partial class CustomActPropertyDescriptor
    {
        /// <summary>The field the column shows (null for an ID column); the pickers read it.</summary>
        public readonly MutableEntityFieldDescriptor @field;
        private readonly NonStandardFieldType fieldType;
        private readonly Type propertyType;
        private readonly Type componentType;
        private readonly Func<object, object> readValue;

        /// <summary>
        /// A read-only grid column over CRM records: an ID column shows the record's ID, any other the value of the field.
        /// </summary>
        public CustomActPropertyDescriptor(string name, MutableEntityFieldDescriptor field, NonStandardFieldType type, Type propertyType, Type componentType)
            : base(name, null)
        {
            this.@field = field;
            fieldType = type;
            this.propertyType = propertyType;
            this.componentType = componentType;
            if (type == NonStandardFieldType.ID)
                readValue = o => GetEntityId(o);
            else
                readValue = o => GetDescriptorValue(this.@field, o);
        }
    }
}

namespace ValroTix.Web.Shared
{
    using System;
    using Act.Framework.MutableEntities;

    public partial class CustomActPropertyDescriptor
    {
        /// <summary>The field the column shows (null for an ID column); the pickers read it.</summary>
        public readonly MutableEntityFieldDescriptor @field;
        private readonly NonStandardFieldType ah;
        private readonly Type ae;
        private readonly Type af;
        private readonly Func<object, object> ai;

        /// <summary>
        /// A read-only grid column over CRM records: an ID column shows the record's ID, any other the value of the field.
        /// </summary>
        public CustomActPropertyDescriptor(string name, MutableEntityFieldDescriptor field, NonStandardFieldType type, Type propertyType, Type componentType)
            : base(name, null)
        {
            this.@field = field;
            ah = type;
            ae = propertyType;
            af = componentType;
            if (type == NonStandardFieldType.ID)
                ai = o => GetEntityId(o);
            else
                ai = o => GetDescriptorValue(this.@field, o);
        }
    }
}

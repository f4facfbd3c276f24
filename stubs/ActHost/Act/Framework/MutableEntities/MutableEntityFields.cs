// Stand-in for the CRM SDK's fields of a record: its field descriptors, and its values by field name.
namespace Act.Framework.MutableEntities
{
    public class MutableEntityFields
    {
        private readonly MutableEntity entity;

        internal MutableEntityFields(MutableEntity entity)
        {
            this.entity = entity;
        }

        /// <summary>The record's value of a field (by column, table.column, kind.column or display name); an unknown field throws.</summary>
        public object this[string name, bool isRealName]
        {
            get { return Descriptor(name).GetValue(entity); }
            set { Descriptor(name).SetValue(entity, value); }
        }

        /// <summary>The same by a name of that kind (the stand-in finds any of its names).</summary>
        public object this[string name, FieldNameType nameType]
        {
            get { return this[name, true]; }
            set { this[name, true] = value; }
        }

        private MutableEntityFieldDescriptor Descriptor(string name) =>
            entity.Manager.GetMutableEntityFieldDescriptor(name) ?? throw new System.ArgumentException("No field " + name + " in " + entity.Manager.TableName + ".");

        public static implicit operator MutableEntityFieldDescriptor[](MutableEntityFields fields) => fields.entity.Manager.GetMutableEntityFieldDescriptors();
    }
}

// Stand-in for the CRM SDK's field descriptor of a note record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Notes
{
    public class NoteFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal NoteFieldDescriptor(StoreColumn column) : base(column) { }

        public NoteFieldDescriptor(NoteField field) : base(DataStore.Note, "NOTEDATE", field.ToString(), Database.FieldDataType.DateTime) { }
    }
}

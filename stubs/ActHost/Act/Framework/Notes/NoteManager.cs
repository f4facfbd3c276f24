// Stand-in for the CRM SDK's note manager: creates and lists note records.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Notes
{
    public class NoteManager : MutableEntityManager
    {
        internal NoteManager(ActFramework framework) : base(framework, DataStore.Note) { }

        internal override MutableEntity NewEntity() => new Note();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new NoteFieldDescriptor(column);

        public Note CreateNote() => Create<Note>();

        public NoteList GetNotes(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        /// <summary>The notes linked to a record.</summary>
        public NoteList GetNotes(SortCriteria[] sortCriteria, MutableEntity record) => List(Store.Linked(record.ID, TableName).ToArray(), sortCriteria);

        public NoteFieldDescriptor GetFieldDescriptor(string name) => (NoteFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        internal NoteList List(Guid[] ids, SortCriteria[] sortCriteria) => new NoteList(Fetch<Note>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}

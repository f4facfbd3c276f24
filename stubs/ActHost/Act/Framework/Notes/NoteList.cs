// Stand-in for the CRM SDK's list of note records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Notes
{
    public class NoteList : MutableEntityList
    {
        internal NoteList(IEnumerable<Note> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Note this[int index] => (Note)Items[index];
    }
}

// Stand-in for the CRM SDK's note record: a dated text linked to the records it is about.
using System;
using Act.Framework.MutableEntities;

namespace Act.Framework.Notes
{
    public class Note : MutableEntity
    {
        public string NoteText { get { return GetString("NOTETEXT"); } set { Set("NOTETEXT", value); } }
        public DateTime DisplayDate { get { return GetDate("NOTEDATE"); } set { Set("NOTEDATE", value); } }
    }
}

// Stand-in for the CRM SDK's note record: a dated text linked to the records it is about.
using System;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;

namespace Act.Framework.Notes
{
    public class Note : MutableEntity
    {
        public string NoteText { get { return GetString("NOTETEXT"); } set { Set("NOTETEXT", value); } }
        public DateTime DisplayDate { get { return GetDate("NOTEDATE"); } set { Set("NOTEDATE", value); } }
        public int NoteTypeID { get { return Convert.ToInt32(Get("NOTETYPEID") ?? 0); } set { Set("NOTETYPEID", value); } }
        public bool IsPrivate { get { return Get("ISPRIVATE") as bool? ?? false; } set { Set("ISPRIVATE", value); } }
        public Attachment Attachment { get { return Get("@ATTACHMENT") as Attachment; } set { Set("@ATTACHMENT", value); } }

        /// <summary>The contacts the note is about; setting it links the note to these instead.</summary>
        public ContactList ContactList { get { return GetContacts(); } set { SetLinks(DataStore.Contact, value); } }
        public CompanyList CompanyList => GetCompanies();
        public GroupList GroupList => GetGroups();
    }
}

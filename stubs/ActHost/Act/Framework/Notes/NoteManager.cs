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

        /// <summary>The notes linked to a record (the stand-in's links are all direct) that pass the filters.</summary>
        public NoteList GetNotes(SortCriteria[] sortCriteria, MutableEntity record, ComponentModel.AggregationType aggregation, IFilterCriteria[] filters, bool option) =>
            new NoteList(Filter(Fetch<Note>(Store.Linked(record.ID, TableName), sortCriteria), filters), GetMutableEntityFieldDescriptors());

        /// <summary>A note about these contacts, saved at once.</summary>
        public Note CreateNote(NoteType type, string text, DateTime displayDate, bool isPrivate, Contacts.ContactList contacts)
        {
            Note n = Create<Note>();
            n.NoteTypeID = type.NoteTypeId;
            n.NoteText = text;
            n.DisplayDate = displayDate;
            n.IsPrivate = isPrivate;
            n.Update();
            n.LinkTo(contacts);
            return n;
        }

        public NoteList GetNotes(SortCriteria[] sortCriteria, MutableEntity record, IFilterCriteria[] filters, bool option) =>
            GetNotes(sortCriteria, record, ComponentModel.AggregationType.Direct, filters, option);

        /// <summary>A note about these records, recorded by one user and managed by another, saved at once.</summary>
        public Note CreateNote(NoteType type, string text, DateTime displayDate, bool isPrivate, Contacts.ContactList contacts, Groups.GroupList groups,
            Companies.CompanyList companies, Opportunities.OpportunityList opportunities, SupplementalFiles.Attachment attachment, Guid userId, Guid managerId)
        {
            Note n = Create<Note>();
            n.NoteTypeID = type.NoteTypeId;
            n.NoteText = text;
            n.DisplayDate = displayDate;
            n.IsPrivate = isPrivate;
            n.Set("@ATTACHMENT", attachment);
            n.Set("CREATEUSERID", userId);
            n.Set("RECORDMANAGERID", managerId);
            n.Update();
            n.LinkTo(contacts);
            n.LinkTo(groups);
            n.LinkTo(companies);
            n.LinkTo(opportunities);
            return n;
        }

        public NoteFieldDescriptor GetFieldDescriptor(string name) => (NoteFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        internal NoteList List(Guid[] ids, SortCriteria[] sortCriteria) => new NoteList(Fetch<Note>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}

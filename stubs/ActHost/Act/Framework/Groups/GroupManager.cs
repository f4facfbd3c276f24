// Stand-in for the CRM SDK's group manager: creates, finds, lists and describes group records of the in-memory database.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Groups
{
    public class GroupManager : MutableEntityManager
    {
        internal GroupManager(ActFramework framework) : base(framework, DataStore.Group) { }

        internal override MutableEntity NewEntity() => new Group();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new GroupFieldDescriptor(column);

        public Group CreateGroup() => Create<Group>();

        public GroupList GetGroups(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        public GroupList GetGroupsByID(SortCriteria[] sortCriteria, Guid[] ids) => List(ids, sortCriteria);

        /// <summary>The groups the contact is a member of by name.</summary>
        public GroupList GetGroupsByStaticContact(Contacts.Contact contact, SortCriteria[] sortCriteria) => contact.GetGroups(sortCriteria);

        /// <summary>The groups whose query takes the contact in; the stand-in's groups have no queries, so none.</summary>
        public GroupList GetContactDynamicGroupMembership(Contacts.Contact contact, SortCriteria[] sortCriteria) => List(new Guid[0], sortCriteria);

        public GroupList GetGroupAsGroupList(Group group) => List(new[] { group.ID }, null);

        public GroupFieldDescriptor[] GetGroupFieldDescriptors() => GetMutableEntityFieldDescriptors().Cast<GroupFieldDescriptor>().ToArray();

        public GroupFieldDescriptor GetGroupFieldDescriptor(string name) => (GroupFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        public GroupFieldDescriptor GetGroupFieldDescriptor(string name, bool isRealName) => GetGroupFieldDescriptor(name);

        public GroupFieldDescriptor GetGroupFieldDescriptor(string name, FieldNameType nameType) => GetGroupFieldDescriptor(name);

        public GroupFieldDescriptor[] GetGroupFieldDescriptors(Database.FieldDataType[] types) => Descriptors(types).Cast<GroupFieldDescriptor>().ToArray();

        /// <summary>The groups whose parent is this group.</summary>
        public GroupList GetSubGroups(Group parent, SortCriteria[] sortCriteria) =>
            List(Table.Order.Where(id => Table.Rows[id].TryGetValue("PARENTID", out object p) && p is Guid && (Guid)p == parent.ID).ToArray(), sortCriteria);

        public GroupFieldDescriptor GetFieldDescriptor(string name) => GetGroupFieldDescriptor(name);

        internal GroupList List(Guid[] ids, SortCriteria[] sortCriteria) => new GroupList(Fetch<Group>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}

// Stand-in for the CRM SDK's pick-list manager: the pick lists of the logged-on database.
using System;
using System.Linq;

namespace Act.Framework.PickLists
{
    public class PickListManager : IPickListControlSupport
    {
        private readonly ActFramework framework;

        internal PickListManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The pick list with that id, or null.</summary>
        public PickList GetPickList(Guid id) => framework.Store.PickLists.FirstOrDefault(p => p.ID == id);

        /// <summary>The pick list with that name (case ignored), or null.</summary>
        public PickList GetPickListByName(string name) => framework.Store.PickLists.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public PickList GetPickList(string name) => GetPickListByName(name);

        /// <summary>The pick list the field takes its values from, or null.</summary>
        public PickList GetPickList(MutableEntities.MutableEntityFieldDescriptor field) => GetPickListBindingInfo(field)?.PickList;

        public PickListCollection GetPickLists() => new PickListCollection(framework.Store.PickLists);

        public PickList CreatePickList(PickListType type, string name, string description = null)
        {
            PickList list = new PickList(type, name, description);
            framework.Store.PickLists.Add(list);
            return list;
        }

        /// <summary>Saves the list's items (the stand-in's lists are the stored ones, so nothing is copied).</summary>
        public void UpdatePickList(PickList list)
        {
            if (!framework.Store.PickLists.Contains(list)) framework.Store.PickLists.Add(list);
        }

        /// <summary>The pick list a field takes its values from: the list named as the field is, or null.</summary>
        public PickListFieldBindingInfo GetPickListBindingInfo(ComponentModel.DBFieldDescriptor field)
        {
            PickList list = GetPickListByName(field.DisplayName);
            return list == null ? null : new PickListFieldBindingInfo(list);
        }
    }
}

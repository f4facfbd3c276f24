// Stand-in for the CRM SDK's manager of one custom table's records.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.CustomEntities
{
    public class CustomEntityManager<T> : MutableEntityManager where T : CustomEntity, new()
    {
        internal CustomEntityManager(ActFramework framework, string tableName) : base(framework, tableName) { }

        internal override MutableEntity NewEntity() => new T();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new CustomEntityFieldDescriptor(column);

        public T CreateCustomEntity() => Create<T>();

        public CustomEntityList<T> GetCustomEntities(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        /// <summary>The records that pass every filter.</summary>
        public CustomEntityList<T> GetCustomEntities(SortCriteria[] sortCriteria, IFilterCriteria[] filterCriteria) => new CustomEntityList<T>(Filter(Fetch<T>(null, sortCriteria), filterCriteria), GetMutableEntityFieldDescriptors());

        /// <summary>Deletes the record (and its links).</summary>
        public void DeleteCustomEntity(T entity) => Remove(entity);

        public CustomEntityList<T> GetCustomEntitiesByID(SortCriteria[] sortCriteria, params Guid[] ids) => List(ids, sortCriteria);

        public CustomEntityFieldDescriptor[] GetCustomEntityFieldDescriptors() => GetMutableEntityFieldDescriptors().Cast<CustomEntityFieldDescriptor>().ToArray();

        public CustomEntityFieldDescriptor[] GetCustomEntityFieldDescriptors(Database.FieldDataType[] types) => Descriptors(types).Cast<CustomEntityFieldDescriptor>().ToArray();

        public CustomEntityFieldDescriptor GetCustomEntityFieldDescriptor(string name, FieldNameType nameType) => (CustomEntityFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        public ComponentModel.DBFieldDescriptor[] GetFieldDescriptors() => GetMutableEntityFieldDescriptors();

        private CustomEntityList<T> List(Guid[] ids, SortCriteria[] sortCriteria) => new CustomEntityList<T>(Fetch<T>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}

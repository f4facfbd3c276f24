// Stand-in for the CRM SDK's manager of one kind of record: creates, finds, lists, sorts and saves its records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Act.Shared.Collections;

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntityManager
    {
        internal MutableEntityManager(ActFramework framework, string tableName)
        {
            Framework = framework;
            TableName = tableName;
        }

        internal ActFramework Framework { get; }
        internal string TableName { get; }
        internal DataStore Store => Framework.Store;
        internal StoreTable Table => Store.Table(TableName);

        /// <summary>A new, empty record of this manager's kind.</summary>
        internal abstract MutableEntity NewEntity();

        /// <summary>The typed field descriptor of this manager's kind for a column.</summary>
        internal virtual MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new MutableEntityFieldDescriptor(column);

        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors()
        {
            return Table.Columns.Select(Descriptor).ToArray();
        }

        /// <summary>The field by column, table.column, kind.column or display name; null if there is none.</summary>
        public MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor(string name)
        {
            StoreColumn column = Table.FindColumn(name);
            return column == null ? null : Descriptor(column);
        }

        public MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor(string name, bool isRealName) => GetMutableEntityFieldDescriptor(name);

        /// <summary>The field by a name of that kind (the stand-in's alias and database name are the column name; a display name is found too).</summary>
        public MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor(string name, FieldNameType nameType) => GetMutableEntityFieldDescriptor(name);

        /// <summary>The fields of these data types.</summary>
        internal MutableEntityFieldDescriptor[] Descriptors(Database.FieldDataType[] types) =>
            GetMutableEntityFieldDescriptors().Where(f => types == null || types.Contains(f.ACTFieldType)).ToArray();

        /// <summary>The record's primary field: its name (FULLNAME, else NAME).</summary>
        public MutableEntityFieldDescriptor[] GetPrimaryFieldDescriptors() =>
            new[] { Table.FindColumn("FULLNAME") ?? Table.FindColumn("NAME") }.Where(c => c != null).Select(Descriptor).ToArray();

        internal MutableEntityFieldDescriptor Descriptor(StoreColumn column)
        {
            if (column.Descriptor == null) column.Descriptor = NewDescriptor(column);
            return (MutableEntityFieldDescriptor)column.Descriptor;
        }

        internal T Create<T>() where T : MutableEntity
        {
            T entity = (T)NewEntity();
            entity.ID = Guid.NewGuid();
            entity.Manager = this;
            entity.IsNew = true;
            return entity;
        }

        /// <summary>The saved records with these ids (unknown ids are skipped), each a copy of its row.</summary>
        internal List<T> Fetch<T>(IEnumerable<Guid> ids, SortCriteria[] sortCriteria) where T : MutableEntity
        {
            StoreTable table = Table;
            var list = new List<T>();
            foreach (Guid id in ids ?? table.Order)
            {
                Dictionary<string, object> row;
                if (!table.Rows.TryGetValue(id, out row)) continue;
                T entity = (T)NewEntity();
                entity.ID = id;
                entity.Manager = this;
                entity.Values = new Dictionary<string, object>(row, StringComparer.OrdinalIgnoreCase);
                list.Add(entity);
            }
            return Sort(list, sortCriteria);
        }

        internal T FetchOne<T>(Guid id) where T : MutableEntity
        {
            return Fetch<T>(new[] { id }, null).FirstOrDefault();
        }

        /// <summary>The records that pass every filter (a filter the stand-in cannot read keeps all).</summary>
        internal static List<T> Filter<T>(List<T> list, IFilterCriteria[] filters) where T : MutableEntity
        {
            if (filters == null) return list;
            return list.Where(e => filters.All(f => !(f is IRecordFilter) || ((IRecordFilter)f).Passes(e))).ToList();
        }

        internal virtual void Save(MutableEntity entity)
        {
            DateTime now = DateTime.Now;
            if (entity.Get("CREATEDATE") == null) entity.Set("CREATEDATE", now);
            if (entity.Get("RECORDMANAGERID") == null && Framework.CurrentUser != null) entity.Set("RECORDMANAGERID", Framework.CurrentUser.ID);
            entity.Set("EDITDATE", now);
            if (Framework.CurrentUser != null)
            {
                if (entity.Get("CREATEUSER") == null) entity.Set("CREATEUSER", Framework.CurrentUser.DisplayName);
                entity.Set("EDITUSER", Framework.CurrentUser.DisplayName);
            }
            Table.Save(entity.ID, entity.Values);
            entity.IsNew = false;
        }

        internal virtual void Remove(MutableEntity entity)
        {
            Table.Delete(entity.ID);
            foreach (Guid other in Store.LinksOf(entity.ID).ToList()) Store.Unlink(entity.ID, other);
        }

        internal static List<T> Sort<T>(List<T> list, SortCriteria[] sortCriteria)
        {
            if (sortCriteria == null || sortCriteria.Length == 0) return list;
            IOrderedEnumerable<T> sorted = null;
            foreach (SortCriteria s in sortCriteria.Where(s => s != null && s.Field != null))
            {
                Func<T, object> key = e => s.Field.GetValue(e);
                bool down = s.Direction == ListSortDirection.Descending;
                sorted = sorted == null
                    ? (down ? list.OrderByDescending(key, ValueComparer.Instance) : list.OrderBy(key, ValueComparer.Instance))
                    : (down ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance));
            }
            return sorted == null ? list : sorted.ToList();
        }

        private sealed class ValueComparer : IComparer<object>
        {
            internal static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x != null && y != null && x.GetType() == y.GetType() && x is IComparable)
                    return ((IComparable)x).CompareTo(y);
                return string.Compare(x?.ToString(), y?.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}

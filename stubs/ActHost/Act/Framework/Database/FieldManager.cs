// Stand-in for the CRM SDK's schema manager: lists the field definitions of a record type and adds new fields to its table.
using System.Linq;

namespace Act.Framework.Database
{
    public class FieldManager
    {
        private readonly ActFramework framework;

        internal FieldManager(ActFramework framework)
        {
            this.framework = framework;
        }

        private StoreTable TableOf(RecordType type) => framework.Store.Table(type.ToString().TrimEnd('s').ToUpperInvariant());

        public FieldDescriptorCollection GetFields(RecordType type) =>
            new FieldDescriptorCollection(TableOf(type).Columns.Select(c => new FieldDescriptor(c.Name, c.DisplayName, type, c.Type)));

        /// <summary>The field definitions of a custom table.</summary>
        public FieldDescriptorCollection GetFields(CustomEntities.CustomEntityDescriptor table) =>
            new FieldDescriptorCollection(framework.Store.Table(table.TableName).Columns.Select(c => new FieldDescriptor(c.Name, c.DisplayName, RecordType.CustomEntity, c.Type) { IsReadOnly = c.ReadOnly, Table = table }));

        /// <summary>The field definitions of the custom table of that name.</summary>
        public FieldDescriptorCollection GetFields(string customTableName) => GetFields(framework.CustomEntities.GetEntityDescriptor(customTableName));

        /// <summary>Reads the schema again; the stand-in's schema is always current, so there is nothing to read.</summary>
        public void RefreshSchema(bool force) { }

        public void RefreshSchema() => RefreshSchema(false);

        /// <summary>Schema change notices are held back during a batch of changes; the stand-in sends none.</summary>
        public void SuspendSchemaChangeNotification() { }

        public void ResumeSchemaChangeNotification() { }

        private StoreTable TableOf(FieldDescriptor field) => field.Table != null ? framework.Store.Table(field.Table.TableName) : TableOf(field.RecordType);

        /// <summary>Removes the field's column (and its values) from its table.</summary>
        public void Delete(FieldDescriptor field)
        {
            StoreTable table = TableOf(field);
            StoreColumn column = table.FindColumn(field.ColumnName);
            if (column == null) throw new System.ArgumentException("No field " + field.ColumnName + " in " + table.Name + ".", nameof(field));
            table.Columns.Remove(column);
            foreach (System.Collections.Generic.Dictionary<string, object> row in table.Rows.Values) row.Remove(column.Name);
        }

        /// <summary>Adds the field to its record type's table (an existing column takes the new definition).</summary>
        public void Save(FieldDescriptor field)
        {
            StoreColumn column = TableOf(field).AddColumn(field.ColumnName, field.Alias, field.FieldType);
            if (field.Name != field.ColumnName) column.DisplayName = field.Name;
        }
    }
}

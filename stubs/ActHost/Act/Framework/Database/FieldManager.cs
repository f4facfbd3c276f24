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
            new FieldDescriptorCollection(framework.Store.Table(table.TableName).Columns.Select(c => new FieldDescriptor(c.Name, c.DisplayName, RecordType.CustomEntity, c.Type) { IsReadOnly = c.ReadOnly }));

        /// <summary>Reads the schema again; the stand-in's schema is always current, so there is nothing to read.</summary>
        public void RefreshSchema(bool force) { }

        /// <summary>Adds the field to its record type's table (an existing column takes the new definition).</summary>
        public void Save(FieldDescriptor field) => TableOf(field.RecordType).AddColumn(field.ColumnName, field.Alias, field.FieldType);
    }
}

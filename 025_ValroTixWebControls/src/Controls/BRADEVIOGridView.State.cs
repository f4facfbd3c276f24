using System;
using System.Collections.Generic;
using Act.Framework.MutableEntities;
using ValroTix.Core;

namespace ValroTix.Web.Controls.Controls
{
    // The small state holders the grid's files make: each keeps what one step found and offers the test that the
    // step's LINQ query runs. Field settings are keyed by display name, as the schema keeps them.
    public partial class BRADEVIOGridView
    {
        /// <summary>The child table the grid shows under its records.</summary>
        private sealed class ChildTableHolder
        {
            public string sChildTableName;

            public bool MatchesChildTable(CustomTable table) { return string.Equals(table.TableName, sChildTableName, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The field a column of the grid shows, and its parent link.</summary>
        private sealed class ColumnContext
        {
            public MutableEntityFieldDescriptor fd;
            public ParentTableLinkSettings parentSettings;

            public bool MatchesTable(CustomTable table) { return string.Equals(table.TableName, parentSettings.ParentTableName, StringComparison.OrdinalIgnoreCase); }

            public bool MatchesField(MutableEntityFieldDescriptor field) { return field.Alias == parentSettings.DisplayFieldAlias; }

            public bool MatchesDisplayName(string key) { return key == fd.DisplayName; }

            public bool MatchesColumn(ExtendedFieldProperties properties) { return string.Equals(properties.FieldDescriptor?.ColumnName, fd.ColumnName, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The field a column of the child grid shows.</summary>
        private sealed class ChildColumnContext
        {
            public MutableEntityFieldDescriptor fd;

            public bool MatchesDisplayName(string key) { return key == fd.DisplayName; }

            public bool MatchesColumn(ExtendedFieldProperties properties) { return string.Equals(properties.FieldDescriptor?.ColumnName, fd.ColumnName, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The child-table fields a merge template names, as columns for the child lookup.</summary>
        private sealed class ChildColumnAdder
        {
            public List<CustomizeColumnsObject> lstCols;

            public void AddColumn(string fieldName) { lstCols.Add(new CustomizeColumnsObject(CRecordType.CustomTable, fieldName)); }
        }

        /// <summary>The child-table fields a Word merge template names, as columns for the child lookup.</summary>
        private sealed class MailMergeChildColumns
        {
            public List<CustomizeColumnsObject> lstCols;

            public void AddColumn(string fieldName) { lstCols.Add(new CustomizeColumnsObject(CRecordType.CustomTable, fieldName)); }
        }
    }
}

using System;
using System.Collections.Generic;
using Act.Framework.MutableEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using ValroTix.Core;

namespace ValroTix.Web.Controls
{
    // The small state holders EditRecord's files make: each keeps what one step found and offers the test that the
    // step's LINQ query runs. Field settings are keyed as the schema keeps them: sequential fields by alias, the others
    // by display name.
    public partial class EditRecord
    {
        /// <summary>The control a saved value is read from: its id is the field's display name.</summary>
        private sealed class FieldMapping
        {
            public string sFieldName;

            public bool MatchesFieldName(MutableEntityFieldDescriptor field) { return field.DisplayName == sFieldName; }
        }

        /// <summary>The custom field a saved value is written to.</summary>
        private sealed class DescriptorMatcher
        {
            public MutableEntityFieldDescriptor Descriptor;

            public bool MatchesDescriptor(ExtendedFieldProperties properties) { return string.Equals(properties.FieldDescriptor?.ColumnName, Descriptor.ColumnName, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The field a layout item shows, by display name.</summary>
        private sealed class FieldDisplayInfo
        {
            public string fieldDisplayName;

            public bool MatchesDisplayName(MutableEntityFieldDescriptor field) { return field.DisplayName == fieldDisplayName; }
        }

        /// <summary>The custom field a layout item edits, and the tests that find its settings.</summary>
        private sealed class FieldAliasMatcher
        {
            public MutableEntityFieldDescriptor Descriptor;

            public bool MatchesExtendedFieldColumn(ExtendedFieldProperties properties) { return string.Equals(properties.FieldDescriptor?.ColumnName, Descriptor.ColumnName, StringComparison.OrdinalIgnoreCase); }

            public bool MatchesExtendedFieldExact(ExtendedFieldProperties properties) { return properties.FieldDescriptor?.ColumnName == Descriptor.ColumnName; }

            public bool MatchesCascadingSourceColumn(CascadingDropdownSettings settings) { return string.Equals(settings.SourceFieldAlias, Descriptor.Alias, StringComparison.OrdinalIgnoreCase); }

            public bool MatchesSequentialFieldAlias(KeyValuePair<string, SequentialFieldProperties> field) { return field.Key == Descriptor.Alias; }

            public bool MatchesLinkFieldKey(KeyValuePair<string, LinkFieldProperties> field) { return field.Key == Descriptor.DisplayName; }

            public bool MatchesPictureFieldKey(KeyValuePair<string, PictureFieldProperties> field) { return field.Key == Descriptor.DisplayName; }

            public bool MatchesProgressFieldAlias(KeyValuePair<string, ProgressFieldProperties> field) { return field.Key == Descriptor.DisplayName; }
        }

        /// <summary>The parent table a link field points to.</summary>
        private sealed class ParentLinkContext
        {
            public ParentTableLinkSettings parent;

            public bool MatchesParentTableName(CustomTable table) { return string.Equals(table.TableName, parent.ParentTableName, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>An editor of the restored layout, whose saved look is found by its name.</summary>
        private sealed class EditItemState
        {
            public BaseEdit edit;

            public bool MatchesLayoutKey(KeyValuePair<string, LayoutAppearanceSchema> setting) { return setting.Key == edit.Name; }
        }

        /// <summary>The control a saved layout entry names.</summary>
        private sealed class ControlNameMatcher
        {
            public string controlName;

            public bool MatchesControlName(BaseLayoutItem item) { return item.Name == controlName; }
        }
    }
}

using System;
using System.Collections.Generic;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using ValroTix.Core;

namespace ValroTix.Controls
{
    // The small state holders of EditRecordForm's loops: each keeps a loop's current value and matches list items to it.

    /// <summary>The parent link of the table: matches the field that holds the parent record's ID.</summary>
    internal sealed class ParentLinkFilter
    {
        public ParentTableLinkSettings parent;

        public bool MatchesParentField(MutableEntityFieldDescriptor field) { return field.Alias == parent.FieldName || field.Name == parent.FieldName; }
    }

    /// <summary>A layout item's field while the form is filled: its name and the table's field of that name.</summary>
    internal sealed class FieldRowContext
    {
        public string sFieldName;
        public MutableEntityFieldDescriptor actField;

        // A name given with the record-field prefix ("_COLUMN") names the field's column.
        public bool MatchesPrefixedFieldName(MutableEntityFieldDescriptor field) { return "_" + field.ColumnName == sFieldName; }
        public bool MatchesFieldName(MutableEntityFieldDescriptor field) { return field.Name == sFieldName; }
        public bool MatchesExtendedProperty(ExtendedFieldProperties properties) { return actField != null && properties.FieldName == actField.FieldName; }
        public bool MatchesLinkField(KeyValuePair<string, LinkFieldProperties> link) { return actField != null && link.Key == actField.FieldName; }
        public bool MatchesSequentialField(KeyValuePair<string, SequentialFieldProperties> field) { return actField != null && field.Key == actField.Alias; }
    }

    /// <summary>A layout item's field while the record is saved.</summary>
    internal sealed class FieldContext
    {
        public string sFieldName;

        public bool dzg(MutableEntityFieldDescriptor field) { return field.Name == sFieldName; }
    }

    /// <summary>The record manager chosen on the form: matches the user of that name.</summary>
    internal sealed class UserLookupState
    {
        public object oVal;

        public bool dzp(User user) { return oVal != null && string.Equals(user.Name, oVal.ToString(), StringComparison.OrdinalIgnoreCase); }
    }

    /// <summary>A field while the record is saved: matches its extended properties.</summary>
    internal sealed class ExtendedFieldState
    {
        public MutableEntityFieldDescriptor fd;

        public bool dzy(ExtendedFieldProperties properties) { return fd != null && properties.FieldName == fd.FieldName; }
    }
}

/*
 * Holds the settable description of one table column for export: its internal and display names,
 * field type, length and precision, dropdown and list options, tracking and blank rules, and
 * calculated-column settings.
 */
using ValroTix.Core;

namespace ValroTix.Export
{
    public class TableField
    {
        public string FieldName { get; set; }
        public string FieldDisplayName { get; set; }
        public string DefaultValue { get; set; }
        public int Length { get; set; }
        public int LeftPrecision { get; set; }
        public int RightPrecision { get; set; }
        public string LinkedDropdown { get; set; }
        public bool IsAllowBlank { get; set; }
        public bool IsTracked { get; set; }
        public bool IsLinkedDropdown { get; set; }
        public bool IsLimitedToList { get; set; }
        public bool IsAllowMultiSelect { get; set; }
        public bool IsDescriptionVisible { get; set; }
        public bool IsTypeAhead { get; set; }
        public CustomFieldType FieldType { get; set; }
        public string ColumnCalDefinition { get; set; }
        public string ColumnCalDisplay { get; set; }
        public bool IsCalculated { get; set; }
        
        /// <summary>
        /// Returns FieldDisplayName, falling back to FieldName only when the display name is null;
        /// a non-null display name is returned as is, even if empty.
        /// </summary>
        public override string ToString() => this.FieldDisplayName ?? FieldName;
    }
}

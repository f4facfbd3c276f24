/*
 * Plain data holders that describe a table's fields and the outcome of a web call.
 * BRADEVIOWebTableProperties groups a table name, four link flags and two lists: one of
 * BRADEVIOWebFieldProperties and one of ExtendedFieldProperties. BRADEVIOWebResult carries an
 * error flag, error text and two string payloads. Every property reads or writes its own private
 * backing field with no checks or conversions, and each accessor is marked NoInlining, so the JIT
 * keeps it as a separate call. Only the table constructor runs code beyond field access.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ValroTix.Web.Interop
{
    /// <summary>
    /// Per-field settings for a field's length, default, picklist, numeric limits and editing
    /// flags; a new instance starts with zeros, false and nulls.
    /// </summary>
    public class ExtendedFieldProperties
    {
        private int maxLength;
        private object defaultValue;
        private bool isReadOnly;
        private bool isPickListLinked;
        private bool isTypeAhead;
        private bool isLimitedToList;
        private bool isDescriptionVisible;
        private bool isMultiSelect;
        private bool isEditable;
        private int rightDecimals;
        private decimal maxValue;
        private string picklistName;
        private string fieldDescriptorName;
        /// <summary>
        /// The setter is private, so code outside this class can read MaxLength but cannot assign
        /// it; a new instance reports 0.
        /// </summary>
        public int MaxLength { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.maxLength; } [MethodImpl(MethodImplOptions.NoInlining)] private set { this.maxLength = value; } }
        /// <summary>
        /// Typed as object, so any value fits; a value type stored here is boxed, and callers must
        /// cast it back to use it. Like MaxLength, only this class can assign it, so it reads null
        /// until then.
        /// </summary>
        public object DefaultValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.defaultValue; } [MethodImpl(MethodImplOptions.NoInlining)] private set { this.defaultValue = value; } }
        /// <summary>
        /// This flag is separate from BRADEVIOWebFieldProperties.IsReadOnly, and nothing here keeps
        /// the two in step.
        /// </summary>
        public bool IsReadOnly { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isReadOnly; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isReadOnly = value; } }
        public bool IsPickListLinked { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isPickListLinked; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isPickListLinked = value; } }
        public bool IsTypeAhead { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isTypeAhead; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isTypeAhead = value; } }
        /// <summary>
        /// IsLimitedToList, IsPickListLinked and PicklistName are stored independently; setting one
        /// does not require or change the others.
        /// </summary>
        public bool IsLimitedToList { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isLimitedToList; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isLimitedToList = value; } }
        public bool IsDescriptionVisible { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isDescriptionVisible; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isDescriptionVisible = value; } }
        public bool IsMultiSelect { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isMultiSelect; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isMultiSelect = value; } }
        public bool IsEditable { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isEditable; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isEditable = value; } }
        /// <summary>
        /// Any int is accepted, including negative values, since the setter does no range check.
        /// </summary>
        public int RightDecimals { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.rightDecimals; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.rightDecimals = value; } }
        /// <summary>
        /// Defaults to 0m until assigned, and is never compared with DefaultValue here.
        /// </summary>
        public decimal MaxValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.maxValue; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.maxValue = value; } }
        public string PicklistName { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.picklistName; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.picklistName = value; } }
        public string FieldDescriptorName { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.fieldDescriptorName; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.fieldDescriptorName = value; } }
    }
    /// <summary>
    /// Basic description of one field: its alias, column, display name, property type text and
    /// field type.
    /// </summary>
    public class BRADEVIOWebFieldProperties
    {
        private string alias;
        private string propertyType;
        private string columnName;
        private bool isReadOnly;
        private string displayName;
        private FieldDataType actFieldType;
        public string Alias { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.alias; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.alias = value; } }
        public string PropertyType { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.propertyType; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.propertyType = value; } }
        public string ColumnName { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.columnName; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.columnName = value; } }
        public bool IsReadOnly { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isReadOnly; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isReadOnly = value; } }
        public string DisplayName { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.displayName; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.displayName = value; } }
        /// <summary>
        /// Holds the default value of FieldDataType until a caller assigns one.
        /// </summary>
        public FieldDataType ACTFieldType { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.actFieldType; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.actFieldType = value; } }
    }
    /// <summary>
    /// Outcome of a web call, in which the schema and table properties are carried as plain strings
    /// rather than as objects.
    /// </summary>
    public class BRADEVIOWebResult
    {
        private bool hasError;
        private string errorDetails;
        private string schemaData;
        private string tableProperties;
        /// <summary>
        /// HasError and ErrorDetails are set independently, so a result may have details without
        /// the flag, or the flag with null details.
        /// </summary>
        public bool HasError { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.hasError; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.hasError = value; } }
        public string ErrorDetails { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.errorDetails; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.errorDetails = value; } }
        public string SchemaData { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.schemaData; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.schemaData = value; } }
        public string TableProperties { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.tableProperties; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.tableProperties = value; } }
    }
    /// <summary>
    /// Describes one table: its name, the fields it holds and whether it is linked to contacts,
    /// companies, groups or opportunities.
    /// </summary>
    public class BRADEVIOWebTableProperties
    {
        /// <summary>
        /// Creates both lists empty, so a fresh instance can be added to without a null check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BRADEVIOWebTableProperties() {
            Fields = new List<BRADEVIOWebFieldProperties>();
            // The this. prefix makes this name resolve to the property, which has the same name as
            // the ExtendedFieldProperties type.
            this.ExtendedFieldProperties = new List<ExtendedFieldProperties>();
        }
        private string tableName;
        private List<BRADEVIOWebFieldProperties> fields;
        private List<ExtendedFieldProperties> extendedFieldProperties;
        private bool linkedToContacts;
        private bool linkedToCompanies;
        private bool linkedToGroups;
        private bool linkedToOpportunities;
        public string TableName { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.tableName; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.tableName = value; } }
        /// <summary>
        /// The setter is public, so a caller can replace the list or set it to null, which removes
        /// the guarantee the constructor gives.
        /// </summary>
        public List<BRADEVIOWebFieldProperties> Fields { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.fields; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.fields = value; } }
        /// <summary>
        /// This list is kept apart from Fields, and nothing here ties an entry in one to the entry
        /// at the same index in the other.
        /// </summary>
        public List<ExtendedFieldProperties> ExtendedFieldProperties { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.extendedFieldProperties; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.extendedFieldProperties = value; } }
        /// <summary>
        /// All four link flags start false and are independent, so a table may be linked to several
        /// record kinds or to none.
        /// </summary>
        public bool LinkedToContacts { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.linkedToContacts; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.linkedToContacts = value; } }
        public bool LinkedToCompanies { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.linkedToCompanies; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.linkedToCompanies = value; } }
        public bool LinkedToGroups { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.linkedToGroups; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.linkedToGroups = value; } }
        public bool LinkedToOpportunities { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.linkedToOpportunities; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.linkedToOpportunities = value; } }
    }
}

using Act.Framework.MutableEntities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ValroTix.Shared;

namespace ValroTix.Core
{
    /// <summary>
    /// Table settings persisted as JSON through Newtonsoft. Members marked JsonIgnore are derived
    /// from, or aliases of, stored members, so only the stored ones need to round-trip. The
    /// constructor makes every collection non-null, but the setters accept null, and the lookup
    /// methods then throw.
    /// </summary>
    public class TableSchemaSettings
    {
        private string _tableDisplayName;
        private string _tableName;
        private string _iconEncoded;
        private Dictionary<string, PictureFieldProperties> _pictureFields;
        private Dictionary<string, EmailFieldProperties> _emailFields;
        private Dictionary<string, ActivityFieldProperties> _activityFields;
        private Dictionary<string, ProgressFieldProperties> _progressFields;
        private Dictionary<string, LinkFieldProperties> _linkFields;
        private Dictionary<string, SequentialFieldProperties> _sequentialFields;
        private List<ParentTableLinkSettings> _parentTables;
        private bool _showInNavbar;
        private bool _showContactTab;
        private bool _showGroupTab;
        private bool _showCompanyTab;
        private bool _showOpportunityTab;
        private string _childTableToDisplay;
        private string _script;
        private List<CustomTableLayout> _layouts;
        private List<CustomizeColumnsObject> _defaultFieldSettings;
        private List<CascadingDropdownSettings> _cascadingDropdownSettings;

        /// <summary>
        /// The name of the table. This value is required
        /// </summary>
        public string TableName
        {
            get => _tableName;
            set => _tableName = value;
        }

        /// <summary>
        /// The base64 icon image for this table
        /// </summary>
        [JsonIgnore]
        public Image TableIcon
        {
            // Decoded from IconEncoded on every read; nothing is cached in this class. Only
            // IconEncoded is serialized.
            get => PictureHelper.GetImageFromString(IconEncoded);
        }

        /// <summary>
        /// The base64 icon image for this table
        /// </summary>
        public string IconEncoded
        {
            get => _iconEncoded;
            set => _iconEncoded = value;
        }

        /// <summary>
        /// The picture field settings for this table
        /// </summary>
        public Dictionary<string, PictureFieldProperties> PictureFields
        {
            get => _pictureFields;
            set => _pictureFields = value;
        }

        /// <summary>
        /// The email field settings for this table
        /// </summary>
        public Dictionary<string, EmailFieldProperties> EmailFields
        {
            get => _emailFields;
            set => _emailFields = value;
        }

        /// <summary>
        /// The activity field settings for this table
        /// </summary>
        public Dictionary<string, ActivityFieldProperties> ActivityFields
        {
            get => _activityFields;
            set => _activityFields = value;
        }

        /// <summary>
        /// The progress field settings for this table
        /// </summary>
        public Dictionary<string, ProgressFieldProperties> ProgressFields
        {
            get => _progressFields;
            set => _progressFields = value;
        }

        /// <summary>
        /// The link field settings for this table
        /// </summary>
        public Dictionary<string, LinkFieldProperties> LinkFields
        {
            get => _linkFields;
            set => _linkFields = value;
        }

        /// <summary>
        /// The sequential field settings for this table
        /// </summary>
        public Dictionary<string, SequentialFieldProperties> SequentialFields
        {
            get => _sequentialFields;
            set => _sequentialFields = value;
        }

        /// <summary>
        /// Links this table to the relationship between it and it's parent
        /// </summary>
        public List<ParentTableLinkSettings> ParentTables
        {
            get => _parentTables;
            set => _parentTables = value;
        }

        /// <summary>
        /// This is only applicable if this is a parent table. This setting will show this table on the main navigation bar
        /// </summary>
        public bool ShowInNavbar
        {
            get => _showInNavbar;
            set => _showInNavbar = value;
        }

        /// <summary>
        /// This is only applicable if this is a child of the "Sys.Contact" table.
        /// </summary>
        public bool ShowContactTab
        {
            get => _showContactTab;
            set => _showContactTab = value;
        }

        /// <summary>
        /// This is only applicable if this is a child of the "Sys.Group" table.
        /// </summary>
        public bool ShowGroupTab
        {
            get => _showGroupTab;
            set => _showGroupTab = value;
        }

        /// <summary>
        /// This is only applicable if this is a child of the "Erp.Company" table.
        /// </summary>
        public bool ShowCompanyTab
        {
            get => _showCompanyTab;
            set => _showCompanyTab = value;
        }

        /// <summary>
        /// This is only applicable if this is a child of the "Erp.Opportunity" table.
        /// </summary>
        public bool ShowOpportunityTab
        {
            get => _showOpportunityTab;
            set => _showOpportunityTab = value;
        }

        /// <summary>
        /// This is only applicable if you opt to use the parent-child tab display feature
        /// </summary>
        public string ChildTableToDisplay
        {
            get => _childTableToDisplay;
            set => _childTableToDisplay = value;
        }

        /// <summary>
        /// Store table-specific javascript to use in the web browser
        /// </summary>
        public string Script
        {
            get => _script;
            set => _script = value;
        }

        /// <summary>
        /// List of layouts to use for forms and list tables.
        /// </summary>
        public List<CustomTableLayout> Layouts
        {
            get => _layouts;
            set => _layouts = value;
        }

        /// <summary>
        /// This is where you can customize the <see cref="TableDisplayName"/>, <see cref="LookupText"/> behavior of column names and parent table links or
        /// <see cref="VisibleInGrid"/> <see cref="ColumnOrderIndex"/>  <see cref="DefaultLabel"/> behavior of columns by table layout.
        /// Note that if you use a value in <see cref="LookupText"/> and wish to customize by layout you will also need to specify those columns in the <see cref="VisibleInGrid"/> list.
        /// </summary>
        public List<CustomizeColumnsObject> DefaultFieldSettings
        {
            get => _defaultFieldSettings;
            set => _defaultFieldSettings = value;
        }

        /// <summary>
        /// This is where you can configure multiple dropdown menus to react to changes of each other
        /// The most common scenario to use this for is to filter a list of more detailed items to a set of items which are relevant to a previously selected sibling item
        /// </summary>
        public List<CascadingDropdownSettings> CascadingDropdownSettings
        {
            get => _cascadingDropdownSettings;
            set => _cascadingDropdownSettings = value;
        }

        /// <summary>
        /// How will this table appear through the system
        /// </summary>
        // The same settings under the names 037's grid and form read.
        [JsonIgnore]
        public string DisplayName { get => TableDisplayName; set => TableDisplayName = value; }
        /// <summary>
        /// Alias of TableIcon; it is not serialized, and it decodes again on each read.
        /// </summary>
        [JsonIgnore]
        public Image Image => TableIcon;
        /// <summary>The parent links by the name of the field that holds the parent record's ID.</summary>
        [JsonIgnore]
        public Dictionary<string, ParentTableLinkSettings> ParentTableLinks => ParentTables.GroupBy(p => p.FieldName ?? "").ToDictionary(g => g.Key, g => g.First());
        /// <summary>
        /// Same lookup as GetParentSettingsByFieldAlias: case-insensitive, first match wins.
        /// </summary>
        public ParentTableLinkSettings FindParentLinkByFieldAlias(string fieldAlias) => GetParentSettingsByFieldAlias(fieldAlias);
        public ParentTableLinkSettings GetParentRecordLink(string fieldAlias) => GetParentSettingsByFieldAlias(fieldAlias);

        /// <summary>The script run before a record form of the table fills its fields (empty: none).</summary>
        public string PreLoadJavascript { get; set; }

        public string TableDisplayName
        {
            get
            {
                // An empty display name falls back to TableName and stores it, so after the first
                // read later changes to TableName are not reflected. Setting null or "" makes it
                // follow TableName again on the next read.
                if (string.IsNullOrEmpty(_tableDisplayName))
                {
                    _tableDisplayName = TableName;
                    return _tableDisplayName;
                }
                else
                {
                    return _tableDisplayName;
                }
            }

            set => _tableDisplayName = value;
        }

        /// <summary>
        /// Initialize a new instance of <see cref="TableSchemaSettings"/>
        /// </summary>
        public TableSchemaSettings()
        {
            // Starting empty lets TableDisplayName fall back to TableName until a display name is
            // set.
            _tableDisplayName = "";
            // Collections start empty so lookups work on a new instance before any settings are
            // added.
            EmailFields = new Dictionary<string, EmailFieldProperties>();
            PictureFields = new Dictionary<string, PictureFieldProperties>();
            ActivityFields = new Dictionary<string, ActivityFieldProperties>();
            ProgressFields = new Dictionary<string, ProgressFieldProperties>();
            LinkFields = new Dictionary<string, LinkFieldProperties>();
            SequentialFields = new Dictionary<string, SequentialFieldProperties>();
            ParentTables = new List<ParentTableLinkSettings>();
            Layouts = new List<CustomTableLayout>();
            DefaultFieldSettings = new List<CustomizeColumnsObject>();
            CascadingDropdownSettings = new List<CascadingDropdownSettings>();
        }

        /// <summary>
        /// Returns a string representing <see cref="TableName"/>
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null when TableName has not been set.
            return TableName;
        }

        /// <summary>
        /// Retrieves and returns the <see cref="ParentTableLinkSettings"/> with the given table name.
        /// The comparison is case insensitive
        /// </summary>
        /// <param name="ParentTableName"></param>
        /// <returns>A <see cref="ParentTableLinkSettings"/> that represents a parent table with name <see cref="ParentTableName"/></returns>
        public ParentTableLinkSettings GetParentSettingsByTableName(string ParentTableName)
        {
            // The first match in list order wins. A null argument, or a null ParentTableName on an
            // entry checked before the match, throws NullReferenceException.
            return ParentTables.FirstOrDefault(x => x.ParentTableName.ToLower() == ParentTableName.ToLower());
        }

        /// <summary>
        /// Retrieves and returns the <see cref="ParentTableLinkSettings"/> with the given field name.
        /// The comparison is case insensitive
        /// </summary>
        /// <param name="FieldAlias"></param>
        /// <returns>A <see cref="ParentTableLinkSettings"/> that links to a parent table through the field <see cref="FieldAlias"/></returns>
        public ParentTableLinkSettings GetParentSettingsByFieldAlias(string FieldAlias)
        {
            // Unlike ParentTableLinks, this throws NullReferenceException when it reaches an entry
            // whose FieldName is null, or when FieldAlias is null.
            return ParentTables.FirstOrDefault(x => x.FieldName.ToLower() == FieldAlias.ToLower());
        }

        /// <summary>
        /// Determines if the field with name <see cref="fieldName"/> should be treated as a <see cref="PictureFieldProperties"/>
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool IsPictureField(string fieldName)
        {
            // The constructor creates these dictionaries with the default comparer, so field names
            // must match case exactly. A null name throws ArgumentNullException.
            return PictureFields.ContainsKey(fieldName);
        }

        /// <summary>
        /// Determines if the field with name <see cref="fieldName"/> should be treated as a <see cref="EmailFieldProperties"/>
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool IsEmailField(string fieldName)
        {
            return EmailFields.ContainsKey(fieldName);
        }

        /// <summary>
        /// Determines if the field with name <see cref="fieldName"/> should be treated as a <see cref="ActivityFieldProperties"/>
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool IsActivityField(string fieldName)
        {
            return ActivityFields.ContainsKey(fieldName);
        }

        /// <summary>
        /// Determines if the field with name <see cref="fieldName"/> should be treated as a <see cref="LinkFieldProperties"/>
        /// Link text is stored in a Memo field. This method provides a way to identify if a field
        /// should be display as a hyperlink.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool IsLinkField(string fieldName)
        {
            // A field that is not in LinkFields is not shown as a link, even if it holds link
            // text.
            return LinkFields.ContainsKey(fieldName);
        }

        /// <summary>
        /// Determines if the given entity is configured to have cascading dropdown settings. If settings are found, the values returned by
        /// GetEntityAttribute(targetFieldAlias) will be custom filtered based on the binding criteria in those settings
        /// </summary>
        /// <param name="sourceFieldAlias"></param>
        /// <param name="targetFieldAlias"></param>
        /// <returns></returns>
        public CascadingDropdownSettings GetCascadingDropdownSettings(string sourceFieldAlias, string targetFieldAlias, TableManager tableManager)
        {
            // Any failure gives null: no matching table, an unknown source or target alias, a null
            // tableManager or a null alias in the settings. Callers cannot tell "not configured"
            // from "lookup failed".
            try
            {
                var customTable = tableManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == TableName.ToLower());
                var srcField = customTable.CustomFields.FirstOrDefault(x => x.Alias != null && x.Alias.ToLower() == sourceFieldAlias.ToLower());
                var trgField = customTable.CustomFields.FirstOrDefault(x => x.Alias != null && x.Alias.ToLower() == targetFieldAlias.ToLower());
                
                // Settings are matched by field alias, ignoring case, so they must be stored under
                // aliases and not under field names.
                return this.CascadingDropdownSettings.FirstOrDefault(x => x.SourceFieldAlias.ToLower() == srcField.Alias.ToLower() && x.TargetFieldAlias.ToLower() == trgField.Alias.ToLower());
            }
            catch (Exception)
            {
            }

            // Reached only after an exception; a lookup that finds no match returns null from
            // inside the try.
            return null;
        }

        /// <summary>
        /// Checks if a field has any schema settings and deletes them if found. This method should be called after a field is deleted
        /// </summary>
        /// <param name="fieldName"></param>
        public void DeleteSchemaSettingsByFieldName(string fieldName)
        {
            // Only the per-field dictionaries are cleaned. Parent links, layouts, default field
            // settings and cascading dropdown settings that name the field are left as they are. A
            // null fieldName throws ArgumentNullException here.
            if (this.PictureFields.ContainsKey(fieldName))
                this.PictureFields.Remove(fieldName);
            if (this.EmailFields.ContainsKey(fieldName))
                this.EmailFields.Remove(fieldName);
            if (this.ActivityFields.ContainsKey(fieldName))
                this.ActivityFields.Remove(fieldName);
            if (this.ProgressFields.ContainsKey(fieldName))
                this.ProgressFields.Remove(fieldName);
            if (this.LinkFields.ContainsKey(fieldName))
                this.LinkFields.Remove(fieldName);
            if (this.SequentialFields.ContainsKey(fieldName))
                this.SequentialFields.Remove(fieldName);
        }
    }
}

/*
 * Gathers what an export carries for one table: its names, the field list, an icon held as a
 * string, a script, property maps for picture, email, activity, progress and link fields, parent
 * links, tab and navbar flags, link flags, layouts and default column settings. Every collection
 * property and ChildTableToDisplay starts initialized, so a new instance can be filled without
 * null checks, though any setter can still replace them with null.
 */
using System.Collections.Generic;
using ValroTix.Core;

namespace ValroTix.Export
{
    public class TableSchemaForExport
    {
        public string TableName { get; set; }
        public string TableDisplayName { get; set; }

        public List<TableField> Fields { get; set; } = new List<TableField>();

        public string IconEncoded { get; set; }

        public string Script { get; set; }

        /// <summary>
        /// The dictionaries here use the default string comparer, so keys that differ only in
        /// letter case are kept as separate entries.
        /// </summary>
        public Dictionary<string, PictureFieldProperties> PictureFields { get; set; } = new Dictionary<string, PictureFieldProperties>();

        public Dictionary<string, EmailFieldProperties> EmailFields { get; set; } = new Dictionary<string, EmailFieldProperties>();

        public List<ParentTableLinkSettings> ParentTables { get; set; } = new List<ParentTableLinkSettings>();

        public Dictionary<string, ActivityFieldProperties> ActivityFields { get; set; } = new Dictionary<string, ActivityFieldProperties>();

        public Dictionary<string, ProgressFieldProperties> ProgressFields { get; set; } = new Dictionary<string, ProgressFieldProperties>();

        public bool ShowInNavbar { get; set; }

        public bool ShowContactTab { get; set; }

        public bool ShowGroupTab { get; set; }

        public bool ShowCompanyTab { get; set; }

        public bool ShowOpportunityTab { get; set; }

        /// <summary>
        /// These four link flags are plain independent booleans; nothing in this class ties them to
        /// the matching Show...Tab flags above.
        /// </summary>
        public bool LinkedToContacts { get; set; }

        public bool LinkedToCompanies { get; set; }

        public bool LinkedToGroups { get; set; }

        public bool LinkedToOpportunities { get; set; }

        public List<CustomTableLayout> Layouts { get; set; } = new List<CustomTableLayout>();

        public List<CustomizeColumnsObject> DefaultFieldSettings { get; set; } = new List<CustomizeColumnsObject>();

        public Dictionary<string, LinkFieldProperties> LinkFields { get; set; } = new Dictionary<string, LinkFieldProperties>();

        /// <summary>
        /// Starts as an empty string rather than null, unlike the other string properties of this
        /// class, which default to null.
        /// </summary>
        public string ChildTableToDisplay { get; set; } = "";

    }
}

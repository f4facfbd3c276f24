using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using ValroTix.Shared;

namespace ValroTix.Core
{
    /// <summary>
    /// Stored per table and serialized with Newtonsoft.Json. TableIcon is excluded so only the
    /// encoded string IconEncoded is persisted.
    /// </summary>
    public class TableSchemaSettings
    {
        /// <summary>
        /// Table name at DB
        /// </summary>
        public string TableName { get; set; }

        string tableDisplayName;
        /// <summary>
        /// Table display name at Navbar menu and title
        /// </summary>
        public string TableDisplayName { get { return string.IsNullOrEmpty(tableDisplayName) ? tableDisplayName = TableName : tableDisplayName; } set { tableDisplayName = value; } }

        /// <summary>
        /// Decodes IconEncoded again on every read, so each call returns a new Image.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public System.Drawing.Image TableIcon { get { return PictureHelper.GetImageFromString(IconEncoded); } }
        /// <summary>
        /// Table icon displayed at Navbar menu and title
        /// </summary>
        public string IconEncoded { get; set; }

        /// <summary>
        /// Field settings for displaying table as Picture Table
        /// </summary>
        public Dictionary<string, PictureFieldProperties> PictureFields { get; set; }
        /// <summary>
        /// Field settings for displaying EMAIL in a special way
        /// </summary>
        public Dictionary<string, EmailFieldProperties> EmailFields { get; set; }
        /// <summary>
        /// Field settings for displaying ACTIVITY, CALL, TASK in a special way
        /// </summary>
        public Dictionary<string, ActivityFieldProperties> ActivityFields { get; set; }
        /// <summary>
        /// Field settings for displaying progress in a special way
        /// </summary>
        public Dictionary<string, ProgressFieldProperties> ProgressFields { get; set; }
        /// <summary>
        /// Field settings for displaying LINK fields
        /// </summary>
        public Dictionary<string, LinkFieldProperties> LinkFields { get; set; }
        /// <summary>
        /// Field settings for displaying Numeric field as sequence
        /// </summary>
        public Dictionary<string, SequentialFieldProperties> SequentialFields { get; set; }

        /// <summary>
        /// Parent Tables Lookup settings
        /// </summary>
        public List<ParentTableLinkSettings> ParentTables { get; set; }

        /// <summary>
        /// Show this table in navbar
        /// </summary>
        public bool ShowInNavbar { get; set; }

        /// <summary>
        /// Show This table as "contact" related items
        /// </summary>
        public bool ShowContactTab { get; set; }

        /// <summary>
        /// Show This table as "group" related items
        /// </summary>
        public bool ShowGroupTab { get; set; }

        /// <summary>
        /// Show This table as "company" related items
        /// </summary>
        public bool ShowCompanyTab { get; set; }

        /// <summary>
        /// Show This table as "opportunity" related items
        /// </summary>
        public bool ShowOpportunityTab { get; set; }

        /// <summary>
        /// User script for a table
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Custom layouts for a table
        /// </summary>
        public List<CustomTableLayout> Layouts { get; set; }

        /// <summary>
        /// Cascading dropdowns for a table
        /// </summary>
        public List<CascadingDropdownSettings> CascadingDropdownSettings { get; set; }

        #region Constructors

        public TableSchemaSettings()
        {
            // Assigning "" leaves the display name unset, so the first read returns TableName as
            // it is at that moment.
            TableDisplayName = "";
            // Every collection starts empty so lookups and removals never meet a null, unless a
            // deserializer or caller later sets one to null.
            ActivityFields = new Dictionary<string, ActivityFieldProperties>();
            PictureFields = new Dictionary<string, PictureFieldProperties>();
            EmailFields = new Dictionary<string, EmailFieldProperties>();
            ParentTables = new List<ParentTableLinkSettings>();
            LinkFields = new Dictionary<string, LinkFieldProperties>();
            ProgressFields = new Dictionary<string, ProgressFieldProperties>();
            SequentialFields = new Dictionary<string, SequentialFieldProperties>();
            Layouts = new List<CustomTableLayout>();
            CascadingDropdownSettings = new List<CascadingDropdownSettings>();
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Gets sub-setting of Parent Tableby its name.
        /// </summary>
        /// <param name="parentTableName">Name of the parent table</param>
        /// <returns></returns>
        public ParentTableLinkSettings GetParentSettingsByTableName(string parentTableName)
        {
            // Name matching ignores case via ToLower on both sides, and the first matching link
            // wins if several share a name. A null argument or a link with a null ParentTableName
            // throws, and no match returns null.
            return ParentTables.FirstOrDefault(x => x.ParentTableName.ToLower() == parentTableName.ToLower());
        }

        /// <summary>
        /// Gets sub-setting of Parent Table by its field alias.
        /// </summary>
        /// <param name="FieldAlias">Alias of the linking field</param>
        /// <returns></returns>
        public ParentTableLinkSettings GetParentSettingsByFieldAlias(string FieldAlias)
        {
            // Matches the alias against FieldName without regard to case and returns the first hit
            // or null. A null alias or a link with a null FieldName throws.
            return ParentTables.FirstOrDefault(x => x.FieldName.ToLower() == FieldAlias.ToLower());
        }

        /// <summary>
        /// Determines whether [is picture field] [the specified field name].
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        ///   <c>true</c> if [is picture field] [the specified field name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPictureField(string fieldName)
        {
            // Unlike the parent lookups, this check uses the dictionary's own comparer, which is
            // case-sensitive unless a deserializer sets another, so "Photo" and "photo" are
            // different fields. A null name throws.
            return PictureFields.ContainsKey(fieldName);
        }

        /// <summary>
        /// Determines whether [is email field] [the specified field name].
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        ///   <c>true</c> if [is email field] [the specified field name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEmailField(string fieldName)
        {
            return EmailFields.ContainsKey(fieldName);
        }

        /// <summary>
        /// Determines whether [is link field] [the specified field name].
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        ///   <c>true</c> if [is link field] [the specified field name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLinkField(string fieldName)
        {
            return LinkFields.ContainsKey(fieldName);
        }


        /// <summary>
        /// Deletes the settings of field by field name.
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        public void DeleteSchemaSettingsByFieldName(string fieldName)
        {
            // Removes the field from each per-field dictionary it appears in, since one field can
            // carry several special kinds. ParentTables, Layouts and CascadingDropdownSettings are
            // left as they are. A field that is absent everywhere changes nothing.
            if (PictureFields.ContainsKey(fieldName))
                PictureFields.Remove(fieldName);
            if (EmailFields.ContainsKey(fieldName))
                EmailFields.Remove(fieldName);
            if (ActivityFields.ContainsKey(fieldName))
                ActivityFields.Remove(fieldName);
            if (ProgressFields.ContainsKey(fieldName))
                ProgressFields.Remove(fieldName);
            if (LinkFields.ContainsKey(fieldName))
                LinkFields.Remove(fieldName);
            if (SequentialFields.ContainsKey(fieldName))
                SequentialFields.Remove(fieldName);
        }

        #endregion
    }
}

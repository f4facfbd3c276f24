/*
 * Holds the settings for a dropdown whose options depend on another field.
 * CascadingDropdownSettings names a source field and a target field by alias and owns a list of
 * CascadeValueSettings, each keyed by one source-field value. Constructors fill the lists and
 * aliases so callers can add entries at once without null checks. Read-only alias properties carry
 * JsonIgnore, so JSON holds only the stored properties.
 */
using System;
using System.Collections.Generic;


namespace ValroTix.Core
{
    /// <summary>
    /// Defaults after construction are DisplayAllValues true, DisplaySelectedValues false, an empty
    /// ValuesList and a null SourceFieldValue.
    /// </summary>
    public class CascadeValueSettings
    {
        #region Fields
        #region Constructor
        public CascadeValueSettings()
        {
            // The list starts empty rather than null, though the public setter can still assign
            // null.
            ValuesList = new List<String>();
            DisplayAllValues = true;
        }
        #endregion
        /// <summary>
        /// Unlike the aliases in CascadingDropdownSettings, this value is not initialised and stays
        /// null until set.
        /// </summary>
        private string _SourceFieldValue;
        private bool _DisplayAllValues;
        private bool _DisplaySelectedValues;
        private List<string> _ValuesList;
        #endregion
        #region Properties
        /// <summary>The source field's value, under the name 037's form reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string CascadeByValue => SourceFieldValue;

        public string SourceFieldValue
        {
            get { return _SourceFieldValue; }
            set { _SourceFieldValue = value; }
        }

        public bool DisplayAllValues
        {
            get { return _DisplayAllValues; }
            set { _DisplayAllValues = value; }
        }

        public bool DisplaySelectedValues
        {
            get { return _DisplaySelectedValues; }
            set { _DisplaySelectedValues = value; }
        }

        public List<string> ValuesList
        {
            get { return _ValuesList; }
            set { _ValuesList = value; }
        }
        #endregion
    }

    public class CascadingDropdownSettings
    {
        #region Fields
        #region Constructor
        public CascadingDropdownSettings()
        {
            // The aliases start as empty strings, not null, so string operations on a fresh
            // instance do not throw.
            SourceFieldAlias = "";
            TargetFieldAlias = "";
            CascadeValueSettings = new List<CascadeValueSettings>();
        }
        #endregion
        private string _SourceFieldAlias;
        private string _TargetFieldAlias;
        private List<CascadeValueSettings> _CascadeValueSettings;
        #endregion
        #region Properties
        public string SourceFieldAlias
        {
            get { return _SourceFieldAlias; }
            set { _SourceFieldAlias = value; }
        }

        // The source and target fields under the names 037's form reads.
        [Newtonsoft.Json.JsonIgnore]
        public string CascadedFieldName => SourceFieldAlias;
        /// <summary>
        /// Without JsonIgnore the target alias would be written to JSON twice, under two names.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ReligatedFieldName => TargetFieldAlias;

        public string TargetFieldAlias
        {
            get { return _TargetFieldAlias; }
            set { _TargetFieldAlias = value; }
        }

        public List<CascadeValueSettings> CascadeValueSettings
        {
            get { return _CascadeValueSettings; }
            set { _CascadeValueSettings = value; }
        }
        #endregion
    }
}

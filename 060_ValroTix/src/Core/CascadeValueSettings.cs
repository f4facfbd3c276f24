/*
 * Holds one cascade value entry: a source field value, two display flags and a list of strings, as
 * read-write properties.
 */
using System.Collections.Generic;

namespace ValroTix.Core
{
    public class CascadeValueSettings
    {
        string sourceFieldValue;
        bool displayAllValues;
        bool displaySelectedValues;
        List<string> valuesList;

        public string SourceFieldValue
        {
            get { return sourceFieldValue; }
            set { sourceFieldValue = value; }
        }

        public bool DisplayAllValues
        {
            get { return displayAllValues; }
            set { displayAllValues = value; }
        }

        public bool DisplaySelectedValues
        {
            get { return displaySelectedValues; }
            set { displaySelectedValues = value; }
        }

        public List<string> ValuesList
        {
            get { return valuesList; }
            set { valuesList = value; }
        }

        public CascadeValueSettings()
        {
            // DisplayAllValues starts true, DisplaySelectedValues false and SourceFieldValue null;
            // nothing keeps the two flags exclusive, and ValuesList starts empty rather than null.
            this.DisplayAllValues = true;
            this.valuesList = new List<string>();
        }
    }
}

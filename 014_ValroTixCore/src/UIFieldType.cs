/*
 * Pairs a CustomFieldType value with display text, which ToString returns.
 */
using ValroTix.Lang;
using TA = ValroTix.Lang.TablesLang;

namespace ValroTix.Core
{
    public class UIFieldType
    {
        public CustomFieldType FieldType { get; set; }

        public string LocalizedFieldType { get; set; }

        public UIFieldType()
        {
        }

        /// <summary>
        /// Returns null if LocalizedFieldType was never assigned.
        /// </summary>
        public override string ToString()
        {
            return LocalizedFieldType;
        }
    }
}

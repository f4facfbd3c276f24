/*
 * Two property-only classes with no logic or validation, so any string, null or integer value is
 * stored exactly as assigned.
 */
namespace ValroTix.Core
{
    public class SequentialSettingsObject
    {
        public string TableName { get; set; }
        public string FieldAlias { get; set; }
        public int LastUsedNumber { get; set; }
    }

    public class SequentialFieldProperties
    {
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int InitialValue { get; set; }
        public int MinimumDigits { get; set; }
    }
}

namespace ValroTix.Web.Shared
{

    /// <summary>
    /// Marks a column as a database field, an ID column or a record-manager column.
    /// </summary>
    public enum NonStandardFieldType
    {
        None,
        ID,
        RecordManager,
        // The same kinds under the names 025's pickers use.
        _Standard = None,
        RecordId = ID
    }

}

namespace ValroTix.Core
{
    public enum CRecordType
    {
        Contact,
        Group,
        Company,
        /// <summary>
        /// The spelling is used as is in code comparisons, so renaming it means updating every use.
        /// </summary>
        Opporunity,
        CustomTable,
        Product
    }
}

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
        Product,
        // The same record types under the names 050's layout export uses.
        ContactRecord = Contact,
        GroupRecord = Group,
        CompanyRecord = Company,
        OpportunityRecord = Opporunity
    }
}

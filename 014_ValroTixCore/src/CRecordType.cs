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
        OpportunityRecord = Opporunity,
        // The same record types under the names 025's pages use (a custom table's own fields; a main record's table).
        Opportunity = Opporunity,
        // The same record types under the names 037's grid uses.
        Contacts = Contact,
        Companies = Company,
        Groups = Group,
        Opportunities = Opporunity,
        Custom = CustomTable,
        ContactTable = Contact,
        CompanyTable = Company,
        GroupTable = Group,
        OpportunityTable = Opporunity,
        // A field of a child table (025's grids), and of the memo table (025's schema import).
        Child = 6,
        Memo
    }
}

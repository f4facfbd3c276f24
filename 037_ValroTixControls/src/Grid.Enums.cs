namespace ValroTix.Controls

{

    public enum GridLinkType

    {

        ALayoutItem,

        SubEntity,

        ListView,

        ChildView,

        Lookup

    }

    

    /// <summary>
    /// Implicit numbering starts at zero, so Contact is the default value.
    /// </summary>
    public enum GridRecordType

    {
        Contact,

        Company,

        Group,

        Opportunity,

        Product

    }

}

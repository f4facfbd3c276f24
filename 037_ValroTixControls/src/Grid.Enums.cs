namespace ValroTix.Controls

{

    public enum GridLinkType

    {

        ALayoutItem,

        SubEntity,

        ListView,

        ChildView,

        Lookup,

        // The kinds the grid's set-up also names: a grid no host kind is set for (it loads itself when shown), a grid of
        // a custom table's own view, and the parent picker's grid.
        None,

        CustomTable,

        Parent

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

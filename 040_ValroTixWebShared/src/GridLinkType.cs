namespace ValroTix.Web.Shared
{

    /// <summary>
    /// Kinds of link a grid can open; the members carry no values of their own.
    /// </summary>
    public enum GridLinkType
    {
        SubEntity,
        ListView,
        ChildView,
        DefaultColumns,
        QueryPreview,
        // The same kinds under the names 025's pages use.
        Child = ChildView,
        List = ListView,
        Query = QueryPreview,
        // Further kinds of grid 025's pages open.
        Table,
        Card,
        Lookup,
        Dynamic,
        Parent,
        FromParent,
        ParentPicker,
        TaskLinks,
        All,
        ParentOnly,
        ChildOnly,
        QUESTIONNAIREGRIDVIEW,
        MANAGERGRIDVIEW
    }

}

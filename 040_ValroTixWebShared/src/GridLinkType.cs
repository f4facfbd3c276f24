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
        QueryPreview
    }

}

// Stand-in for the Infragistics ASP.NET controls' sort direction.
namespace Infragistics.Web.UI
{
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }
}

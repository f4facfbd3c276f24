// Stand-in for WSE 2's DIME record type formats (the TYPE_T field of a record).
namespace Microsoft.Web.Services2.Dime
{
    public enum TypeFormat
    {
        Unchanged = 0,
        MediaType = 1,
        AbsoluteUri = 2,
        Unknown = 3,
        None = 4
    }
}

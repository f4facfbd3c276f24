// Stand-in for the CRM web API client library's query options: an OData-style filter, order and page size.
namespace Act.WebAPI
{
    public class QueryOptions
    {
        public string Filter { get; set; }

        public string OrderBy { get; set; }

        public int? Top { get; set; }
    }
}

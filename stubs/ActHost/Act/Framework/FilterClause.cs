// Stand-in for the CRM SDK's filter that joins other filters with AND or OR.
using System.Linq;
using Act.Framework.Entities;

namespace Act.Framework
{
    public class FilterClause : IFilterCriteria, IRecordFilter
    {
        public enum LogicalConnector
        {
            AND, OR
        }

        public FilterClause(IFilterCriteria[] filters, LogicalConnector connector)
        {
            Filters = filters;
            Connector = connector;
        }

        public IFilterCriteria[] Filters { get; }
        public LogicalConnector Connector { get; }

        bool IRecordFilter.Passes(Entity record)
        {
            var tests = Filters.OfType<IRecordFilter>().Select(f => f.Passes(record));
            return Connector == LogicalConnector.OR ? tests.Any(t => t) : tests.All(t => t);
        }
    }
}

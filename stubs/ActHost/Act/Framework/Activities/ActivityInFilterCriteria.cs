// Stand-in for the CRM SDK's activity filter that keeps the activities whose field is one of a set of values.
using System.Collections;

namespace Act.Framework.Activities
{
    public class ActivityInFilterCriteria : InFilterCriteria, IActivityFilterCriteria
    {
        public ActivityInFilterCriteria(ActivityFieldDescriptor field, IEnumerable values) : base(field, values) { }

        public bool IsDB() => false;
        public string GetClause() => null;
        public ActivityFieldDescriptor[] Fields => new[] { (ActivityFieldDescriptor)Field };
    }
}

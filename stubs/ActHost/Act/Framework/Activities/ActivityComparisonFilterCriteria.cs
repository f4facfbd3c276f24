// Stand-in for the CRM SDK's activity filter that compares one activity field with a value.
namespace Act.Framework.Activities
{
    public class ActivityComparisonFilterCriteria : ComparisonFilterCriteria, IActivityFilterCriteria
    {
        public ActivityComparisonFilterCriteria(ActivityFieldDescriptor field, Operation operation, object value) : base(field, operation, value) { }

        public bool IsDB() => false;
        public string GetClause() => null;
        public ActivityFieldDescriptor[] Fields => new[] { (ActivityFieldDescriptor)Field };
    }
}

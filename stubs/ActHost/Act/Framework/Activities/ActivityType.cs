// Stand-in for the CRM SDK's activity type (call, meeting …), as the data file declares them.
namespace Act.Framework.Activities
{
    public class ActivityType
    {
        internal ActivityType(int id, string name)
        {
            ActivityTypeId = id;
            Name = name;
        }

        public int ActivityTypeId { get; }
        public string Name { get; }

        public override string ToString() => Name;
    }
}

// Stand-in for the CRM SDK's activity priority (low, high …): an id and its place in the list.
namespace Act.Framework.Activities
{
    public class ActivityPriority
    {
        internal ActivityPriority(int id, string name, int sortId)
        {
            Id = id;
            Name = name;
            SortId = sortId;
        }

        public int Id { get; }
        public string Name { get; }
        public int SortId { get; }

        public override string ToString() => Name;
    }
}

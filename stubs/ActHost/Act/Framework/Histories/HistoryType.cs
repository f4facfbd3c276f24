// Stand-in for the CRM SDK's history type: a built-in one (SystemHistoryType) or one the data file declares.
namespace Act.Framework.Histories
{
    public class HistoryType
    {
        public HistoryType(SystemHistoryType type) : this((int)type, type.ToString()) { }

        internal HistoryType(int id, string name)
        {
            HistoryTypeId = id;
            Name = name;
        }

        public int HistoryTypeId { get; }
        public string Name { get; }
        public string ActivityTypeName => Name;
        public string Description { get; internal set; } = "";
        /// <summary>The result it records when an activity of its activity type is cleared.</summary>
        public HistoryClearType ClearType { get; internal set; }
        public bool IsDefault { get; internal set; }
        /// <summary>The activity type whose result it is, or 0.</summary>
        internal int ActivityTypeId { get; set; }

        public override string ToString() => Name;
    }
}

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

        public override string ToString() => Name;
    }
}

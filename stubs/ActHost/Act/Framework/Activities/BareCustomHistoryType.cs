// Stand-in for the CRM SDK's definition of a history type (a result) of a custom activity type.
using Act.Framework.Histories;

namespace Act.Framework.Activities
{
    public class BareCustomHistoryType
    {
        public BareCustomHistoryType(string name, string description, HistoryClearType clearType, bool isDefault)
        {
            Name = name;
            Description = description;
            ClearType = clearType;
            IsDefault = isDefault;
        }

        /// <summary>The definition of an existing history type, which keeps its id.</summary>
        public BareCustomHistoryType(HistoryType type) : this(type.Name, type.Description, type.ClearType, type.IsDefault)
        {
            HistoryTypeId = type.HistoryTypeId;
        }

        public string Name { get; }
        public string Description { get; }
        public HistoryClearType ClearType { get; }
        public bool IsDefault { get; }
        internal int? HistoryTypeId { get; }
    }
}

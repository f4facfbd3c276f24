// Stand-in for the CRM SDK's well-known history fields, each naming a column of the history table.
namespace Act.Framework.Histories
{
    public enum HistoryField
    {
        StartTime,
        Regarding,
        HistoryTypeId
    }
}

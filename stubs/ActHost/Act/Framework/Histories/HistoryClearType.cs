// Stand-in for the CRM SDK's kinds of result an activity's history records when it is cleared.
namespace Act.Framework.Histories
{
    public enum HistoryClearType
    {
        RetainHistory, ClearHistory, ClearAnswered, Completed, NotCompleted, Erased, OpenClosed, ReOpen, Closed, Cleared, NotCleared
    }
}

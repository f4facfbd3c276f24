namespace Act.Outlook.Sync.Common
{
    /// <summary>The CRM program's window, where the sync runs inside it: its view is refreshed after a synchronization.</summary>
    public interface IActAccess
    {
        void RefreshView();
    }
}

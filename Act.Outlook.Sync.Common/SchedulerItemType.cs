namespace Act.Outlook.Sync.Common
{
    /// <summary>Which records a synchronization covered.</summary>
    public enum SchedulerItemType
    {
        Both,
        Activity,
        Contact
    }
}

namespace Act.Outlook.Sync.Common
{
    /// <summary>What the sync program is asked to do by a command-line verb or an .aoi file.</summary>
    public enum SyncCommand
    {
        Do_Nothing,
        Preference,
        Synchronize,
        Remove_Activities,
        Exit,
        ClosePreferences,
        ViewOutlookSyncHistory,
        GooglePreference,
        GoogleSynchronize,
        GMailRecordHistory,
        ViewGoogleSyncHistory
    }
}

using System;

namespace Act.Outlook.Service.Interfaces
{
    /// <summary>The add-in's settings: the database it records to and how it records.</summary>
    public interface IConfigurationService : IDisposable
    {
        IDatabaseInfo Database { get; set; }
        event EventHandler DefaultDatabaseChanged;
        bool HistoryNotifyOfUnmatchedContacts { get; set; }
        bool ExcludeMyRecordOption_AutoAttach { get; set; }
        bool ExcludeMyRecordOption_QuickAttach { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace Act.Outlook.Service.Interfaces
{
    /// <summary>How one e-mail is to be recorded as history: its kind, its format and the contacts it goes to.</summary>
    public interface IEmailHistoryInfo
    {
        OutlookHistoryType HistoryType { get; }
        HistoryFormatOptions HistoryFormatOptions { get; }
        bool RecordToSenderAddress { get; }
        bool ExcludeMyRecord_QuickAttach { get; }
        bool ExcludeMyRecord_AutoAttach { get; }
        bool CreateMissingContacts { get; }
        bool HistoryPrivateOption { get; }
        bool RecordToEmailAddresses { get; }
        QuickAttachContactType QuickAttachContactType { get; }
        List<Guid> Contacts { get; }
    }
}

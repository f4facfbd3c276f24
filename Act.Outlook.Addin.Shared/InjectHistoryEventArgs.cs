using System;
using System.Collections.Generic;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>
    /// An e-mail to record as history, for an add-in that records it itself (Connect.InjectHistory): the values by name
    /// (MessageFile, DatabaseHost, DatabaseName, User, Password, HistoryFormatOption, HistoryType, HistoryPrivate, Regarding,
    /// Details, RecordToSender, ExcludeMyRecordAA, ExcludeMyRecordQA, CreateMissingContacts, QuickAttach, DisplayDate,
    /// EndDate, Sender, RecipientEmailAddresses, AttachContacts, NotifyOfUnmatched, SelectedEmailCount).
    /// </summary>
    public class InjectHistoryEventArgs : EventArgs
    {
        public Dictionary<string, object> HistoryBag { get; } = new Dictionary<string, object>();
    }

    public delegate void InjectHistoryEventHandler(InjectHistoryEventArgs baggie);
}

using System;
using System.Collections.Generic;
using System.IO;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Shared
{
    /// <summary>How one e-mail is to be recorded, and where its message file is while it is.</summary>
    public class EmailHistoryInfo : IEmailHistoryInfo, IDisposable
    {
        public OutlookHistoryType HistoryType { get; set; }
        public HistoryFormatOptions HistoryFormatOptions { get; set; }
        public bool RecordToSenderAddress { get; set; }
        public bool ExcludeMyRecord_QuickAttach { get; set; }
        public bool ExcludeMyRecord_AutoAttach { get; set; }
        public bool CreateMissingContacts { get; set; }
        public bool HistoryPrivateOption { get; set; }
        public bool RecordToEmailAddresses { get; set; }
        public QuickAttachContactType QuickAttachContactType { get; set; }
        public List<Guid> Contacts { get; set; } = new List<Guid>();

        /// <summary>The saved message (.msg) recorded with the history, if any.</summary>
        public string MessageFileLocation { get; set; }

        /// <summary>Deletes the message file, which is only kept while the history is recorded.</summary>
        public void Dispose()
        {
            if (!string.IsNullOrEmpty(MessageFileLocation) && File.Exists(MessageFileLocation))
                File.Delete(MessageFileLocation);
        }
    }
}

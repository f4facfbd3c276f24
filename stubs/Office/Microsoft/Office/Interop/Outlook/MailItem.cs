// Stand-in for an Outlook e-mail (Microsoft.Office.Interop.Outlook.MailItem): sender, recipients, subject, body, attachments, sending.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public interface MailItem
    {
        Application Application { get; }

        object Parent { get; }

        string EntryID { get; }

        string MessageClass { get; }

        string Subject { get; set; }

        string Body { get; set; }

        string HTMLBody { get; set; }

        string To { get; set; }

        string CC { get; set; }

        string BCC { get; set; }

        string SenderName { get; }

        string SenderEmailAddress { get; }

        string SenderEmailType { get; }

        AddressEntry Sender { get; set; }

        Recipients Recipients { get; }

        Attachments Attachments { get; }

        OlImportance Importance { get; set; }

        bool UnRead { get; set; }

        bool Sent { get; }

        int Size { get; }

        DateTime CreationTime { get; }

        DateTime ReceivedTime { get; }

        DateTime SentOn { get; }

        Inspector GetInspector { get; }

        void Send();

        void Save();

        void Display(object Modal = null);

        void SaveAs(string Path, object Type = null);

        object Move(MAPIFolder DestFldr);

        void Delete();
    }
}

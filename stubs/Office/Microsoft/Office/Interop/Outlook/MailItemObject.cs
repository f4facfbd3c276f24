// Stand-in for an Outlook e-mail: in-memory fields; Send raises ItemSend and moves the mail through the Outbox to Sent Items.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class MailItemObject : OutlookItem, MailItem
    {
        private readonly RecipientsObject recipients = new RecipientsObject();
        private readonly AttachmentsObject attachments = new AttachmentsObject();
        private string body = "", htmlBody = "";

        internal MailItemObject(ApplicationClass app, string senderName, string senderAddress)
            : base(app, OlItemType.olMailItem)
        {
            SenderName = senderName;
            SenderEmailAddress = senderAddress;
        }

        public string MessageClass => "IPM.Note";

        public string Subject { get; set; } = "";

        // Body and HTMLBody are two views of one text, as in Outlook.
        public string Body
        {
            get => body;
            set
            {
                body = value ?? "";
                htmlBody = "<html><body>" + WebUtility.HtmlEncode(body).Replace("\n", "<br>") + "</body></html>";
            }
        }

        public string HTMLBody
        {
            get => htmlBody;
            set
            {
                htmlBody = value ?? "";
                body = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(htmlBody, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", ""));
            }
        }

        public string To { get => recipients.Get(1); set => recipients.Set(1, value); }

        public string CC { get => recipients.Get(2); set => recipients.Set(2, value); }

        public string BCC { get => recipients.Get(3); set => recipients.Set(3, value); }

        public string SenderName { get; internal set; }

        public string SenderEmailAddress { get; internal set; }

        public string SenderEmailType => "SMTP";

        public AddressEntry Sender
        {
            get => new AddressEntryObject(SenderName, SenderEmailAddress);
            set
            {
                SenderName = value.Name;
                SenderEmailAddress = value.Address;
            }
        }

        public Recipients Recipients => recipients;

        public Attachments Attachments => attachments;

        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;

        public bool UnRead { get; set; }

        public bool Sent { get; internal set; }

        public int Size => Encoding.UTF8.GetByteCount(MessageText()) + attachments.Size;

        public DateTime ReceivedTime { get; internal set; } = new DateTime(4501, 1, 1);

        public DateTime SentOn { get; internal set; } = new DateTime(4501, 1, 1);

        public Inspector GetInspector => App.InspectorFor(this);

        public void Send() => App.SendMail(this);

        // No MSG writer here: every format but HTML is saved as the message's text.
        public void SaveAs(string Path, object Type = null)
        {
            bool html = Type != null && Convert.ToInt32(Type) == (int)OlSaveAsType.olHTML;
            File.WriteAllText(Path, html ? HTMLBody : MessageText());
        }

        internal string MessageText()
        {
            var text = new StringBuilder();
            text.Append("From: ").Append(new RecipientObject(SenderName + " <" + SenderEmailAddress + ">", 0)).Append("\r\n");
            text.Append("To: ").Append(string.Join("; ", recipients.List)).Append("\r\n");
            text.Append("Subject: ").Append(Subject).Append("\r\n");
            if (Sent) text.Append("Date: ").Append(SentOn.ToString("R")).Append("\r\n");
            return text.Append("\r\n").Append(Body).ToString();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;

namespace ActMailmerge.Core
{
    /// <summary>
    /// Sends the merge's e-mails through one SMTP client (System.Net.Mail). Call ReloadSMTPSettings after changing any
    /// account property: the client only picks up values there. Google and Microsoft accounts (OAuth) are not sent
    /// through here.
    /// </summary>
    public class EmailEngine
    {
        private readonly string sentFolder;
        private SmtpClient smtp;

        public EmailEngine(EmailAccountType emailType, string database, Guid userId, string tempFolder)
        {
            EmailType = emailType;
            sentFolder = Path.Combine(tempFolder, database + "_" + userId + "_sent");
        }

        public EmailAccountType EmailType { get; set; }
        public string EmailFrom { get; set; }
        public string EmailAddress { get; set; }
        public string SMTPHost { get; set; }
        public int SMTPPort { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public bool UseSSL { get; set; }
        public bool UseTLS { get; set; }
        public string OAuthAccessToken { get; set; }

        public void ReloadSMTPSettings()
        {
            if (EmailType != EmailAccountType.SMTP)
                throw new NotSupportedException("Sending through a " + EmailType + " account is not available here; please use an SMTP account.");
            // SSL and TLS both mean STARTTLS to System.Net.Mail.
            smtp = new SmtpClient(SMTPHost, SMTPPort) { EnableSsl = UseSSL || UseTLS };
            if (!string.IsNullOrEmpty(SMTPUsername)) smtp.Credentials = new NetworkCredential(SMTPUsername, SMTPPassword);
            // When no display name is given, the address itself is used as the From name.
            if (string.IsNullOrWhiteSpace(EmailFrom)) EmailFrom = EmailAddress;
        }

        /// <summary>
        /// Sends the merged e-mail (the HTML of the .mht beside <paramref name="emailFile"/>) to the recipients, with the
        /// attachments; <paramref name="body"/> gets its plain text. Returns the sent message saved as an .eml file.
        /// </summary>
        public string SendEmailToContact(string templateName, List<string> to, List<string> cc, List<string> bcc, string subject, string emailFile,
            bool noReply, string noReplyAddress, ref string body, List<string> attachments)
        {
            if (to == null || to.Count == 0) throw new Exception("No recipients specified.");
            string html = ReadMht(Path.ChangeExtension(emailFile, ".mht"));
            using (var message = new MailMessage { From = new MailAddress(EmailAddress, EmailFrom), Subject = subject, SubjectEncoding = Encoding.UTF8, Body = html, BodyEncoding = Encoding.UTF8, IsBodyHtml = true })
            {
                AddAll(message.To, to);
                AddAll(message.CC, cc);
                AddAll(message.Bcc, bcc);
                if (noReply) message.ReplyToList.Add(noReplyAddress);
                foreach (string file in attachments ?? new List<string>()) message.Attachments.Add(new Attachment(file));
                smtp.Send(message);
                body = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", "")).Trim();
                foreach (Attachment attachment in message.Attachments) attachment.ContentStream.Position = 0;
                return Save(message, templateName);
            }
        }

        /// <summary>Sends a test message to the account's own address.</summary>
        public bool SendTestEmail()
        {
            try
            {
                using (var message = new MailMessage(new MailAddress(EmailAddress, EmailFrom), new MailAddress(EmailAddress)) { Subject = "Test Email", Body = "This is a test email", IsBodyHtml = true })
                    smtp.Send(message);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("There was an error while attempting to send email :\n" + ex.Message, ex);
            }
        }

        private static void AddAll(MailAddressCollection addresses, List<string> list)
        {
            foreach (string address in (list ?? new List<string>()).Select(a => a.Trim()).Where(a => a.Length > 0)) addresses.Add(address);
        }

        // The HTML of a web archive as MergeHelper.ConvertToMht writes it: headers, a blank line, the base64 HTML.
        private static string ReadMht(string file)
        {
            string text = File.ReadAllText(file);
            int start = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string headers = start < 0 ? "" : text.Substring(0, start), content = start < 0 ? text : text.Substring(start + 4);
            return headers.IndexOf("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase) >= 0
                ? Encoding.UTF8.GetString(Convert.FromBase64String(content.Trim())) : content;
        }

        // Writes the message as MIME (.eml) named after the template, through a pickup-folder SMTP client.
        private string Save(MailMessage message, string name)
        {
            string folder = Path.Combine(sentFolder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = folder }.Send(message);
            string file = Path.Combine(sentFolder, name + ".eml");
            File.Delete(file);
            File.Move(Directory.GetFiles(folder).Single(), file);
            Directory.Delete(folder);
            return file;
        }
    }
}

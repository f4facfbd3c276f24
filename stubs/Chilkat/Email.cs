// Stand-in for Chilkat.Email (the mail component's message): headers, plain and HTML bodies, related items and attachments;
// read from an .eml file by a small MIME reader, written as MIME and sent through System.Net.Mail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Chilkat
{
    public class Email : IDisposable
    {
        private class RelatedItem
        {
            public byte[] Data;
            public string ContentType;
            public string Location;
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        private MailAddress from;
        private string plainBody;
        private string htmlBody;
        private readonly List<MailAddress> to = new List<MailAddress>(), cc = new List<MailAddress>(), bcc = new List<MailAddress>();
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private readonly List<RelatedItem> related = new List<RelatedItem>();
        private readonly List<string> attachments = new List<string>();

        public string Subject { get; set; }
        public string ReplyTo { get; set; }
        public bool LastMethodSuccess { get; private set; } = true;
        public string LastErrorText { get; private set; } = "";

        /// <summary>The sender as "Name &lt;address&gt;".</summary>
        public string From
        {
            get => from?.ToString();
            set => from = new MailAddress(value.Trim());
        }

        public string FromAddress
        {
            get => from?.Address;
            set => from = new MailAddress(value, from?.DisplayName);
        }

        /// <summary>The HTML body when there is one, else the plain-text body; setting it sets the plain-text body.</summary>
        public string Body
        {
            get => htmlBody ?? plainBody;
            set => plainBody = value;
        }

        public int NumRelatedItems => related.Count;

        public bool AddTo(string friendlyName, string emailAddress) { to.Add(new MailAddress(emailAddress, friendlyName)); return true; }
        public bool AddCC(string friendlyName, string emailAddress) { cc.Add(new MailAddress(emailAddress, friendlyName)); return true; }
        public bool AddBcc(string friendlyName, string emailAddress) { bcc.Add(new MailAddress(emailAddress, friendlyName)); return true; }

        public void AddHeaderField(string fieldName, string fieldValue) => headers.Add(new KeyValuePair<string, string>(fieldName, fieldValue));

        public string GetPlainTextBody() => plainBody;
        public string GetHtmlBody() => htmlBody;
        public void SetHtmlBody(string html) => htmlBody = html;
        public bool AddPlainTextAlternativeBody(string body) { plainBody = body; return true; }
        public bool AddHtmlAlternativeBody(string body) { htmlBody = body; return true; }

        public byte[] GetRelatedData(int index) => related[index].Data;
        public string GetRelatedContentType(int index) => related[index].ContentType;
        public string GetRelatedContentLocation(int index) => related[index].Location;

        /// <summary>Adds an item the HTML body refers to by its file name.</summary>
        public void AddRelatedData2(byte[] inData, string fileNameInHtml)
        {
            related.Add(new RelatedItem { Data = inData, ContentType = MimeMapping.GetMimeMapping(fileNameInHtml), Location = fileNameInHtml });
        }

        public void AddRelatedHeader(int index, string fieldName, string fieldValue) => related[index].Headers[fieldName] = fieldValue;

        /// <summary>Attaches the file; returns its content type, or null (LastMethodSuccess false) when it cannot be read.</summary>
        public string AddFileAttachment(string path)
        {
            LastMethodSuccess = File.Exists(path);
            if (!LastMethodSuccess)
            {
                LastErrorText = "File not found: " + path;
                return null;
            }
            attachments.Add(path);
            return MimeMapping.GetMimeMapping(path);
        }

        /// <summary>Reads a message from an .eml file: subject, sender, bodies and the inline items of a multipart message.</summary>
        public bool LoadEml(string mimePath)
        {
            try
            {
                ReadPart(File.ReadAllText(mimePath).Replace("\r\n", "\n"), true);
                LastMethodSuccess = true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                LastMethodSuccess = false;
            }
            return LastMethodSuccess;
        }

        private void ReadPart(string text, bool top)
        {
            int split = text.IndexOf("\n\n", StringComparison.Ordinal);
            string head = split < 0 ? text : text.Substring(0, split);
            string body = split < 0 ? "" : text.Substring(split + 2);
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in Regex.Replace(head, @"\n[ \t]+", " ").Split('\n').Where(l => l.Contains(":")))
            {
                fields[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
            }
            if (top)
            {
                if (fields.ContainsKey("Subject")) Subject = fields["Subject"];
                if (fields.ContainsKey("From")) From = fields["From"];
            }
            string type = fields.ContainsKey("Content-Type") ? fields["Content-Type"] : "text/plain";
            if (type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
                string boundary = "--" + Parameter(type, "boundary");
                foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None).Skip(1).Where(p => !p.StartsWith("--")))
                {
                    ReadPart(part.TrimStart('\n'), false);
                }
                return;
            }
            string encoding = fields.ContainsKey("Content-Transfer-Encoding") ? fields["Content-Transfer-Encoding"].ToLowerInvariant() : "";
            byte[] data = encoding == "base64" ? Convert.FromBase64String(body.Replace("\n", ""))
                : encoding == "quoted-printable" ? FromQuotedPrintable(body) : Encoding.UTF8.GetBytes(body);
            bool attachment = fields.ContainsKey("Content-Disposition") && fields["Content-Disposition"].StartsWith("attachment", StringComparison.OrdinalIgnoreCase);
            string mediaType = type.Split(';')[0].Trim().ToLowerInvariant();
            Encoding charset = Encoding.GetEncoding(Parameter(type, "charset") ?? "utf-8");
            if (mediaType == "text/plain" && !attachment && plainBody == null) plainBody = charset.GetString(data);
            else if (mediaType == "text/html" && !attachment && htmlBody == null) htmlBody = charset.GetString(data);
            else if (!attachment)
            {
                string location = fields.ContainsKey("Content-Location") ? fields["Content-Location"] : fields.ContainsKey("Content-ID") ? fields["Content-ID"].Trim('<', '>') : null;
                related.Add(new RelatedItem { Data = data, ContentType = mediaType, Location = location });
            }
        }

        private static string Parameter(string header, string name)
        {
            Match match = Regex.Match(header, name + "=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }

        private static byte[] FromQuotedPrintable(string text)
        {
            var bytes = new List<byte>();
            text = text.Replace("=\n", "");
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '=' && i + 2 < text.Length)
                {
                    bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    bytes.AddRange(Encoding.UTF8.GetBytes(text[i].ToString()));
                }
            }
            return bytes.ToArray();
        }

        internal MailMessage ToMailMessage()
        {
            var message = new MailMessage { From = from, Subject = Subject ?? "", SubjectEncoding = Encoding.UTF8, BodyEncoding = Encoding.UTF8 };
            if (!string.IsNullOrEmpty(ReplyTo)) message.ReplyToList.Add(ReplyTo);
            to.ForEach(message.To.Add);
            cc.ForEach(message.CC.Add);
            bcc.ForEach(message.Bcc.Add);
            headers.ForEach(h => message.Headers.Add(h.Key, h.Value));
            if (htmlBody == null || (plainBody == null && related.Count == 0))
            {
                message.Body = htmlBody ?? plainBody ?? "";
                message.IsBodyHtml = htmlBody != null;
            }
            else
            {
                if (plainBody != null) message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(plainBody, Encoding.UTF8, MediaTypeNames.Text.Plain));
                AlternateView html = AlternateView.CreateAlternateViewFromString(htmlBody, Encoding.UTF8, MediaTypeNames.Text.Html);
                foreach (RelatedItem item in related)
                {
                    string id;
                    html.LinkedResources.Add(new LinkedResource(new MemoryStream(item.Data), item.ContentType)
                    {
                        ContentId = item.Headers.TryGetValue("Content-ID", out id) ? id.Trim(' ', '<', '>') : item.Location
                    });
                }
                message.AlternateViews.Add(html);
            }
            attachments.ForEach(a => message.Attachments.Add(new Attachment(a)));
            return message;
        }

        /// <summary>The message as MIME text, as System.Net.Mail writes it.</summary>
        private string GetMime()
        {
            string folder = Path.Combine(Path.GetTempPath(), "chilkat-mime-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (MailMessage message = ToMailMessage())
                using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = folder })
                {
                    client.Send(message);
                }
                return File.ReadAllText(Directory.GetFiles(folder).Single());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        public bool GetMimeSb(StringBuilder sb)
        {
            sb.Content.Append(GetMime());
            return true;
        }

        public bool SaveEml(string emlFilePath)
        {
            try
            {
                File.WriteAllText(emlFilePath, GetMime());
                LastMethodSuccess = true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                LastMethodSuccess = false;
            }
            return LastMethodSuccess;
        }

        public void Dispose() { }
    }
}

// Stand-in for Chilkat.MailMan (the mail component's SMTP client): sends an Email through System.Net.Mail's SmtpClient.
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.IO;

namespace Chilkat
{
    public class MailMan
    {
        private bool unlocked;

        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; } = 25;
        public string SmtpUsername { get; set; }
        public string SmtpPassword { get; set; }
        public bool SmtpSsl { get; set; }
        public bool StartTLS { get; set; }
        public string OAuth2AccessToken { get; set; }
        public string LastErrorText { get; private set; } = "";
        public string LastErrorXml => "<error>" + System.Security.SecurityElement.Escape(LastErrorText) + "</error>";

        /// <summary>Any code unlocks the component for this process.</summary>
        public bool UnlockComponent(string unlockCode)
        {
            unlocked = true;
            return true;
        }

        public bool IsUnlocked() => unlocked;

        /// <summary>Connects to the SMTP server and reads its greeting.</summary>
        public bool VerifySmtpConnection()
        {
            try
            {
                using (TcpClient client = new TcpClient(SmtpHost, SmtpPort))
                {
                    string greeting = new StreamReader(client.GetStream()).ReadLine();
                    if (greeting != null && greeting.StartsWith("220")) return true;
                    LastErrorText = "Unexpected SMTP greeting: " + greeting;
                }
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
            }
            return false;
        }

        public bool SendEmail(Email email)
        {
            try
            {
                using (MailMessage message = email.ToMailMessage())
                using (SmtpClient client = new SmtpClient(SmtpHost, SmtpPort))
                {
                    client.EnableSsl = SmtpSsl || StartTLS;
                    if (!string.IsNullOrEmpty(SmtpUsername) && !string.IsNullOrEmpty(SmtpPassword))
                    {
                        client.Credentials = new NetworkCredential(SmtpUsername, SmtpPassword);
                    }
                    client.Send(message);
                }
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.InnerException != null ? ex.Message + " " + ex.InnerException.Message : ex.Message;
                return false;
            }
        }
    }
}

using Chilkat;
using DevExpress.XtraRichEdit;
using EVLEVAN.OAuth;
using EVLEVAN.OAuth.Enums;
using EVLEVAN.OAuth.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ValroTix.Lang;
using ValroTix.Utilities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// Builds and sends mail through one Chilkat MailMan. Call ReloadSMTPSettings after changing
    /// any account property, because the MailMan only picks up values there.
    /// </summary>
    public class EmailEngine
    {
        private MailMan mailMan;
        private Action<OAuthTokens> _onComplete;
        private OAuthFramework oauthManager;

        public string LastError
        {
            // Reads MailMan's last error XML. After a Gmail or Graph send, it describes the last
            // MailMan call, not the HTTP request.
            get { return this.mailMan.LastErrorXml; }
            private set { LastError = value; }
        }

        public string EmailFrom { get; set; }
        public string EmailAddress { get; set; }
        public string SMTPHost { get; set; }
        public int SMTPPort { get; set; }
        public string SMTPUsername { get; set; }

        public string SMTPPassword { get; set; }

        public bool UseSSL { get; set; }

        public bool UseTLS { get; set; }

        public EmailType EmailType { get; set; }

        public string OAuthAccessToken { get; set; }

        public EmailEngine()
        {
            try
            {
                this.mailMan = new MailMan();
                // The component must be unlocked before MailMan is used. If setup fails, the
                // message includes the unlock state.
                mailMan.UnlockComponent("Email");
                this.oauthManager = new EVLEVAN.OAuth.OAuthFramework();
            }
            catch (Exception ex)
            {
                throw new Exception("Error initializing email.\n" + this.mailMan.IsUnlocked().ToString() + "\nSource : " + ex.Message, ex);
            }
        }

        public void ReloadSMTPSettings()
        {
            // The OAuth branches use the access token and EmailAddress in place of a password.
            // OAuthAccessToken must therefore be current before this call.
            if (this.EmailType == EmailType.SMTP)
            {
                this.mailMan.SmtpUsername = this.SMTPUsername;
                this.mailMan.SmtpPassword = this.SMTPPassword;
                this.mailMan.SmtpHost = this.SMTPHost;
                this.mailMan.SmtpPort = this.SMTPPort;
                this.mailMan.SmtpSsl = this.UseSSL;
                this.mailMan.StartTLS = this.UseTLS;
            }
            else if (this.EmailType == EmailType.Microsoft)
            {
                this.mailMan.OAuth2AccessToken = this.OAuthAccessToken;
                this.mailMan.SmtpUsername = this.EmailAddress;
                this.mailMan.SmtpHost = "MICROSOFT_SMTP_HOST";
                this.mailMan.SmtpPort = 587;
                this.mailMan.StartTLS = true;
            }
            else if (this.EmailType == EmailType.Google)
            {
                this.mailMan.OAuth2AccessToken = this.OAuthAccessToken;
                this.mailMan.SmtpUsername = EmailAddress;
                this.mailMan.SmtpHost = "GOOGLE_SMTP_HOST";
                this.mailMan.SmtpPort = 587;
                this.mailMan.StartTLS = true;
            }

            // When no display name is given, the address itself is used as the From name.
            if (string.IsNullOrWhiteSpace(EmailFrom)) { EmailFrom = EmailAddress; }
        }

        public bool TestSMTPConnection()
        {
            // Checks that the SMTP host and port can be reached. It does not test the login.
            return this.mailMan.VerifySmtpConnection();
        }

        public bool TestSMTPCredential()
        {
            // Sends to the account's own address, so success shows that the login and the send
            // both worked.
            Chilkat.Email email = new Chilkat.Email();
            email.AddTo(this.EmailAddress, this.EmailAddress);
            email.FromAddress = this.EmailAddress;
            email.Subject = Strings.EmailEngine_TestSMTPCredential_Test_Email;
            email.Body = Strings.EmailEngine_TestSMTPCredential_This_is_a_test_email__If_you_see_this_message__your_SMTP_server_settings_are_correct_;
            return this.mailMan.SendEmail(email);
        }

        /// <summary>
        /// Refreshes and saves the OAuth tokens for a given email type and client credentials
        /// </summary>
        /// <param name="emailType">The email type (Google or Microsoft)</param>
        /// <param name="refreshToken">The refresh token to use</param>
        /// <param name="clientId">The OAuth client ID</param>
        /// <param name="ownerId">The owner ID passed to the OAuth manager</param>
        /// <returns>OAuthTokens object containing the new access token and refresh token, or null if no access token was obtained</returns>
        public OAuthTokens RefreshAndSaveTokens(EmailType emailType, string refreshToken, string clientId, Guid ownerId)
        {
            // Refresh the token
            OAuthTokens tokens = RefreshToken((OAuthType)((int)emailType - 1), refreshToken);
            string accessToken = null;

            // A null result and an empty access token are handled alike, and neither saves
            // anything.
            if (tokens != null)
            {
                accessToken = tokens.AccessToken;
            }

            if (String.IsNullOrEmpty(accessToken))
            {
                return null;
            }

            // Save the tokens
            var oAuthManager = new OAuthManager(clientId, ownerId);
            // Tokens are stored only when an access token was obtained, so a failed refresh leaves
            // the saved config untouched.
            oAuthManager.SaveConfig(tokens);
            return tokens;
        }

        /// <summary>
        /// inbound_eml is a file path. to must hold at least one address, and cc and bcc must not
        /// be null. attachments may be null.
        /// </summary>
        public string CreateEML(string emailNo, List<string> to, List<string> cc, List<string> bcc, string subject, string inbound_eml, bool no_reply, string noReplyAddress, out string plain_text, bool is_system_email, List<string> attachments)
        {
            Email email = null;
            Email emlExtract = null;
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                if (to == null || to.Count == 0)
                {
                    throw new Exception("No recipients specified.");
                }

                string addr = Path.GetTempPath();

                using (email = new Chilkat.Email())
                {

                    // The loaded message supplies the body, related images and PA_DATA block. Its
                    // headers are replaced.
                    email.LoadEml(inbound_eml);  // Load the inbound EML file

                    // Replaces the loaded body with its plain-text part.
                    email.Body = email.GetPlainTextBody();

                    // Update subject
                    email.Subject = subject;

                    // Update sender standardly
                    email.From = this.EmailFrom + " <" + this.EmailAddress + ">";

                    // Collect related items
                    List<EmailData> al = new List<EmailData>();
                    for (int x = 0; x < email.NumRelatedItems; x++)
                    {
                        try
                        {
                            EmailData ed = new EmailData();
                            byte[] vdata = email.GetRelatedData(x);
                            ed.Data = vdata;
                            ed.ContentType = email.GetRelatedContentType(x);
                            ed.FileName = email.GetRelatedContentLocation(x);
                            // Keeps only the text after the last '/'. For example,
                            // "images/logo.png" becomes "logo.png". With no '/', LastIndexOf gives
                            // -1 and the whole location is kept. A failing item, such as one with
                            // no location, stops collecting all later items.
                            int idx = ed.FileName.LastIndexOf('/');
                            ed.FileName = ed.FileName.Substring(idx + 1, ed.FileName.Length - idx - 1);

                            al.Add(ed);
                        }
                        catch
                        {
                            break;
                        }
                    }

                    using (emlExtract = new Chilkat.Email())
                    {
                        string HTML = "";
                        HTML = email.GetHtmlBody();
                        StringReader strReader = new StringReader(HTML);
                        bool pa = false;
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        // The map is built only when a closing PA_DATA tag exists. The opening and
                        // closing tags must each stand alone on their own line, with any "<!--"
                        // removed, or the exact comparisons below never match.
                        if (HTML.Contains("</PA_DATA>"))
                        {
                            while (true)
                            {
                                try
                                {
                                    string stitem = strReader.ReadLine();
                                    if (stitem == null)
                                    {
                                        break;
                                    }
                                    stitem = stitem.Replace("<!--", "");
                                    if (pa)
                                    {
                                        if (stitem == "</PA_DATA>")
                                        {
                                            break;
                                        }
                                        // Parses a line of the form "<key>value" plus one trailing
                                        // character. For example, "<k>v>" gives key "k" and value
                                        // "v". A line with no '>' or a repeated key throws, and
                                        // the empty catch skips that line.
                                        string key = stitem.Substring(1, stitem.IndexOf(">") - 1);
                                        string valu = stitem.Substring(stitem.IndexOf(">") + 1, stitem.Length - stitem.IndexOf(">") - 2);
                                        dic.Add(key, valu);
                                    }
                                    else if (stitem == "<PA_DATA>")
                                    {
                                        pa = true;
                                    }
                                }
                                catch { }
                            }
                        }
                        foreach (KeyValuePair<string, string> kp in dic)
                        {
                            // Renames every tag "<key>" in the HTML to "<value>", using the pairs
                            // read from the PA_DATA block.
                            HTML = HTML.Replace("<" + kp.Key + ">", "<" + kp.Value + ">");
                        }
                        // Drops the opening marker and turns the closing one into an empty pair,
                        // so the block's lines stay in the HTML without a surrounding marker.
                        HTML = HTML.Replace("<PA_DATA>", "");
                        HTML = HTML.Replace("</PA_DATA>", "<PA_DATA></PA_DATA>");

                        // The new message is rebuilt from parts, with the plain-text alternative
                        // added first and then the HTML one.
                        emlExtract.AddPlainTextAlternativeBody(email.GetPlainTextBody());

                        string pText = "";
                        string finalText = "";

                        // Cuts the HTML into chunks. Once a chunk passes 78 characters, it is
                        // closed at the next '<' or '>', and a bare newline flushes the chunk.
                        for (int x = 0; x < HTML.Length; x++)
                        {
                            pText += HTML[x];
                            if (pText == Environment.NewLine)
                            {
                                finalText += pText;
                                pText = "";
                            }
                            if (pText.Length > 78)
                            {
                                if (HTML[x] == '>' || HTML[x] == '<')
                                {
                                    finalText = finalText + pText + "\r\n" + Environment.NewLine;
                                    pText = "";
                                }
                            }

                        }
                        finalText += pText;

                        // Convert string to UTF-8 byte array:
                        byte[] utf8Bytes;
                        utf8Bytes = System.Text.Encoding.UTF8.GetBytes(HTML);

                        emlExtract.AddHtmlAlternativeBody(HTML);
                        emlExtract.AddHeaderField("Conten-Transfer-Encoding", "quoted-printable");

                        int scount = 0;
                        foreach (EmailData ed in al)
                        {
                            // Only items with a file name and an image content type are embedded.
                            // The counter still advances for every collected item.
                            if (!String.IsNullOrEmpty(ed.FileName) && ed.ContentType.Contains("image"))
                            {
                                // The file name also serves as the Content-ID, so related images
                                // need distinct file names to be told apart.
                                emlExtract.AddRelatedData2(ed.Data, ed.FileName);
                                emlExtract.AddRelatedHeader(scount, "Content-Disposition", " <" + ed.FileName + ">");
                                emlExtract.AddRelatedHeader(scount, "X-Attachment-Id", ed.FileName);
                                emlExtract.AddRelatedHeader(scount, "Content-ID", "<" + ed.FileName + ">");
                                emlExtract.AddRelatedHeader(scount, "Content-Transfer-Encoding", "base64");
                            }
                            scount++;
                        }

                        emlExtract.Subject = subject;
                        emlExtract.From = this.EmailFrom + " <" + this.EmailAddress + ">";

                        // Reply-To is set only when no_reply is true, and then to whatever address
                        // the caller gives.
                        if (no_reply)
                        {
                            emlExtract.ReplyTo = noReplyAddress;
                        }

                        foreach (string address in to)
                        {
                            emlExtract.AddTo(address, address);
                        }
                        foreach (string address in cc)
                        {
                            emlExtract.AddCC(address, address);
                        }

                        foreach (string address in bcc)
                        {
                            emlExtract.AddBcc(address, address);
                        }

                        // Attach files if any
                        if (attachments != null)
                        {
                            foreach (string f in attachments)
                            {
                                emlExtract.AddFileAttachment(f);
                                // A file that fails to attach is logged and skipped, and the
                                // message is still sent.
                                if (!emlExtract.LastMethodSuccess)
                                {
                                    Logger.GetInstance.Log("Error Attaching File " + f + ". " + emlExtract.LastErrorText);
                                }
                            }
                        }

                        // Send the email using the selected method
                        if (!SendEmail(emlExtract))
                        {
                            Logger.GetInstance.Log("Failed: " + mailMan.LastErrorText, LogLevel.Error);
                            plain_text = "";
                            throw new Exception("Email send failed.");
                        }
                        else
                        {
                            Logger.GetInstance.Log("Success");
                        }

                        // The file is named from emailNo in the temp folder, so reusing a number
                        // replaces the earlier copy.
                        string file_output = Path.Combine(addr, emailNo + ".eml");
                        emlExtract.SaveEml(file_output);

                        // RichEdit turns the HTML body into the plain text returned through
                        // plain_text.
                        using (var editor = new RichEditDocumentServer())
                        {
                            editor.HtmlText = emlExtract.Body;
                            plain_text = editor.Text;
                        }

                        return file_output;
                    }
                }
            }
            catch (Exception er)
            {
                Logger.GetInstance.Log(er.Message, LogLevel.Error);
                // Every failure, including a failed send, reaches the caller wrapped once more
                // with the full inner text.
                throw new Exception("There was an error while attempting to send email :\n" + er.ToString(), er);
            }
            finally
            {
                
                stopwatch.Stop();
                email = null;
                emlExtract = null;
            }
        }

        /// <summary>
        /// Sends an email using the appropriate method based on the email type
        /// </summary>
        /// <param name="email">The email to send</param>
        /// <returns>True if the email was sent successfully</returns>
        private bool SendEmail(Email email)
        {
            // Determine which method to use based on email type
            switch (EmailType)
            {
                case EmailType.Google:
                    // Task.Run moves the async send onto the thread pool before blocking on
                    // Result. Failures then arrive wrapped in an AggregateException, which is why
                    // the public senders rethrow InnerException for non-SMTP accounts.
                    return Task.Run(() => SendEmailWithGmailAPI(email)).Result;

                case EmailType.Microsoft:
                    return Task.Run(() => SendEmailWithMicrosoftAPI(email)).Result;

                case EmailType.SMTP:
                default:
                    // Use traditional SMTP
                    return this.mailMan.SendEmail(email);
            }
        }

        /// <summary>
        /// Sends an email using the Google Gmail API
        /// </summary>
        /// <param name="email">The MIME email message to send</param>
        /// <returns>True if the email was sent successfully</returns>
        private async Task<bool> SendEmailWithGmailAPI(Chilkat.Email email)
        {
            // Get the encoded MIME of the email for the Gmail API
            string email_text = email.Body;
            // Adds the current body as an HTML alternative before the MIME is taken, so Gmail
            // receives an HTML part.
            email.AddHtmlAlternativeBody(email_text);
            Chilkat.StringBuilder sbMime = new Chilkat.StringBuilder();
            email.GetMimeSb(sbMime);
            // The whole MIME is quoted-printable encoded and placed in the "raw" field of the JSON
            // body.
            sbMime.Encode("quoted-printable", "utf-8");
            // Create the JSON payload
            var requestBody = new JsonObject();
            requestBody.UpdateSb("raw", sbMime);

            // Create the API URL with the "me" alias which means the authenticated user
            string url = "https://gmail.googleapis.com/gmail/v1/users/me/messages/send";

            var requestContent = "";

            using (var httpClient = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("X-Placeholder-Header", "application/json");
                // Set the authorization header with the OAuth token
                request.Headers.Add("Authorization", "Bearer " + mailMan.OAuth2AccessToken);
                request.Content = new StringContent(requestBody.ToString(), Encoding.UTF8, "application/json");

                // Send the request
                var response = await httpClient.SendAsync(request);
                requestContent = await response.Content.ReadAsStringAsync();

                // Only status 200 counts as sent. Any other status throws with the response body
                // attached.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    throw new Exception("There was an error while attempting to send email :\n" + LastError + ".\n" + requestContent);
                }
            }
        }

        /// <summary>
        /// Sends an email using the Microsoft Graph API
        /// </summary>
        /// <param name="email">The MIME email message to send</param>
        /// <returns>True if the email was sent successfully</returns>
        private async Task<bool> SendEmailWithMicrosoftAPI(Chilkat.Email email)
        {
            var requestContent = "";

            // Microsoft Graph API endpoint for sending email
            string url = "https://graph.microsoft.com/v1.0/me/sendMail";

            var newBody = new Chilkat.StringBuilder();
            email.GetMimeSb(newBody);
            newBody.Encode("quoted-printable", "utf-8");

            using (var httpClient = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("X-Placeholder-Header", "application/json");
                // Set the authorization header with the OAuth token
                request.Headers.Add("Authorization", "Bearer " + mailMan.OAuth2AccessToken);
                // Graph receives the encoded MIME as a text/plain body. Any 2xx status counts as
                // sent.
                request.Content = new StringContent(newBody.ToString(), Encoding.UTF8, "text/plain");

                // Send the request
                var response = await httpClient.SendAsync(request);
                requestContent = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception("There was an error while attempting to send email :\n" + requestContent);
                }
                else
                { return true; }
            }
        }

        public bool SendTestEmail()
        {
            try
            {
                Chilkat.Email message = new Chilkat.Email();
                message.From = this.EmailFrom + " <" + this.EmailAddress + ">";

                // The test message goes to the account's own address, with EmailFrom as the
                // display name.
                message.AddTo(this.EmailFrom, this.EmailAddress);
                message.Subject = "Test Email";
                message.SetHtmlBody("This is a test email");
                return SendEmail(message);
            }
            catch (Exception ex)
            {
                // For Google and Microsoft, the inner exception carries the HTTP error text thrown
                // by the API method.
                if (ex.InnerException != null && this.EmailType != EmailType.SMTP)
                {
                    throw ex.InnerException;
                }
                throw new Exception("There was an error while attempting to send email :\n" + LastError + ".\n" + ex.Message, ex);
            }
        }
        public class EmailData
        {
            public byte[] Data { get; set; }
            public string FileName { get; set; }
            public string ContentType { get; set; }
        }

        public string SendAttachmentEmail(string recipient, string subject, string body, string filename)
        {
            string tempF = "";
            try
            {
                var message1 = new Chilkat.Email();

                message1.From = this.EmailFrom + " <" + this.EmailAddress + ">";
                message1.Subject = subject;
                message1.AddTo(recipient, recipient);
                message1.Body = body;
                // The attachment result is not checked, so the mail can go out without the file.
                message1.AddFileAttachment(filename);

                if (SendEmail(message1))
                {
                    // The copy is named after the attachment and saved only after a successful
                    // send. It returns "" when SendEmail reports false.
                    tempF = Path.Combine(Path.GetTempPath(), Path.GetFileName(filename) + ".eml");
                    message1.SaveEml(tempF);
                    return tempF;
                }
            }
            catch (Exception err)
            {
                // Same unwrapping as in SendTestEmail, so API errors reach the caller without the
                // AggregateException layer.
                if (err.InnerException != null && this.EmailType != EmailType.SMTP)
                {
                    throw err.InnerException;
                }
                throw new Exception("There was an error while attempting to send email :\n" + this.LastError + ".\n" + err.Message, err);
            }
            return "";
        }

        #region OAuth Methods

        /// <summary>
        /// Starts the OAuth authorization flow
        /// </summary>
        /// <param name="onComplete">Callback to execute when authorization is complete</param>
        /// <param name="oauthType">The OAuth provider (Google or Microsoft)</param>
        public void StartAuth(Action<OAuthTokens> onComplete, OAuthType oauthType)
        {
            _onComplete = onComplete;
            // Each call makes a new framework, so the handler is attached once per flow and is
            // never doubled on an old instance.
            oauthManager = new OAuthFramework();
            oauthManager.OnOAuthCompleted += new OAuthFramework.OAuthCompletedEventHandler(OAuthCompleted);
            // Start the OAuth flow
            oauthManager.StartOAuth((EVLEVAN.OAuth.Enums.OAuthType)oauthType);
        }

        private void OAuthCompleted(object sender, OAuthCompletedEventArgs e)
        {
            OAuthTokens tokens;

            if (e.IsError)
            {
                Logger.GetInstance.Log(e.ErrorDetailsJson, LogLevel.Error);
                tokens = null;
            }
            else
            {
                tokens = new OAuthTokens
                {
                    AccessToken = e.OAuthTokens.AccessToken,
                    RefreshToken = e.OAuthTokens.RefreshToken,
                    ExpiryTime = e.OAuthTokens.ExpiryTime
                };
            }
            // The callback must have been set by StartAuth. It receives null when authorization
            // failed.
            _onComplete(tokens);
        }

        /// <summary>
        /// Cancels the OAuth authorization flow
        /// </summary>
        public void CancelOAuth()
        {
            // Cancels the flow most recently started, or acts on the constructor's instance if
            // none was started.
            oauthManager.CancelOAuth();
        }

        public OAuthTokens RefreshToken(OAuthType oAuthType, string refreshToken)
        {
            // Returns null when no access token came back. Otherwise the values are placed in a
            // new OAuthTokens.
            EVLEVAN.OAuth.OAuthTokens tokens = ((EVLEVAN.OAuth.OAuthTokens)oauthManager.RefreshToken((EVLEVAN.OAuth.Enums.OAuthType)oAuthType, refreshToken));

            string oauthToken = tokens != null ? tokens.AccessToken : null;
            if (string.IsNullOrEmpty(oauthToken))
            {
                return null;
            }

            OAuthTokens tokens2 = new OAuthTokens();
            tokens2.AccessToken = tokens.AccessToken;
            tokens2.RefreshToken = tokens.RefreshToken;
            tokens2.ExpiryTime = tokens.ExpiryTime;
            return tokens2;
        }
        #endregion
    }
}

using System;
using System.Linq;
using System.Net;
using System.Threading;
using ValroTix.Core;
using Xunit;

public class EmailTests
{
    // The test mail goes to the account's own address through its SMTP server.
    [Fact]
    public void TestMailIsSentThroughSmtp()
    {
        using (var smtp = new Smtp())
        {
            var engine = new EmailEngine { EmailType = EmailType.SMTP, SMTPHost = "localhost", SMTPPort = smtp.Port, EmailAddress = "chris@example.com", EmailFrom = "Chris Admin" };
            engine.ReloadSMTPSettings();

            Assert.True(engine.TestSMTPConnection());
            Assert.True(engine.SendTestEmail());
            string mail = Assert.Single(smtp.Messages);
            Assert.Contains("To: \"Chris Admin\" <chris@example.com>", mail);
            Assert.Contains("Subject: Test Email", mail);
            Assert.Equal("This is a test email", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(mail.Trim().Split('\n').Last())));
        }
    }

    // A Google refresh asks 008's sign-in server; the new access token is saved encrypted for the owner with the
    // old refresh token; a reply without an access token saves nothing.
    [Fact]
    public void RefreshedTokensAreSavedForTheOwner()
    {
        string path = null;
        using (var server = new HttpListener())
        {
            server.Prefixes.Add("http://localhost:18591/");
            server.Start();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                foreach (string reply in new[] { "{\"AccessToken\":\"a-2\",\"ExpiryTime\":\"2030-01-02T03:04:05+00:00\"}", "{\"RefreshToken\":\"r-3\"}" })
                {
                    HttpListenerContext ctx = server.GetContext();
                    path = ctx.Request.Url.PathAndQuery;
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(reply);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });
            Guid owner = Guid.NewGuid();

            Assert.Equal("a-2", new EmailEngine().RefreshAndSaveTokens(EmailType.Google, "r-1", "client", owner).AccessToken);
            Assert.Equal("/google/oauth2/v3/refreshToken?refreshToken=r-1", path);
            Assert.Null(new EmailEngine().RefreshAndSaveTokens(EmailType.Google, "r-2", "client", owner));

            OAuthTokens saved = new OAuthManager("client", owner).LoadConfig();
            Assert.Equal("a-2", saved.AccessToken);
            Assert.Equal("r-1", saved.RefreshToken);
            Assert.Equal(new DateTimeOffset(2030, 1, 2, 3, 4, 5, TimeSpan.Zero), saved.ExpiryTime);
        }
    }
}

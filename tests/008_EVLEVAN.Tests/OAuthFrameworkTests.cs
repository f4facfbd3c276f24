using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Threading;
using EVLEVAN.OAuth;
using EVLEVAN.OAuth.Enums;
using Xunit;

public class OAuthFrameworkTests
{
    // Keeps what the sign-in worker posts back, so the test runs its completion.
    sealed class CapturingContext : SynchronizationContext
    {
        public readonly BlockingCollection<Action> Posted = new BlockingCollection<Action>();
        public override void Post(SendOrPostCallback d, object state) { Posted.Add(() => d(state)); }
    }

    // Mono cannot open the browser on the sign-in URL: the worker stops there, before it listens, and its
    // completion rethrows that error instead of reporting tokens.
    [Fact]
    public void SignInStopsAtTheBrowserLaunch()
    {
        var context = new CapturingContext();
        var old = SynchronizationContext.Current;
        var framework = new OAuthFramework();
        bool reported = false;
        framework.OnOAuthCompleted += (s, e) => reported = true;
        SynchronizationContext.SetSynchronizationContext(context);
        try { framework.StartOAuth(OAuthType.Tables4); }
        finally { SynchronizationContext.SetSynchronizationContext(old); }

        Assert.True(context.Posted.TryTake(out Action completion, 10000));
        var error = Assert.Throws<TargetInvocationException>(completion);
        Assert.IsType<Win32Exception>(error.InnerException);
        Assert.False(reported);
    }

    // A refresh asks the server the setting names; a reply without a refresh token keeps the old one; an
    // error reply becomes an exception with the server's text.
    [Fact]
    public void RefreshAsksTheServerAndKeepsTheRefreshToken()
    {
        string path = null;
        using (var server = new HttpListener())
        {
            server.Prefixes.Add("http://localhost:18580/");
            server.Start();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                for (int i = 0; i < 2; i++)
                {
                    var ctx = server.GetContext();
                    path = ctx.Request.Url.PathAndQuery;
                    bool expired = path.Contains("old");
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(expired ? "token expired" : "{\"AccessToken\":\"a-2\",\"ExpiryTime\":\"2030-01-02T03:04:05+00:00\"}");
                    ctx.Response.StatusCode = expired ? 400 : 200;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });

            OAuthTokens tokens = new OAuthFramework().RefreshToken(OAuthType.Tables4, "r+1");
            Assert.Equal("/t4/account/oauth/refreshToken?refreshToken=r%2b1", path);
            Assert.Equal("a-2", tokens.AccessToken);
            Assert.Equal("r+1", tokens.RefreshToken);
            Assert.Equal(new DateTimeOffset(2030, 1, 2, 3, 4, 5, TimeSpan.Zero), tokens.ExpiryTime);

            var error = Assert.Throws<AggregateException>(() => new OAuthFramework().RefreshToken(OAuthType.Google, "old"));
            Assert.Equal("token expired", error.InnerException.Message);
            Assert.StartsWith("/google/oauth2/v3/refreshToken?", path);
        }
    }
}

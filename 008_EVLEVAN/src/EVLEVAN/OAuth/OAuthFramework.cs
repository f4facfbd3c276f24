/*
 * Runs a browser-based OAuth sign-in for two providers and refreshes tokens. StartOAuth starts a
 * BackgroundWorker whose DoWork opens the provider's login URL in the browser and waits on a
 * localhost HttpListener for one callback request. It keeps that request's body as the worker
 * result and answers the browser with the success or failure page. RunWorkerCompleted then parses
 * the body into OAuthTokens and raises OnOAuthCompleted. CancelOAuth and Dispose close the
 * listener, which makes a pending wait end early.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using EVLEVAN.OAuth.Enums;
using EVLEVAN.OAuth.Events;
using Newtonsoft.Json;

namespace EVLEVAN.OAuth;

public partial class OAuthFramework : IDisposable
{
    /// <summary>
    /// Raised from RunWorkerCompleted each time a worker run finishes; if the listener was closed
    /// before a callback arrived, the handler gets an empty OAuthTokens with IsError left false.
    /// </summary>
    public event OAuthCompletedEventHandler OnOAuthCompleted;

    /// <summary>
    /// Set by StartOAuth and the refresh methods; it picks the URL template in DoWork and
    /// RefreshTokenAsync.
    /// </summary>
    private OAuthType oAuthType;

    private BackgroundWorker oAuthBackgroundWorker;

    private bool isOAuthCancelled = false;

    private string localHost = string.Empty;

    public string OAuthSuccessHtml { get; set; }

    public string OAuthFailureHtml { get; set; }

    private HttpListener oAuthHttpListener;

    public OAuthFramework()
    {
        // Written back to the browser when the callback query string has no error parameter;
        // callers can replace it before StartOAuth.
        OAuthSuccessHtml = @"<!DOCTYPE html>
                      <html>
                      <head>
                          <title>Success</title>
                          <style>
                              body {{
                                  font-family: Arial, sans-serif;
                                  margin: 0;
                                  padding: 0;
                                  display: flex;
                                  justify-content: center;
                                  align-items: center;
                                  height: 100vh;
                                  background-color: #f0f0f0;
                              }}
                              .success-container {{
                                  text-align: center;
                                  padding: 20px;
                                  background-color: white;
                                  border-radius: 8px;
                                  box-shadow: 0 0 10px rgba(0, 0, 0, 0.1);
                              }}
                              h1 {{
                                  color: #4CAF50;
                              }} 
                              p {{
                                  color: #333;
                              }}
                          </style>
                      </head>
                      <body>
                      <div class=""success-container"">
                            <h1>Your OAuth has been successfully processed</h1>
                            <p>Please close this window (if it doesn't close automatically).</p>
                        </div>
                      </body>

                      </html>";

        // Written back to the browser when the callback query string carries an error parameter.
        OAuthFailureHtml = @"<!DOCTYPE html>
                        <html lang=""en"">
                        <head>
                          <meta charset=""UTF-8"">
                          <meta name=""viewport"" content=""width=device-width, initial-scale=1.0"">
                          <title>Invalid Token</title>
                          <style>
                            body {
                              font-family: Arial, sans-serif;
                              display: flex;
                              justify-content: center;
                              align-items: center;
                              height: 100vh;
                              margin: 0;
                              background-color: #f9f9f9;
                            }
                            .container {
                              background-color: #f9f9f9;
                              border-radius: 8px;
                              padding: 20px;
                              box-shadow: 0 0 10px rgba(0, 0, 0, 0.1);
                              text-align: center;
                            }
                            h1 {
                              color: #444;
                            }
                            p {
                              color: #666;
                            }
                          </style>
                        </head>
                        <body>
                          <div class=""container"">
                            <h1>Invalid Token</h1>
                            <p>Please close this window to try authenticating again.</p>
                          </div>
                        </body>
                        </html>";
    }

    /// <summary>
    /// A new worker is created on each call, so a previous run's handlers stay attached only to the
    /// old worker object.
    /// </summary>
    public void StartOAuth(OAuthType _oAuthType)
    {
        isOAuthCancelled = false;
        localHost = string.Empty;

        oAuthType = _oAuthType;
        oAuthBackgroundWorker = new BackgroundWorker();

        oAuthBackgroundWorker.DoWork += OAuthBackgroundWorker_DoWork;
        oAuthBackgroundWorker.RunWorkerCompleted += OAuthBackgroundWorker_RunWorkerCompleted;
        // DoWork runs on a pool thread; RunWorkerCompleted is raised through the synchronization
        // context captured here, such as a UI thread.
        oAuthBackgroundWorker.RunWorkerAsync();
    }

    public OAuthTokens RefreshToken(OAuthType _oAuthType, string refreshToken)
    {
        oAuthType = _oAuthType;
        // Runs the async version on the thread pool and blocks until it finishes; a failure
        // surfaces wrapped in an AggregateException.
        return Task.Run(() => RefreshTokenAsync(_oAuthType, refreshToken)).Result;
    }

    public async Task<OAuthTokens> RefreshTokenAsync(OAuthType _oAuthType, string refreshToken)
    {
        oAuthType = _oAuthType;

        if (string.IsNullOrEmpty(refreshToken))
            throw new ArgumentException("Refresh Token cannot be empty");

        var url = "";
        if (oAuthType == OAuthType.Google)
            url = $"{ApiRoutes.GOOGLE_BASE_AUTH_API}oauth2/v3/refreshToken?";
        else if (oAuthType == OAuthType.Tables4)
            url = $"{ApiRoutes.TABLES4_OAUTH_API}account/oauth/refreshToken?";

        using var client = new HttpClient();
        // The refresh token travels URL-encoded in the query string of a GET request.
        using var request = new HttpRequestMessage(HttpMethod.Get, url + "refreshToken=" + HttpUtility.UrlEncode(refreshToken));
        var response = await client.SendAsync(request);
        // A non-success status throws with the raw response body as the message.
        if (!response.IsSuccessStatusCode)
        {
            var error = await response.Content.ReadAsStringAsync();
            throw new Exception(error);
        }
        else
        {
            var jsonString = await response.Content.ReadAsStringAsync();
            var tokens = JsonConvert.DeserializeObject<OAuthTokens>(jsonString);
            // If the response has no refresh token, the one passed in is kept, so a reply with
            // only "access_token" still gives the caller a usable refresh token.
            if (string.IsNullOrEmpty(tokens.RefreshToken))
                tokens.RefreshToken = refreshToken;
            return tokens;
        }
    }

    private void OAuthBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        var oAuthTokens = new OAuthTokens();
        var eventArgs = new OAuthCompletedEventArgs();
        // Result is the form-encoded request body read in DoWork, or null when DoWork returned
        // before a request arrived.
        var code = e.Result?.ToString();
        if (!string.IsNullOrEmpty(code))
        {
            // For example "access_token=a1&refresh_token=r1" sets AccessToken to a1 and
            // RefreshToken to r1 and leaves ExpiryTime unset.
            var codeParams = HttpUtility.ParseQueryString(code);
            foreach (string key in codeParams.Keys)
            {
                if (key == "access_token")
                {
                    oAuthTokens.AccessToken = codeParams[key];
                    continue;
                }
                if (key == "refresh_token")
                {
                    oAuthTokens.RefreshToken = codeParams[key];
                    continue;
                }
                if (key == "expiry_time")
                {
                    oAuthTokens.ExpiryTime = DateTimeOffset.Parse(codeParams[key]);
                    continue;
                }
                // Only this key is matched without regard to case; an error discards any tokens
                // read so far and ends the loop, so later keys are ignored.
                if (key?.ToLower() == "error")
                {
                    eventArgs.IsError = true;
                    eventArgs.ErrorDetailsJson = codeParams[key];
                    oAuthTokens = null;
                    break;
                }
            }
        }
        eventArgs.OAuthTokens = oAuthTokens;
        var oAuthCompletedEventHandler = OnOAuthCompleted;
        if (oAuthCompletedEventHandler == null)
            return;
        oAuthCompletedEventHandler(this, eventArgs);
    }

    private static int GetFreeTcpPort()
    {
        // Port 0 lets the OS pick a free loopback port; the listener is stopped at once so the
        // number can be reused for the HttpListener prefix.
        var tcpListener = new TcpListener(IPAddress.Loopback, 0);
        tcpListener.Start();
        var availablePort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
        tcpListener.Stop();
        return availablePort;
    }

    public void CancelOAuth()
    {
        try
        {
            // Closing the listener makes a waiting DoWork return without a result; any exception
            // from Dispose is discarded here.
            this.Dispose();
        }
        catch(Exception ex) { }
    }
    
    private void OAuthBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        HttpListenerContext context;

        var url = string.Empty;

        var responseHtml = string.Empty;

        // The same address is sent to the provider in the login URL and used as the listener
        // prefix, so the callback comes back here.
        var invokerHost = $"http://localhost:{GetFreeTcpPort()}/";

        if (oAuthType == OAuthType.Google)
        {
            url = $"{ApiRoutes.GOOGLE_BASE_AUTH_API}oauth2/v3/authorize?client_id=YOUR_GOOGLE_CLIENT_ID&redirect_uri={Uri.EscapeDataString($"{ApiRoutes.GOOGLE_OAUTH_REDIRECT_URL}")}" +
                  "&response_type=code&scope=email%20profile&state=";
        }
        else if (oAuthType == OAuthType.Tables4)
        {
            url = $"{ApiRoutes.TABLES4_OAUTH_API}account/oauth/login?invokerHost=";
        }

        // The callback URL and the local host address are appended after the query parameter that
        // each template ends with.
        url = url + ApiRoutes.OAUTH_CALLBACK_URL + invokerHost;

        // Opens the login page through the shell, normally in the default browser.
        Process.Start(url);

        oAuthHttpListener = new HttpListener();

        oAuthHttpListener.Prefixes.Add(invokerHost);

        oAuthHttpListener.Start();

        try
        {    
            // Blocks this worker thread until exactly one request arrives; later requests are
            // never read.
            context = oAuthHttpListener.GetContextAsync().GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            // Reached when the listener is closed by CancelOAuth or Dispose; Result stays null.
            return;
        }

        var request = context.Request;

        using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
        {
            // The body, not the query string, becomes the worker result that RunWorkerCompleted
            // parses.
            e.Result = reader.ReadToEnd();
        }

        // The page choice looks at the query string, while the token data comes from the body.
        if (request.QueryString.Get("error") != null)
        {
            responseHtml = OAuthFailureHtml;
        }
        else
        {
            responseHtml = OAuthSuccessHtml;
        }

        var response = context.Response;

        var responseBuffer = Encoding.UTF8.GetBytes(responseHtml);
        response.ContentLength64 = responseBuffer.Length;

        var responseOutput = response.OutputStream;
        // DoWork returns before the write finishes; the continuation closes the stream and then
        // stops the listener.
        responseOutput.WriteAsync(responseBuffer, 0, responseBuffer.Length).ContinueWith((task) =>
        {
            responseOutput.Close();
            oAuthHttpListener.Stop();
        });
    }

    public void Dispose()
    {
        try
        {
            // Disposing the worker does not stop a DoWork that is already blocked waiting for a
            // request; closing the listener is what ends that wait.
            if (oAuthBackgroundWorker != null)
            {
                oAuthBackgroundWorker.Dispose();
            }

            if (oAuthHttpListener != null)
            {
                oAuthHttpListener.Close();
            }
        }
        catch (Exception ex)
        {

        }

        // The listener is closed again in its own block so that it still gets closed if disposing
        // the worker threw first.
        try
        {
            if (oAuthHttpListener != null)
            {
                oAuthHttpListener.Close();    
            }
        }
        catch (Exception ex)
        {

        }
    }
}

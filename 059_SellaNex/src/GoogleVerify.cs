/*
 * Runs one Google OAuth authorization-code step. HandleAuthorization starts a local HttpListener
 * on the redirect address and opens the consent URL. It then waits for the single redirected
 * request and returns its code query value. Port must be set before the call, because it decides
 * both the listener prefix and the redirect_uri sent to Google.
 */
using System.Diagnostics;
using System.Net;
using System;
using System.Threading.Tasks;

namespace SellaNex
{
    class GoogleVerify
    {
        /// <summary>
        /// Zero or negative leaves the port out of the URL, so the default HTTP port 80 is used.
        /// </summary>
        public int Port = 0;
        string googleRedirectUri
        {
            get
            {
                if (Port > 0)
                {
                    return "http://localhost:" + Port.ToString() + "/";
                }
                else
                {
                    return "http://localhost/";
                }
            }
        }

        /// <summary>
        /// Returns the code, or null when the request carries an error parameter, has no code, or
        /// any step throws; the exception text is written to the console.
        /// </summary>
        internal async Task<string> HandleAuthorization()
        {
            string sResult = null;
            HttpListener objListener = null;
            try
            {
                objListener = new HttpListener();
                string url = googleRedirectUri;

                objListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                objListener.Prefixes.Add(url);
                // The listener starts before the browser launch so the redirect never arrives with
                // nothing listening.
                objListener.Start();

                string sPort = "";

                // Repeats the suffix logic of googleRedirectUri, since the redirect_uri below must
                // equal the listener prefix.
                if (Port > 0)
                {
                    sPort = ":" + Port.ToString();
                }


                Process.Start("https://accounts.google.com/o/oauth2/auth/oauthchooseaccount?access_type=offline&approval_prompt=force&response_type=code&client_id=YOUR_CLIENT_ID.apps.googleusercontent.com&redirect_uri=http%3A//localhost"+ sPort + "/&scope=https%3A%2F%2Fwww.google.com%2Fcalendar%2Ffeeds%2Fdefault%2Fprivate%2Ffull%20https%3A%2F%2Fwww.google.com%2Fm8%2Ffeeds%2Fcontacts%2Fdefault%2Ffull%20https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fgmail.readonly%20https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fuserinfo.email%20https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fuserinfo.profile&flowName=GeneralOAuthFlow");

                // Only this first request is handled; the listener is stopped on both branches
                // after it.
                var context = await objListener.GetContextAsync();
                var response = context.Response;

                if (context.Request.QueryString.Get("error") != null)
                {
                    objListener.Stop();
                }
                else
                {
                    objListener.Stop();

                    string code = context.Request.QueryString.Get("code");
                    if (code != null)
                    {
                        sResult = code;
                    }
                }
            }
            catch (Exception exError)
            {
                Console.WriteLine(exError.ToString());
            }
            finally
            {
                objListener = null;
            }
            return sResult;
        }
    }
}

/*
 * Connects the desktop CallManager to RingCentral and drives calls and texts through it. Sign-on
 * uses the OAuth authorization-code flow with PKCE: a local HttpListener catches the browser
 * redirect, and ExchangeAuthorizationCodeForToken stores the tokens in TokenStore and the expiry
 * in settings. refreshTimers runs after a sign-on. It stops the old timers, checks the token,
 * starts the token-refresh, heartbeat and daily socket-reconnect timers, then loads the device
 * list into deviceDictionary, which placeCall uses to choose between a tel: link, RingOut and a
 * device call-out. Extension numbers, direct numbers and names come from a map that is reloaded
 * every twelve hours. placeText leaves its failure wording in LastSmsError. HangUpCall and
 * holdCall act on whatever sessionID and partyID currently hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using Seldalin.CallManager.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RestSharp;
using static Microsoft.VisualBasic.ControlChars;

namespace Seldalin.CallManager;

[global::Microsoft.VisualBasic.CompilerServices.StandardModule]
internal static partial class API
{
	/// <summary>
	/// Sent as client_id in the authorize URL, the code exchange and every refresh. No client
	/// secret goes with it; the PKCE verifier proves the sign-on instead.
	/// </summary>
	private const string ClientID = "YOUR_RINGCENTRAL_CLIENT_ID";

	/// <summary>
	/// Backing field for callCheckTimer. Unlike the other three timer properties, its setter
	/// attaches no Elapsed handler, so whoever assigns it has to wire up its own.
	/// </summary>
	[AccessedThroughProperty("callCheckTimer")]
	private static System.Timers.Timer _callCheckTimer;

	/// <summary>
	/// Backing field for refreshTokenTimer. The property setter keeps refreshTokenTimerElapsed
	/// attached to whichever timer is current.
	/// </summary>
	[AccessedThroughProperty("refreshTokenTimer")]
	private static System.Timers.Timer _refreshTokenTimer;

	[AccessedThroughProperty("refreshSocketTimer")]
	private static System.Timers.Timer _refreshSocketTimer;

	[AccessedThroughProperty("heartbeatTimer")]
	private static System.Timers.Timer _heartbeatTimer;

	/// <summary>
	/// Passed to ShowWindow to restore the main window when IsIconic reports that it is minimized.
	/// </summary>
	private const int SW_RESTORE = 9;

	private const int MaxBackfillPerRun = 50;

	private const int MaxBackfillDays = 14;

	private const int MaxSmsBackfillPerRun = 200;

	private const int FirstCallLogWait = 10000;

	/// <summary>
	/// Expression-bodied, so settings are read on every access and a changed URL applies without a
	/// restart.
	/// </summary>
	private static string GroqBaseUrl => MySettingsProperty.Settings.groqUrl;

	private const string GroqTranscribeModel = "whisper-large-v3-turbo";

	private const string GroqSummaryModel = "openai/gpt-oss-120b";

    /// <summary>
    /// The three user32 imports are used only by the sign-in callback, which hands focus back to
    /// this window after the browser opens.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
	private static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "ShowWindow")]
	private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll", EntryPoint = "IsIconic")]
	private static extern bool IsIconic(IntPtr hWnd);

	/// <summary>
	/// When true, placeCall brings the app window forward after a device call-out request has gone
	/// through.
	/// </summary>
	public static bool bringDialerToFront = true;

	/// <summary>
	/// Space-separated permission list. Both sign-on paths append a trailing space and put it into
	/// the authorize URL as it stands.
	/// </summary>
	private static string scope = "ReadMessages CallControl ReadAccounts RingOut SMS ReadCallLog ReadCallRecording RingSense";

	/// <summary>
	/// Base address read from settings on each access. The authorize and token endpoints below are
	/// built by appending fixed paths to it.
	/// </summary>
	public static string APIURL => MySettingsProperty.Settings.ringCentralUrl;

	public static string redirectURI => MySettingsProperty.Settings.redirectUri;

	private static string authorizationEndpoint => APIURL + "/restapi/oauth/authorize";

	private static string tokenEndpoint => APIURL + "/restapi/oauth/token";

	/// <summary>
	/// The telephony session and party that HangUpCall and holdCall put into their request paths.
	/// They must be set elsewhere before either call, because an empty value leaves an empty path
	/// segment.
	/// </summary>
	public static string sessionID = "";

	public static string partyID = "";

	public static string calldirection = "";

	public static string deviceID = "";

	public static string phoneStatus = "";

	public static string currentCallPhoneNumber = "";

	/// <summary>
	/// Display name to device id. getDeviceID fills it and returns early once it holds more than
	/// two entries. refreshTimers looks up the default device in it by name.
	/// </summary>
	public static Dictionary<string, string> deviceDictionary = new Dictionary<string, string>();

	/// <summary>
	/// These three names start with defaults and are overwritten from settings and machine name by
	/// getDeviceID. placeCall compares the saved defaultDevice against them to pick a dial path.
	/// </summary>
	public static string lastUsedDeviceName = "Last Used Device";

	public static string mobileAppDeviceName = "Mobile App";

	public static string thisComputerDeviceName = "This computer";

	/// <summary>
	/// One client for the process, so connections are reused, with every request passing through
	/// RingCentralRetryHandler.
	/// </summary>
	private static readonly HttpClient sharedHttp = new HttpClient(new RingCentralRetryHandler()) { Timeout = TimeSpan.FromSeconds(100) };

	// Recording downloads and the transcript upload move far more than the 100 second limit of
	// sharedHttp allows, so we use a separate client with a generous timeout for those alone.
	private static readonly HttpClient sharedHttpLong = new HttpClient(new RingCentralRetryHandler()) { Timeout = TimeSpan.FromMinutes(5) };

	/// <summary>
	/// Set by getApiToken or tryAPIAgain before the browser opens, and read by
	/// ExchangeAuthorizationCodeForToken. A second sign-on started before the exchange replaces it,
	/// and the first code can then no longer be redeemed.
	/// </summary>
	private static string pkceVerifier = "";

	/// <summary>
	/// Stops the reconnect message from repeating. Every successful code exchange or token refresh
	/// clears it again.
	/// </summary>
	private static bool toldThemToReconnect = false;

	// Extensions in our own account, with the direct number each one has been given. Reloaded
	// every twelve hours, since people come and go far less often than calls do.
	private static Dictionary<string, string> extensionDirectNumbers = null;
	/// <summary>
	/// Keyed by extension number, with a case-insensitive comparer. Filled for every enabled
	/// extension, not only users.
	/// </summary>
	private static Dictionary<string, string> extensionNames = null;
	/// <summary>
	/// MinValue makes the first lookup load the maps. UTC keeps local clock shifts from stretching
	/// or shortening the twelve-hour lifetime.
	/// </summary>
	private static DateTime extensionMapsLoadedUtc = DateTime.MinValue;
	private static readonly TimeSpan ExtensionMapTtl = TimeSpan.FromHours(12);

	// Our own extension id, looked up from /v1.0/account/~/extension/~.
	private static string ownExtensionId = "";

	/// <summary>
	/// Filled by placeText when a send fails and cleared at the start of every send, so it always
	/// describes the latest attempt.
	/// </summary>
	public static string LastSmsError = "";

	public static string LastSmsErrorCode = "";

	private static readonly string[] NoConversationResults = new string[8] { "Missed", "No Answer", "Hang Up", "Busy", "Cancelled", "Stopped", "Reception", "Reply" };

	private static readonly string[] RoutingInProgressResults = new string[5] { "IP Phone Offline", "Call Forwarded", "Call Transferred", "In Progress", "Unknown" };

	private static readonly Random pollJitter = new Random();

	private static readonly string GroqApiKey = "";

	private static readonly Dictionary<string, string> aiCallContexts = new Dictionary<string, string>(StringComparer.Ordinal);

	private static readonly Queue<string> aiCallContextOrder = new Queue<string>();

	/// <summary>
	/// Fixed instructions for the summary model. They ask for plain text in three parts (an opening
	/// paragraph, then Recap and Tasks lines) and forbid pinning words on a named participant.
	/// </summary>
	private static readonly string SummarySystemPrompt = "You write the call-history note for a CRM from a phone-call transcript. Be specific and factual. Never state anything the transcript does not support.\n\nPrefer concrete detail over general statements: names, companies, products, systems, amounts, dates and deadlines are the point of the note.\n\nLeave out the mechanics of the call itself. Greetings, thanks, small talk, saying goodbye and hanging up are never worth a line. Only write what somebody would need to know later.\n\nThe transcript has no speaker labels, so most of the time you cannot tell who said what. Name a speaker only when the transcript itself shows it, for example somebody introduces themselves, or is spoken to by name. Otherwise write neutrally: \"the caller asked\", \"they agreed\", \"it was confirmed\".\n\nThe people on the call are named for you so you spell them correctly and get their companies and roles right. That is all it is for. It is not evidence of who is speaking, and a name being listed does not mean that person said anything. Never put words in somebody's mouth because their name was given to you.\n\nDo not use any markdown formatting (no asterisks, underscores, or pound signs). Every note has all three parts below, in this order, with 'Recap' and 'Tasks' written plainly on their own lines. Never start with a heading, the opening paragraph always comes first:\n\nFirst, an opening paragraph of one to three sentences saying what the call was about and what was decided. This part is required. Do not label it and do not skip it.\n\nRecap\n- one line per distinct topic that was actually discussed, as a full sentence with its specifics. Cover each topic once. A brief call with a single subject gets one line, and a long call covering a lot might reach six. Never repeat the opening paragraph, and never add a line just to make the list longer.\n\nTasks\n- one line per follow-up somebody committed to, naming who will do it and by when where the transcript says so. Write None if nothing was agreed.";

	public static System.Timers.Timer callCheckTimer
	{
		get
		{
			return _callCheckTimer;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_callCheckTimer = value;
		}
	}

	/// <summary>
	/// The getter just returns the field. The setter moves the refreshTokenTimerElapsed
	/// subscription from the old timer to the new one.
	/// </summary>
	public static System.Timers.Timer refreshTokenTimer
	{
		get
		{
			return _refreshTokenTimer;
		}
		// Synchronized on a static member locks the type. That keeps a UI-thread assignment and a
		// thread-pool assignment from interleaving their detach and attach steps.
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// A fresh delegate still unsubscribes correctly, because delegate equality compares
			// the target and the method. Assigning null, as StopTimers does, only detaches.
			ElapsedEventHandler handler = refreshTokenTimerElapsed;
			System.Timers.Timer timer = _refreshTokenTimer;
			if (timer != null)
			{
				// Detaching first means the old timer no longer calls the handler after it is
				// replaced. Without it, a disposed but still-firing timer could refresh twice.
				timer.Elapsed -= handler;
			}
			_refreshTokenTimer = value;
			timer = _refreshTokenTimer;
			if (timer != null)
			{
				timer.Elapsed += handler;
			}
		}
	}

	public static System.Timers.Timer refreshSocketTimer
	{
		get
		{
			return _refreshSocketTimer;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Same swap as refreshTokenTimer, for the handler that reconnects the WebSocket.
			ElapsedEventHandler handler = refreshSocketTimerElapsed;
			System.Timers.Timer timer = _refreshSocketTimer;
			if (timer != null)
			{
				timer.Elapsed -= handler;
			}
			_refreshSocketTimer = value;
			timer = _refreshSocketTimer;
			if (timer != null)
			{
				timer.Elapsed += handler;
			}
		}
	}

	public static System.Timers.Timer heartbeatTimer
	{
		get
		{
			return _heartbeatTimer;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Same swap again, for the heartbeat handler.
			ElapsedEventHandler handler = heartbeatTimerElapsed;
			System.Timers.Timer timer = _heartbeatTimer;
			if (timer != null)
			{
				timer.Elapsed -= handler;
			}
			_heartbeatTimer = value;
			timer = _heartbeatTimer;
			if (timer != null)
			{
				timer.Elapsed += handler;
			}
		}
	}

	// Builds a request for the RingCentral API, carrying the access token and asking for JSON
	// back when the caller wants JSON.
	private static HttpRequestMessage RcRequest(HttpMethod method, string url, HttpContent content = null, string bearer = null, bool acceptJson = false)
	{
		var request = new HttpRequestMessage(method, url);
		request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearer ?? TokenStore.AccessToken);
		if (acceptJson)
		{
			// Added only when asked for. Callers that parse JSON without it still get JSON as long
			// as the server defaults to it.
			request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
		}
		if (content != null)
		{
			request.Content = content;
		}
		return request;
	}

	/// <summary>
	/// Closes the socket first so nothing keeps using the token that is about to be cleared, then
	/// wipes the tokens and numbers and saves. The timers are left running, and RefreshAccessToken
	/// then returns at once because the refresh token is empty.
	/// </summary>
	public static void disconnectFromRingCentral()
	{
		WebSocketClient.CloseWebSocket();
		TokenStore.AccessToken = "";
		MySettingsProperty.Settings.myNumber = "";
		MySettingsProperty.Settings.companyNumber = "";
		MySettingsProperty.Settings.directNumber = "";
		TokenStore.RefreshToken = "";
		MySettingsProperty.Settings.TokenExpirationTime = "";
		MySettingsProperty.Settings.accountDetails = "";
		MySettingsProperty.Settings.Save();
		// The cached extension id and both maps are dropped so that a different account signing on
		// next gets fresh lookups.
		ownExtensionId = "";
		extensionDirectNumbers = null;
		extensionNames = null;
		Module1.RefreshTextMenuState();
		seldalinToolBar.IconsNeedLayingOutAgain();
	}

	/// <summary>
	/// 64 random bytes from the cryptographic generator become an 86-character base64url string: 88
	/// characters with the two padding signs trimmed off.
	/// </summary>
	private static string NewPkceVerifier()
	{
		byte[] bytes = new byte[64];
		using (RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider())
		{
			rNGCryptoServiceProvider.GetBytes(bytes);
		}
		return Base64UrlEncode(bytes);
	}

	/// <summary>
	/// The SHA-256 of the ASCII verifier, base64url encoded, which matches
	/// code_challenge_method=S256 in the URL. 32 hash bytes give 43 characters once the single
	/// padding sign is trimmed.
	/// </summary>
	private static string PkceChallenge(string verifier)
	{
		using SHA256 sHA = SHA256.Create();
		return Base64UrlEncode(sHA.ComputeHash(Encoding.ASCII.GetBytes(verifier)));
	}

	/// <summary>
	/// Drops the '=' padding and swaps '+' for '-' and '/' for '_', so the value fits in a URL
	/// without escaping. For example, "ab+c/d==" becomes "ab-c_d".
	/// </summary>
	private static string Base64UrlEncode(byte[] bytes)
	{
		return Convert.ToBase64String(bytes).TrimEnd(new char[1] { '=' }).Replace('+', '-').Replace('/', '_');
	}

    /// <summary>
    /// async void, so callers cannot await it, and every failure is caught below and shown in a
    /// message box. The listener is started before the browser opens so the redirect cannot arrive
    /// while nothing is listening.
    /// </summary>
    public static async void getApiToken()
	{
		try
		{
			string authorizationCode = "";
			string text = scope + " ";
			HttpListener httpListener = new HttpListener();
			// redirectURI must be a valid HttpListener prefix, which means it ends with a slash.
			// Otherwise Add throws and the catch below shows the error.
			httpListener.Prefixes.Add(redirectURI);
			httpListener.Start();

			// A random verifier per sign-on, sent as a code challenge. That's the whole
			// point of PKCE and lets the app live in a config file in the open. The verifier itself
			// is redeemed when the code is exchanged, with no client secret involved - the token endpoint checks
			// it hashes to the challenge that was sent here, instead.
			pkceVerifier = NewPkceVerifier();
			string codeChallenge = PkceChallenge(pkceVerifier);

			// The redirect URI and scope go in unescaped. Only the challenge is guaranteed
			// URL-safe, because it is base64url.
			string url = string.Concat(new string[9]
			{
				authorizationEndpoint,
				"?response_type=code&client_id=",
				ClientID,
				"&redirect_uri=",
				redirectURI,
				"&scope=",
				text,
				"&code_challenge_method=S256&code_challenge=",
				codeChallenge
			});
			// The callback opens the authorize URL in the default browser and then pulls this
			// process's main window back to the front, restoring it if it was minimized.
			RingCentralSignInView.ShowSignIn(url, delegate
			{
				Process.Start(url);
				SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
				if (IsIconic(Process.GetCurrentProcess().MainWindowHandle))
				{
					ShowWindow(Process.GetCurrentProcess().MainWindowHandle, SW_RESTORE);
				}
			});

			// Wait for the callback once rather than occupying a thread until it lands.
			HttpListenerContext value = await httpListener.GetContextAsync();
			HttpListenerRequest request = value.Request;
			// The browser gets the same success page whether or not a code came back. The check
			// below is what decides.
			using (HttpListenerResponse httpListenerResponse = value.Response)
			{
				httpListenerResponse.StatusCode = 200;
				httpListenerResponse.ContentType = "text/html";
				byte[] buffer = Encoding.UTF8.GetBytes("RingCentral authorization successful! You can close this window now.");
				httpListenerResponse.ContentLength64 = buffer.Length;
				using Stream stream = httpListenerResponse.OutputStream;
				await stream.WriteAsync(buffer, 0, buffer.Length);
			}
			// Stopped after the single callback, so the port is released before the exchange and
			// before tryAPIAgain binds it again.
			httpListener.Stop();

			// A missing or empty code hands over to tryAPIAgain, which starts its own listener and
			// a fresh verifier. This method then ends without exchanging anything.
			if (request.QueryString["code"] == null || request.QueryString["code"] == "")
			{
				tryAPIAgain();
				return;
			}
			authorizationCode = request.QueryString["code"];

			await ExchangeAuthorizationCodeForToken(authorizationCode);

			// myNumber has just been filled by GetAccountOwnerDetails during the exchange, so the
			// status text shows the newly connected number.
			phoneStatus = "Your CallManager currently has the following" + NewLine + " RingCentral phone number connected to it:" + NewLine + " " + My.MySettings.Default.myNumber;
			setPhoneStatus();
			// Refreshes 30 seconds before expiry. With AccessTokenExpiresIn at 3600, the interval
			// is 3570 seconds, or 3,570,000 ms. refreshTimers reads this Interval before it
			// recreates the timers.
			refreshTokenTimer.Interval = TimeSpan.FromSeconds(TokenStore.AccessTokenExpiresIn - 30).TotalMilliseconds;
			refreshTimers();
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message + NewLine + NewLine + ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// The same sign-on as getApiToken, but it blocks in GetContext and keeps looping until a
	/// callback carries a code. Each miss shows a message, and every callback gets the success
	/// page. A single verifier serves every pass of the loop.
	/// </summary>
	private static async void tryAPIAgain()
	{
		try
		{
			MessageBox.Show("We could not connect you to RingCentral. Let's try it again.", "CallManager");
			HttpListener httpListener = new HttpListener();
			httpListener.Prefixes.Add(redirectURI);
			httpListener.Start();
			string text = scope + " ";
			pkceVerifier = NewPkceVerifier();
			string codeChallenge = PkceChallenge(pkceVerifier);
			string url = authorizationEndpoint + "?response_type=code&client_id=" + ClientID + "&redirect_uri=" + redirectURI + "&scope=" + text + "&code_challenge_method=S256&code_challenge=" + codeChallenge;
			RingCentralSignInView.ShowSignIn(url, delegate
			{
				Process.Start(url);
				SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
				if (IsIconic(Process.GetCurrentProcess().MainWindowHandle))
				{
					ShowWindow(Process.GetCurrentProcess().MainWindowHandle, SW_RESTORE);
				}
			});
			// Assigned only by the break inside the loop, so it always holds a non-empty code once
			// the loop ends.
			string authorizationCode;
			while (true)
			{
				HttpListenerContext context = httpListener.GetContext();
				HttpListenerRequest request = context.Request;
				using (HttpListenerResponse response = context.Response)
				{
					response.StatusCode = 200;
					response.ContentType = "text/html";
					byte[] buffer = Encoding.UTF8.GetBytes("RingCentral authorization successful! You can close this window now.");
					response.ContentLength64 = buffer.Length;
					Stream outputStream = response.OutputStream;
					outputStream.Write(buffer, 0, buffer.Length);
					outputStream.Close();
				}
				if (request.QueryString["code"] != null && request.QueryString["code"] != "")
				{
					authorizationCode = request.QueryString["code"];
					break;
				}
				MessageBox.Show("We could not connect you to RingCentral, please try again.");
			}
			// The listener is stopped only after a code arrives. Until then the redirect address
			// stays bound.
			httpListener.Stop();
			await ExchangeAuthorizationCodeForToken(authorizationCode);
			phoneStatus = "Your CallManager currently has the following" + NewLine + " RingCentral phone number connected to it:" + NewLine + " " + My.MySettings.Default.myNumber;
			setPhoneStatus();
			// Same 30-second lead on expiry as getApiToken, so both sign-on paths schedule the
			// refresh identically.
			refreshTokenTimer.Interval = TimeSpan.FromSeconds(TokenStore.AccessTokenExpiresIn - 30).TotalMilliseconds;
			refreshTimers();
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			MessageBox.Show(ex.Message + NewLine + NewLine + ex.StackTrace.ToString());
			ProjectData.ClearProjectError();
		}
	}

	/// <summary>
	/// Redeems the code with the verifier from the sign-on that produced it.
	/// EnsureSuccessStatusCode throws on any non-2xx reply, and the caller's catch shows that
	/// exception.
	/// </summary>
	public static async Task ExchangeAuthorizationCodeForToken(string authorizationCode)
	{
		using HttpResponseMessage response = await sharedHttp.PostAsync(tokenEndpoint, new FormUrlEncodedContent(new Dictionary<string, string>
		{
			["client_id"] = ClientID,
			["grant_type"] = "authorization_code",
			["code"] = authorizationCode,
			["redirect_uri"] = redirectURI,
			["code_verifier"] = pkceVerifier
		}));
		response.EnsureSuccessStatusCode();
		string responseBody = await response.Content.ReadAsStringAsync();
		JObject jObject = JObject.Parse(responseBody);
		TokenStore.AccessToken = jObject.GetValue("access_token").ToString();
		TokenStore.RefreshToken = jObject.GetValue("refresh_token").ToString();
		// The expiry is local time now plus expires_in. For example, at 09:00 with 3600 seconds it
		// is 10:00, stored as text and parsed back by IsAccessTokenValid.
		int expiresInSeconds = jObject.GetValue("expires_in").ToObject<int>();
		DateTime tokenExpirationTime = DateTime.Now.AddSeconds(expiresInSeconds);
		// Fetches the signed-in user's own extension with the new token, so GetAccountOwnerDetails
		// can fill the phone numbers before anything is saved.
		RestRequest getWorkOrderDetails = new RestRequest("/restapi/v1.0/account/~/extension/~", Method.GET);
		RestClient getWorkOrderClient = new RestClient(APIURL);
		getWorkOrderClient.AddDefaultHeader("Authorization", "Bearer " + TokenStore.AccessToken);
		await GetAccountOwnerDetails(TokenStore.AccessToken, getWorkOrderClient.Execute(getWorkOrderDetails).Content);
		// The tokens are saved before the expiry text, and settings are saved last, after the
		// toolbar has been told to lay itself out again for the connected state.
		TokenStore.Save();
		MySettingsProperty.Settings.TokenExpirationTime = Conversions.ToString(tokenExpirationTime);
		seldalinToolBar.IconsNeedLayingOutAgain();
		MySettingsProperty.Settings.Save();
		toldThemToReconnect = false;
	}

	/// <summary>
	/// async void. The work runs on the thread pool, so timer setup and the device lookups never
	/// hold up the UI thread. Any failure is logged rather than shown.
	/// </summary>
	public static async void refreshTimers()
	{
		await Task.Run(async delegate
		{
			// The interval is captured before StopTimers nulls the timer. With no timer yet, it
			// falls back to expiry minus 30 seconds, for example 3600 − 30 = 3570 s.
			double tokenTimerInterval = (refreshTokenTimer != null) ? refreshTokenTimer.Interval : TimeSpan.FromSeconds(TokenStore.AccessTokenExpiresIn - 30).TotalMilliseconds;
			StopTimers();
			try
			{
				// Runs first, so the heartbeat and socket connect below use a token that is not
				// about to expire.
				EnsureAccessTokenIsValid();
				heartbeatTimer = new System.Timers.Timer(TimeSpan.FromMinutes(5.0).TotalMilliseconds);
				// Each handler is called once directly with null arguments, so the first heartbeat
				// and connect happen now instead of after 5 minutes and 23 hours.
				heartbeatTimerElapsed(null, null);
				heartbeatTimer.Enabled = true;
				refreshSocketTimer = new System.Timers.Timer(TimeSpan.FromHours(23.0).TotalMilliseconds);
				refreshSocketTimerElapsed(null, null);
				refreshSocketTimer.Enabled = true;
				// An interval of zero or less, meaning expires_in of 30 seconds or less, leaves no
				// token timer at all.
				if (tokenTimerInterval > 0)
				{
					refreshTokenTimer = new System.Timers.Timer(tokenTimerInterval);
					refreshTokenTimer.Enabled = true;
				}
				// Fills deviceDictionary before the lookups below. A name missing from it makes
				// the late-bound Item lookup throw, and that is logged by the catch.
				await getDeviceID();
				// An empty default, or the generic "This computer", becomes the machine-specific
				// name that getDeviceID adds. On a machine named DESK1 that is "This Computer
				// (DESK1)".
				if (Operators.CompareString(MySettingsProperty.Settings.defaultDevice, "", TextCompare: false) == 0 || Operators.CompareString(MySettingsProperty.Settings.defaultDevice, "This computer", TextCompare: false) == 0)
				{
					MySettingsProperty.Settings.defaultDevice = "This Computer (" + Environment.MachineName + ")";
					MySettingsProperty.Settings.deviceID = NewLateBinding.LateGet(deviceDictionary, null, "Item", new object[1] { "This Computer (" + Environment.MachineName + ")" }, null, null, null).ToString();
				}
				else
				{
					MySettingsProperty.Settings.deviceID = NewLateBinding.LateGet(deviceDictionary, null, "Item", new object[1] { MySettingsProperty.Settings.defaultDevice }, null, null, null).ToString();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ErrorLog.LogError("Background timer setup failed", ex);
				ProjectData.ClearProjectError();
			}
		});
	}

	/// <summary>
	/// Each timer is stopped in its own try, so a failure on one still lets the others be disabled
	/// and disposed. Assigning null through the property also detaches its handler.
	/// </summary>
	private static void StopTimers()
	{
		try
		{
			if (refreshSocketTimer != null)
			{
				refreshSocketTimer.Enabled = false;
				refreshSocketTimer.Dispose();
				refreshSocketTimer = null;
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (heartbeatTimer != null)
			{
				heartbeatTimer.Enabled = false;
				heartbeatTimer.Dispose();
				heartbeatTimer = null;
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (refreshTokenTimer != null)
			{
				refreshTokenTimer.Enabled = false;
				refreshTokenTimer.Dispose();
				refreshTokenTimer = null;
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
	}

	/// <summary>
	/// The returned task is not awaited, so the timer thread moves on at once and any connect
	/// failure stays inside WebSocketClient.
	/// </summary>
	private static void refreshSocketTimerElapsed(object sender, ElapsedEventArgs e)
	{
		WebSocketClient.ConnectToWebSocketAsync();
	}

	private static void heartbeatTimerElapsed(object sender, ElapsedEventArgs e)
	{
		// Fire and forget; don't block the timer callback
		WebSocketClient.SendHeartbeatAsync();
	}

	/// <summary>
	/// The token counts as valid until two minutes before the stored expiry. With an expiry of
	/// 10:00, it is valid up to 09:58. Missing or unparseable expiry text counts as invalid, which
	/// leads to a refresh.
	/// </summary>
	public static bool IsAccessTokenValid()
	{
		if (!DateTime.TryParse(MySettingsProperty.Settings.TokenExpirationTime, out var result))
		{
			return false;
		}
		return DateTime.Compare(DateTime.Now, DateAndTime.DateAdd(DateInterval.Minute, -2.0, result)) < 0;
	}

	/// <summary>
	/// Shown on the UI thread through actapp.Invoke, so background threads can call this. The flag
	/// is set before showing, and stays set even if Invoke fails.
	/// </summary>
	private static void SayReconnectNeeded()
	{
		// Only ask once.
		if (!toldThemToReconnect)
		{
			toldThemToReconnect = true;
			try
			{
				Module1.actapp.Invoke(new Action(delegate
				{
					MessageBox.Show("CallManager was unable to connect to your RingCentral Account. Please reconnect by going to settings and press 'Connect to RingCentral'.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}));
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
	}

	/// <summary>
	/// Refreshes only when the token is close to expiry, so the timer firing early, or a repeated
	/// call, costs nothing.
	/// </summary>
	public static void EnsureAccessTokenIsValid()
	{
		if (!IsAccessTokenValid())
		{
			RefreshAccessToken();
		}
	}

	private static void refreshTokenTimerElapsed(object sender, ElapsedEventArgs e)
	{
		EnsureAccessTokenIsValid();
	}

	/// <summary>
	/// A synchronous refresh, used from the timer thread and from refreshTimers. 400 signs out, 429
	/// and other failures keep the current tokens for the next pass, and success replaces both
	/// tokens and the expiry.
	/// </summary>
	public static void RefreshAccessToken()
	{
		try
		{
			if (string.IsNullOrWhiteSpace(TokenStore.RefreshToken))
			{
				// Signed out by the user - nothing to refresh, and nothing to complain about.
				return;
			}
			RestClient restClient = new RestClient(tokenEndpoint);
			RestRequest restRequest = new RestRequest(Method.POST);
			// The body is sent form-encoded. client_id, grant_type and the stored refresh token
			// make up the grant.
			restRequest.Parameters.Clear();
			restRequest.AddParameter("client_id", ClientID);
			restRequest.AddParameter("Accept", "application/json");
			restRequest.AddParameter("Content-Type", "application/x-www-form-urlencoded");
			restRequest.AddParameter("grant_type", "refresh_token");
			restRequest.AddParameter("refresh_token", TokenStore.RefreshToken);
			var response = restClient.Post(restRequest);
			if (response.StatusCode == HttpStatusCode.BadRequest)
			{
				// 400 is RingCentral telling us the refresh token itself is no good - access was
				// revoked, the grant expired, or it's been replaced. That's a real disconnection
				// and nothing a retry is going to fix.
				disconnectFromRingCentral();
				SayReconnectNeeded();
				return;
			}
			if ((int)response.StatusCode == 429)
			{
				// Throttled, not broken. Access tokens live an hour and we refresh at 58
				// minutes, so there is no rush - leave the old one in place and try again on
				// the next timer pass rather than booting somebody off.
				ErrorLog.LogError("Token refresh put off: RingCentral is throttling. Trying again on the next pass.", null);
				return;
			}
			// Any other failure, such as a 503 or no response at all, is logged with its numeric
			// status and retried on the next timer pass. A 503 shows as "HTTP 503".
			if (!response.IsSuccessful)
			{
				ErrorLog.LogError($"Token refresh failed, HTTP {(int)response.StatusCode}. Trying again on the next pass.", null);
				return;
			}
			JObject val = JObject.Parse(response.Content);
			string accessToken = val.GetValue("access_token").ToString();
			// The reply carries a new refresh token as well, and it replaces the stored one
			// together with the access token.
			string refreshToken = val.GetValue("refresh_token").ToString();
			int expiresInSeconds = val.GetValue("expires_in").ToObject<int>();
			DateTime tokenExpirationTime = DateTime.Now.AddSeconds(expiresInSeconds);
			TokenStore.AccessToken = accessToken;
			TokenStore.RefreshToken = refreshToken;
			MySettingsProperty.Settings.TokenExpirationTime = Conversions.ToString(tokenExpirationTime);
			MySettingsProperty.Settings.Save();
			// A working refresh clears the flag, so a later loss of access will be reported again.
			toldThemToReconnect = false;
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ErrorLog.LogError("Token refresh failed", ex);
			ProjectData.ClearProjectError();
		}
	}

	// The numbers this account's own extensions have been assigned, in the same dashless shape
	// incomingCallerNumber comes back in, so a direct call on an incoming caller's view can be
	// matched to the extension it went to.
	//
	// Cached for twelve hours rather than fetched per call - extensions change when somebody joins,
	// leaves or is renumbered, which is not something that happens every few minutes.
	public static async Task<List<string>> GetExtensionPhoneNumbers()
	{
		await EnsureExtensionMapsAsync();
		if (extensionDirectNumbers == null)
		{
			return new List<string>();
		}
		return extensionDirectNumbers.Values.ToList<string>();
	}

	/// <summary>
	/// Cached in ownExtensionId after the first successful lookup. A throttled reply or an
	/// exception leaves it empty, so the next call asks again.
	/// </summary>
	public static async Task<string> GetOwnExtensionIdAsync()
	{
		if (ownExtensionId.Length == 0)
		{
			try
			{
				JObject ownExtension = await RcGetJsonAsync(string.Concat(APIURL, "/restapi/v1.0/account/~/extension/~"));
				if (ownExtension != null)
				{
					ownExtensionId = ownExtension.GetValue("id")?.ToString() ?? "";
				}
				else
				{
					ownExtensionId = "";
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ErrorLog.LogError("Error resolving own extension id", ex);
				ProjectData.ClearProjectError();
			}
		}
		if (ownExtensionId != null)
		{
			return ownExtensionId;
		}
		return "";
	}

	// Extension number in, direct number out - unformatted, to match the shape
	// incomingCallerNumber arrives in.
	public static async Task<string> ResolveExtensionDirectNumberAsync(string extensionNumber)
	{
		if (extensionNumber.Length > 0)
		{
			await EnsureExtensionMapsAsync();
			Dictionary<string, string> dict = extensionDirectNumbers;
			if (dict != null && dict.TryGetValue(extensionNumber, out var value0) && value0 != null)
			{
				return value0;
			}
		}
		return "";
	}

	// Extension number in, person's name out. Empty when the extension isn't known.
	public static async Task<string> ResolveExtensionNameAsync(string extensionNumber)
	{
		if (extensionNumber.Length > 0)
		{
			await EnsureExtensionMapsAsync();
			Dictionary<string, string> dict = extensionNames;
			if (dict != null && dict.TryGetValue(extensionNumber, out var value0) && value0 != null && value0.Trim().Length > 0)
			{
				return value0;
			}
		}
		return "";
	}

	/// <summary>
	/// Reloads when nothing is loaded yet or the last load is over twelve hours old. The new maps
	/// are built in locals and swapped in together at the end. After an exception, the old maps and
	/// timestamp stay in place, so the next call tries again.
	/// </summary>
	private static async Task EnsureExtensionMapsAsync()
	{
		if (extensionDirectNumbers == null || DateTime.UtcNow - extensionMapsLoadedUtc > ExtensionMapTtl)
		{
			try
			{
				Dictionary<string, string> byDirectNumber = new Dictionary<string, string>();
				Dictionary<string, string> byName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				// Only enabled extensions, 250 per page. The loop keeps following
				// navigation.nextPage.uri until a page has none.
				JObject page = await RcGetJsonAsync(APIURL + "/restapi/v1.0/account/~/extension?status=Enabled&perPage=250");
				while (page != null)
				{
					if (page["records"] is JArray records)
					{
						foreach (JToken item in records)
						{
							if (!(item is JObject extension))
							{
								continue;
							}
							string extensionNumber = extension.GetValue("extensionNumber")?.ToString();
							JObject extensionTypeInfo = extension.GetValue("type") as JObject;
							string extensionType = ((extensionTypeInfo != null) ? extensionTypeInfo.GetValue("type")?.ToString() : null);
							string name = extension.GetValue("name")?.ToString() ?? "";
							if (extensionNumber != null)
							{
								// Names are kept for every enabled extension type, but only User
								// and DigitalUser extensions go on to collect direct numbers.
								byName[extensionNumber] = name;
							}
							if (extensionNumber == null || Operators.CompareString(extensionType, "User", TextCompare: false) != 0 && Operators.CompareString(extensionType, "DigitalUser", TextCompare: false) != 0)
							{
								continue;
							}
							// Keeps only numbers whose paymentType is DirectNumber, and strips
							// every formatting character. For example, "+1 (555) 010-0100" becomes
							// "15550100100".
							List<string> directNumbers = ((extension.GetValue("phoneNumbers") is JArray phoneNumbers) ? (from pn in phoneNumbers.OfType<JObject>()
								where Operators.CompareString(pn.GetValue("paymentType")?.ToString(), "DirectNumber", TextCompare: false) == 0
								select pn.GetValue("phoneNumber")?.ToString() into raw
								where !string.IsNullOrEmpty(raw)
								select raw.Replace("-", "").Replace("+", "").Replace("(", "")
									.Replace(")", "")
									.Replace(" ", "")).ToList() : null);
							if (directNumbers == null)
							{
								continue;
							}
							foreach (string directNumber in directNumbers)
							{
								// All of an extension's direct numbers write to the same key, so
								// when there are several, the last one listed is the one kept.
								byDirectNumber[extensionNumber] = directNumber;
							}
						}
					}
					string nextPageUri = page.SelectToken("navigation.nextPage.uri")?.ToString();
					page = ((nextPageUri != null) ? (await RcGetJsonAsync(nextPageUri)) : null);
				}
				extensionDirectNumbers = byDirectNumber;
				extensionNames = byName;
				extensionMapsLoadedUtc = DateTime.UtcNow;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ErrorLog.LogError("Error loading extension direct numbers", ex);
				ProjectData.ClearProjectError();
			}
		}
	}

	// One GET through the retrying client. Null when RingCentral is still throttling.
	private static async Task<JObject> RcGetJsonAsync(string url)
	{
		RingCentralRetryHandler.LastResponse = null;
		using HttpResponseMessage response = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, url));
		if ((int)response.StatusCode == 429)
		{
			return null;
		}
		using Stream stream = await response.Content.ReadAsStreamAsync();
		using var reader = new StreamReader(stream);
		return JObject.Parse(await reader.ReadToEndAsync());
	}

	/// <summary>
	/// Fills myNumber from the default device's phone number, companyNumber from the business
	/// phone, and directNumber from the contact's extension number, then adjusts them from the
	/// phoneNumbers list and saves. Failures are shown and logged.
	/// </summary>
	public static async Task GetAccountOwnerDetails(string accessToken, string ownerId)
	{
		try
		{
			JObject jObject = await RcGetJsonAsync(APIURL + "/restapi/v1.0/account/~/extension/~");
			string extensionId = ((jObject != null) ? jObject.GetValue("id")?.ToString() : null);
			if (extensionId != null)
			{
				// Caches the extension id here too, so GetOwnExtensionIdAsync can skip its own
				// request after a sign-on.
				ownExtensionId = extensionId;
			}
            MySettingsProperty.Settings.myNumber = jObject.GetValue("responsibleFor")?.SelectToken("defaultDeviceId")?.SelectToken("phoneNumber")?.ToString();
            MySettingsProperty.Settings.companyNumber = jObject.GetValue("contact")?.SelectToken("businessPhone")?.ToString();
            MySettingsProperty.Settings.directNumber = jObject.GetValue("contact")?.SelectToken("extensionNumber")?.ToString();
			// Only entries whose location equals one fixed place string are looked at. Every other
			// entry is skipped.
			JArray phoneNumbers = jObject.GetValue("phoneNumbers") as JArray;
			if (phoneNumbers != null)
			{
				using IEnumerator<JToken> enumerator = phoneNumbers.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (!(enumerator.Current is JObject entry))
					{
						continue;
					}
					if (Operators.CompareString(Conversions.ToString(entry.GetValue("location")), "Palm Coast, FL", TextCompare: false) != 0)
					{
						continue;
					}
					if (entry.GetValue("phoneNumber") != null)
					{
						// myNumber is replaced only when it is shorter than 11 characters.
						// "5550100100" (10 characters) is replaced, while "+15550100100" is kept.
						if ((MySettingsProperty.Settings.myNumber ?? "").Length < 11)
						{
							MySettingsProperty.Settings.myNumber = entry.GetValue("phoneNumber").ToString();
						}
						MySettingsProperty.Settings.companyNumber = MySettingsProperty.Settings.companyNumber.ToString();
						// directNumber becomes the phone number of the first entry in the list,
						// whichever entry matched.
						MySettingsProperty.Settings.directNumber = jObject.GetValue("phoneNumbers")[0]?.SelectToken("phoneNumber")?.ToString();
						continue;
					}
					string feature = "";
					string features = "";
					foreach (JToken item in (IEnumerable)entry.GetValue("features"))
					{
						feature = item.Last.ToString();
						if (features == "")
						{
							features = feature;
						}
						else
						{
							features += $", {feature}";
						}
					}
					if (Operators.CompareString(features, "", TextCompare: false) != 0)
					{
						MySettingsProperty.Settings.directNumber = MySettingsProperty.Settings.directNumber.ToString();
						MySettingsProperty.Settings.companyNumber = MySettingsProperty.Settings.companyNumber.ToString();
					}
				}
			}
			else
			{
				MySettingsProperty.Settings.myNumber = MySettingsProperty.Settings.myNumber ?? "";
				MySettingsProperty.Settings.companyNumber = MySettingsProperty.Settings.companyNumber.ToString();
				MySettingsProperty.Settings.directNumber = MySettingsProperty.Settings.directNumber.ToString();
			}
			MySettingsProperty.Settings.Save();
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			MessageBox.Show(ex.Message + NewLine + NewLine + ex.StackTrace.ToString());
            ErrorLog.LogError("Failed to load RingCentral account details after sign-in", ex);
			ProjectData.ClearProjectError();
		}
	}

	/// <summary>
	/// All the devices current user can call from.
	/// </summary>
	public static async Task getDeviceID()
	{
        try
		{
			if (deviceDictionary.Count > 2)
			{
				return;
			}
			string myExtensionId = await GetOwnExtensionIdAsync();
			// With no extension id, the three entries come from saved settings, plus the
			// machine-named computer entry.
			if (myExtensionId == null || myExtensionId.Length == 0)
			{
				lastUsedDeviceName = MySettingsProperty.Settings.lastUsedDeviceName;
				mobileAppDeviceName = MySettingsProperty.Settings.mobileAppDeviceName;
				thisComputerDeviceName = "This Computer (" + Environment.MachineName + ")";
				deviceDictionary.Clear();
				deviceDictionary.Add(lastUsedDeviceName, MySettingsProperty.Settings.lastUsedDeviceID);
				deviceDictionary.Add(mobileAppDeviceName, MySettingsProperty.Settings.mobileAppDeviceID);
				deviceDictionary.Add(thisComputerDeviceName, "This computer");
				return;
			}
			// One call for the whole account rather than one per extension.
			today.Expanded.account.telephony.device.replyWithListRecord record;
			// The device list is read whole and deserialized into the typed record. Devices on
			// other extensions are filtered out in the loop below.
			using (HttpResponseMessage httpResponseMessage = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, string.Concat(APIURL, "/restapi/v1.0/account/~/device?perPage=250&showShared=true"))))
			{
				using Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync();
				using var reader = new StreamReader(stream);
				string responseContent = await reader.ReadToEndAsync();
				record = JsonConvert.DeserializeObject<today.Expanded.account.telephony.device.replyWithListRecord>(responseContent);
			}
			if (record.records.Where(rec => rec.type.ToString().ToLower().Contains("numberlessmobile")).Count() > 1)
			{
				MessageBox.Show(ownExtensionId + " (" + myExtensionId + ")");
			}
			// Matches the mobile app on extension id rather than person name
			foreach (object deviceRecord in (IEnumerable)NewLateBinding.LateGet(record, null, "records", new object[0], null, null, null))
			{
				// Only devices that belong to the signed-in extension go further, and devices with
				// no extension at all are skipped.
				bool isOwnDevice = true;
				object extension = NewLateBinding.LateGet(deviceRecord, null, "extension", new object[0], null, null, null);
				if (extension == null)
				{
					continue;
				}
				string deviceExtensionId = NewLateBinding.LateGet(extension, null, "id", new object[0], null, null, null).ToString();
				isOwnDevice = ((Operators.CompareString(deviceExtensionId, myExtensionId, TextCompare: false) == 0) ? true : false);
				if (!isOwnDevice)
				{
					continue;
				}
				// Mobile devices other than numberless ones are stored under their own name, in
				// memory and in the saved device dictionary. Each one overwrites
				// mobileAppDeviceName, so the last one listed wins.
				if (NewLateBinding.LateGet(deviceRecord, null, "type", new object[0], null, null, null).ToString().ToLower()
					.Contains("mobile")
					&& !NewLateBinding.LateGet(deviceRecord, null, "type", new object[0], null, null, null).ToString().ToLower()
						.Contains("numberlessmobile"))
				{
					if (Operators.CompareString(MySettingsProperty.Settings.deviceID, "", TextCompare: false) != 0)
					{
						if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null), MySettingsProperty.Settings.deviceID, TextCompare: false))
						{
							mobileAppDeviceName = NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null).ToString();
							if (!deviceDictionary.ContainsKey(mobileAppDeviceName))
							{
								deviceDictionary.Add(mobileAppDeviceName, NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString());
							}
							deviceDictionary[mobileAppDeviceName] = NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString();
							NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null), NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null) }, null, null, OptimisticSet: false, RValueBase: true);
						}
						else
						{
							mobileAppDeviceName = NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null).ToString();
							if (!deviceDictionary.ContainsKey(mobileAppDeviceName))
							{
								deviceDictionary.Add(mobileAppDeviceName, NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString());
							}
							deviceDictionary[mobileAppDeviceName] = NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString();
							NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null), NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null) }, null, null, OptimisticSet: false, RValueBase: true);
						}
					}
					else
					{
						if (Operators.CompareString(NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString(), "some id;", TextCompare: false) == 0)
						{
							continue;
						}
						mobileAppDeviceName = NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null).ToString();
						if (!deviceDictionary.ContainsKey(mobileAppDeviceName))
						{
							deviceDictionary.Add(mobileAppDeviceName, NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString());
						}
						deviceDictionary[mobileAppDeviceName] = NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString();
						NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null), NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null) }, null, null, OptimisticSet: false, RValueBase: true);
					}
				}
				// The same mobile devices then also become the last-used entry. Every other device
				// type stops here.
				if (!Conversions.ToBoolean(NewLateBinding.LateGet(deviceRecord, null, "type", new object[0], null, null, null).ToString().ToLower()
					.Contains("mobile")) || Conversions.ToBoolean(NewLateBinding.LateGet(deviceRecord, null, "type", new object[0], null, null, null).ToString().ToLower()
						.Contains("numberlessmobile")))
				{
					continue;
				}
				// The last-used entry ends up holding the id of the last qualifying mobile device
				// listed, and that name and id are written to the saved dictionary too.
				lastUsedDeviceName = MySettingsProperty.Settings.lastUsedDeviceName;
				if (deviceDictionary.ContainsKey(lastUsedDeviceName))
				{
					if (!deviceDictionary.ContainsKey(deviceDictionary[lastUsedDeviceName]))
					{
						deviceDictionary[lastUsedDeviceName] = NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString();
						NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null), NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null) }, null, null, OptimisticSet: false, RValueBase: true);
					}
					else
					{
						deviceDictionary[lastUsedDeviceName] = NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString();
						NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null), NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null) }, null, null, OptimisticSet: false, RValueBase: true);
					}
				}
				else
				{
					deviceDictionary.Add(lastUsedDeviceName, NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null).ToString());
					NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { NewLateBinding.LateGet(deviceRecord, null, "name", new object[0], null, null, null), NewLateBinding.LateGet(deviceRecord, null, "id", new object[0], null, null, null) }, null, null, OptimisticSet: false, RValueBase: true);
				}
			}
			if (!deviceDictionary.TryGetValue(lastUsedDeviceName, out var value))
			{
				return;
			}
			// When the last-used entry exists but is empty, the first device of any type on this
			// extension fills it and is saved as lastUsedDeviceID.
			if (Operators.CompareString(value, "", TextCompare: false) == 0)
			{
				var ownDevices = record.records.Where(rec => rec.extension != null && Operators.CompareString(rec.extension.id.ToString(), myExtensionId, TextCompare: false) == 0).ToList();
				if (ownDevices.Count > 0)
				{
					deviceDictionary[lastUsedDeviceName] = ownDevices[0].id.ToString();
					MySettingsProperty.Settings.lastUsedDeviceID = ownDevices[0].id.ToString();
					MySettingsProperty.Settings.Save();
				}
		    }
		    // Names are reread from settings so that the comparisons in placeCall match what was
		    // saved.
		    lastUsedDeviceName = MySettingsProperty.Settings.lastUsedDeviceName;
		    mobileAppDeviceName = MySettingsProperty.Settings.mobileAppDeviceName;
		    thisComputerDeviceName = "This Computer (" + Environment.MachineName + ")";
		    // An empty default device becomes the last-used entry, by its name, which is present
		    // in the dictionary at this point.
		    if (Operators.CompareString(MySettingsProperty.Settings.defaultDevice, "", TextCompare: false) == 0)
		    {
			    MySettingsProperty.Settings.defaultDevice = lastUsedDeviceName;
			    MySettingsProperty.Settings.Save();
			    seldalinToolBar.IconsNeedLayingOutAgain();
		    }
		    // Adds the machine-named computer entry when it is missing. Otherwise it overwrites
		    // the entry and saves it to settings.
		    if (!deviceDictionary.ContainsKey(thisComputerDeviceName))
		    {
			    deviceDictionary.Add(thisComputerDeviceName, "some id");
		    }
		    else
		    {
			    deviceDictionary[thisComputerDeviceName] = "This Computer";
			    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(MySettingsProperty.Settings, null, "deviceDictionary", new object[0], null, null, null), null, "Item", new object[2] { thisComputerDeviceName, "This Computer" }, null, null, OptimisticSet: false, RValueBase: true);
			    MySettingsProperty.Settings.Save();
		    }

		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			MessageBox.Show(ex.Message + NewLine + NewLine + ex.StackTrace.ToString());
			ProjectData.ClearProjectError();
		}
	}

	/// <summary>
	/// Picks a dial path in this order. The computer device uses a tel: link. With a token, the
	/// mobile app device uses RingOut. With no device id or no token, it falls back to a tel: link.
	/// Everything else goes through a device call-out.
	/// </summary>
	public static void placeCall(string phoneNumber)
	{
		// Recorded before the call goes out, not once connected - a call that
		// was cancelled while still ringing is still the customer the form is
		// about.
		Module1.RememberDialedFromRecord(phoneNumber);
		try
		{
			// Uses lastUsedDeviceID when the default device is the last-used entry, and deviceID
			// otherwise. For example, a default of "Last Used Device" with an empty
			// lastUsedDeviceID ends in the tel: fallback.
			string deviceId = ((Operators.CompareString(My.MySettings.Default.defaultDevice, lastUsedDeviceName, TextCompare: false) != 0) ? My.MySettings.Default.deviceID : My.MySettings.Default.lastUsedDeviceID);
			if (Operators.CompareString(My.MySettings.Default.defaultDevice, thisComputerDeviceName, TextCompare: false) == 0)
			{
				Process.Start("tel:" + phoneNumber);
			}
			else if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) != 0 && Operators.CompareString(My.MySettings.Default.defaultDevice, mobileAppDeviceName, TextCompare: false) == 0)
			{
				placeRINGOUTCall(phoneNumber);
			}
			else if (Operators.CompareString(deviceId, "", TextCompare: false) == 0 | (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) == 0))
			{
				Process.Start("tel:" + phoneNumber);
			}
			else
			{
                // Normalized before being put into the request body, since the number goes into
                // the JSON exactly as it stands.
                phoneNumber = Module1.DialableNumber(phoneNumber);
                WebRequest webRequest = WebRequest.Create(APIURL + "/restapi/v1.0/account/~/telephony/call-out");
				webRequest.Method = "POST";
				webRequest.ContentType = "application/json";
				((HttpWebRequest)webRequest).Accept = "application/json";
				webRequest.Headers.Add("Authorization", "Bearer " + TokenStore.AccessToken);
				// Built by concatenation, with the device id and the number inserted directly into
				// the JSON.
				string s = "{\r\n                    \"from\": { \"deviceId\": \"" + deviceId + "\" },\r\n                    \"to\": { \"phoneNumber\": \"" + phoneNumber + "\" }\r\n                }";
				byte[] bytes = Encoding.UTF8.GetBytes(s);
				webRequest.GetRequestStream().Write(bytes, 0, bytes.Length);
				// GetResponse throws a WebException on a non-2xx reply, and the catch below logs
				// it and shows it. The body of a successful reply is read and dropped.
				WebResponse webResponse = webRequest.GetResponse();
				new StreamReader(webResponse.GetResponseStream()).ReadToEnd();
				if (bringDialerToFront)
					ShowAppWindow();
			}
		}
		catch (WebException ex)
		{
			ProjectData.SetProjectError(ex);
			ErrorLog.LogError("Call-out request failed", ex);
			MessageBox.Show("The call could not be placed. " + ex.Message, "CallManager");


			ProjectData.ClearProjectError();

		}
		// The history step runs after any dial attempt that ended in a success or a WebException.
		// It needs manualHistory on, an outbound direction and start timing, and it records a
		// 15-minute span from now. Its failures are swallowed.
		try
		{
			if (Conversions.ToBoolean(My.MySettings.Default.manualHistory) & My.MySettings.Default.callHistoryDirection.Contains("outbound") & Operators.CompareString(My.MySettings.Default.callHistoryTiming, "start", TextCompare: false) == 0)
			{
				Module1.createCallHistory(Module1.actapp.ActFramework.Contacts.GetContactAsContactList(Module1.actapp.ApplicationState.CurrentContact), Module1.actapp.ActFramework.Companies.GetCompaniesByStaticContact(Module1.actapp.ApplicationState.CurrentContact, null), "outbound", "start", DateAndTime.Now, DateAndTime.DateAdd(DateInterval.Minute, 15.0, DateAndTime.Now), null, "", "", "", phoneNumber, "");
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
	}

	/// <summary>
	/// Asks RingCentral to ring the user's own myNumber and then connect it to the target, with no
	/// prompt played. The returned id is parsed but not kept. Failures are logged and shown.
	/// </summary>
	public static void placeRINGOUTCall(string phoneNumber)
	{
		try
		{
            phoneNumber = Module1.DialableNumber(phoneNumber);
            WebRequest webRequest = WebRequest.Create(APIURL + "/restapi/v1.0/account/~/extension/~/ringout");
			webRequest.Method = "POST";
			webRequest.ContentType = "application/json";
			((HttpWebRequest)webRequest).Accept = "application/json";
			webRequest.Headers.Add("Authorization", "Bearer " + TokenStore.AccessToken);
			string s = "{\"from\":{\"phoneNumber\":\"" + My.MySettings.Default.myNumber + "\"},\"to\":{\"phoneNumber\":\"" + phoneNumber + "\"},\"playPrompt\":false}";
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			webRequest.GetRequestStream().Write(bytes, 0, bytes.Length);
			WebResponse webResponse = webRequest.GetResponse();
			using StreamReader streamReader = new StreamReader(webResponse.GetResponseStream());
			JObject.Parse(streamReader.ReadToEnd())["id"].ToString();
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ErrorLog.LogError("RingOut request failed", ex);
			MessageBox.Show("The call could not be placed. " + ex.Message, "CallManager");
			ProjectData.ClearProjectError();
		}
	}

    // Codes that describe the account rather than the message, as opposed to a single message
    // RingCentral refuses. Kept as the canonical list to grow as more codes are seen.
    //   MSG-242  text messaging isn't enabled/provisioned on this phone number
    public static bool IsAccountLevelSmsError(string code)
	{
		bool result;
		string text = (code ?? "").ToUpperInvariant();
		if (Operators.CompareString(text, "MSG-242", TextCompare: false) == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

    // The one wording used wherever a send has failed, so the message says what went wrong
    // instead of just naming a code. responseBody is the raw JSON body of the failed request.
    public static string DescribeSendFailure(string responseBody)
	{
		string result;
		string code = "";
		string message = "";
		ParseRingCentralError(responseBody, ref code, ref message);
		if (IsAccountLevelSmsError(code))
		{
			result = "Your message failed to send. Text messaging isn't enabled on this RingCentral number.";
		}
		else if (string.IsNullOrWhiteSpace(message))
		{
			result = "Your message failed to send. Please try again.";
		}
		else
		{
			result = "Your message failed to send. " + message;
		}
		return result;
	}

    // Pulls the error code and message out of RingCentral's JSON error body.
    private static void ParseRingCentralError(string responseBody, ref string code, ref string message)
	{
		code = "";
		message = "";
		if (!string.IsNullOrWhiteSpace(responseBody))
		{
			try
			{
				JObject jObject = JObject.Parse(responseBody);
				code = jObject["errorCode"]?.ToString() ?? "";
				message = jObject["message"]?.ToString() ?? "";
				if (Operators.CompareString(code, "", TextCompare: false) == 0 || Operators.CompareString(message, "", TextCompare: false) == 0)
				{
					if (jObject["errors"] is JArray val && val.FirstOrDefault() is JObject jObject2)
					{
						if (Operators.CompareString(code, "", TextCompare: false) == 0)
						{
							code = jObject2["errorCode"]?.ToString() ?? "";
						}
						if (Operators.CompareString(message, "", TextCompare: false) == 0)
						{
							message = jObject2["message"]?.ToString() ?? "";
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
	}

    /// <summary>
    /// Sends the provided message to the provided phone number.
    /// </summary>
    /// <param name="contact">Optional contact to send the message to. Act will associate this text with this Contact.</param>
    /// <param name="phoneNumber">Phone number to dial</param>
    /// <param name="message">The actual message to be delivered to the recipient</param>
    /// <returns>True when RingCentral accepted the message</returns>
    public static async Task<bool> placeText(Act.Framework.Contacts.Contact contact, string phoneNumber, string message, bool showdialogs, bool createHistory)
	{
		bool val;
		// Cleared up front rather than only inside the catches below, so a FailureMessage
		// left behind by an earlier send cannot be shown for one that just worked.
		LastSmsError = "";
		LastSmsErrorCode = "";
		try
		{
			// With no token, the message box is shown and the method returns without touching the
			// network.
			if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) == 0)
			{
				MessageBox.Show("You are not connected to RingCentral! Go to Tools » CallManager Settings » RingCentral and connect to RingCentral with your account.");
				return false;
			}
            phoneNumber = Module1.DialableNumber(phoneNumber);
            string requestUri = APIURL + "/restapi/v1.0/account/~/extension/~/sms";
			// A 10-character number gets a leading 1, so it becomes 11. The settings value itself
			// is changed in memory. A number of any other length is left as it is.
			if (My.MySettings.Default.myNumber.Length == 10)
			{
				My.MySettings.Default.myNumber = "1" + My.MySettings.Default.myNumber;
			}
			string toNumber = phoneNumber;
			string fromNumber = My.MySettings.Default.myNumber;
			// A raw string literal. The message passes through JsonConvert.ToString, which quotes
			// and escapes it, while both numbers go in as plain text.
			string text = $$"""
            {
                  "from" : { "phoneNumber" : "{{fromNumber}}" },
                  "to" : [ { "phoneNumber" : "{{toNumber}}" } ],
                  "text" : {{JsonConvert.ToString(message)}}
            }
            """;
            HttpResponseMessage response;
			using HttpRequestMessage request = RcRequest(HttpMethod.Post, requestUri, new StringContent(text, Encoding.UTF8, "application/json"));
			// A non-2xx reply does not throw here. The body is parsed either way, and the checks
			// below decide whether the send worked.
			response = await sharedHttp.SendAsync(request);
			using Stream stream = await response.Content.ReadAsStreamAsync();
			using StreamReader streamReader = new StreamReader(stream);
			string responseBody = await streamReader.ReadToEndAsync();
			JObject jObject = JObject.Parse(responseBody);
			string result = jObject["uri"]?.ToString();
			string status = jObject["messageStatus"]?.ToString();
			// The VB comparison treats null and "" alike, so an empty uri counts as missing too.
			// Success needs a uri and a messageStatus other than SendingFailed, in any letter
			// case.
			if (Operators.CompareString(result, null, TextCompare: false) != 0 && status.ToLower() != "sendingfailed")
			{
				val = true;
			}
			else
			{
				// The body already names the reason - say that, instead of just the code. Showing
				// the bare code appearing out of nowhere reads as if CallManager had failed rather
				// than the network, and the message is the thing that can actually be put right.
				LastSmsErrorCode = jObject["errorCode"]?.ToString() ?? "";
				LastSmsError = DescribeSendFailure(responseBody);
				val = false;
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			// Carried onward rather than logged and discarded - this is what
			// AddMessageSent shows when the send fails.
			LastSmsErrorCode = "";
			LastSmsError = "Your message failed to send. " + ex.Message;
			ProjectData.ClearProjectError();
			val = false;
		}
		// The history entry uses the normalized number and the current time.
		if (val && createHistory)
		{
			ExtendTextMessageHistory(contact, phoneNumber, message, DateTime.Now, 0);
		}

		return val;
	}

	/// <summary>
	/// Posts a hangup for the current sessionID and partyID. The status is not checked, and the
	/// body is read and dropped.
	/// </summary>
	public static async Task HangUpCall()
	{
		using HttpResponseMessage httpResponseMessage = await sharedHttp.SendAsync(RcRequest(HttpMethod.Post, APIURL + "/restapi/v1.0/account/~/extension/~/telephony/sessions/" + sessionID + "/parties/" + partyID + "/hangup"));
		using Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync();
		using StreamReader streamReader = new StreamReader(stream);
		await streamReader.ReadToEndAsync();
	}

	/// <summary>
	/// The same request shape as HangUpCall, but it puts the party on hold. It also relies on
	/// sessionID and partyID being current.
	/// </summary>
	public static async Task holdCall()
	{
		using HttpResponseMessage httpResponseMessage = await sharedHttp.SendAsync(RcRequest(HttpMethod.Post, APIURL + "/restapi/v1.0/account/~/extension/~/telephony/sessions/" + sessionID + "/parties/" + partyID + "/hold"));
		using Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync();
		using StreamReader streamReader = new StreamReader(stream);
		await streamReader.ReadToEndAsync();
	}
}

/*
 * Edits the current user's outgoing email settings for the current database. On the first request
 * it reads the stored config through ConfigManager and decrypts the password and both OAuth tokens
 * into controls; saving rebuilds a config from the controls and encrypts those three values again.
 * The Google and Microsoft buttons save first and then open a client-side OAuth window whose
 * redirect points back at this page. The three test buttons share one path that refreshes expired
 * OAuth tokens through the OAuth app, saves them, and sends a test email built from the live form
 * values.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Configuration;
using System.Threading.Tasks;
using ActMailmerge.Web.Controls.Classes;

namespace ActMailmerge.Web.Controls
{
	public partial class EmailSettings : Act.Web.Framework.Page
	{
		/// <summary>
		/// Static, so one value is shared by all requests in the app domain; it is only ever set to
		/// true, in Page_Load. Once set, OAuth callback URLs are switched from http to https and
		/// the save log reports true.
		/// </summary>
		private static bool _isAPC = false;
		/// <summary>
		/// Set per request in Page_Load when the postback event argument is "auth"; while false,
		/// SaveData carries the stored expiry date forward instead of stamping the current time.
		/// </summary>
		private bool _isAuthSave;
		/// <summary>
		/// Created on the first token refresh; because it is static, every later refresh in any
		/// request reuses it.
		/// </summary>
		private static HttpClient _httpClient;


		/// <summary>
		/// Chooses the master page before controls are built: SimpleMasterPage when that file
		/// exists on disk, otherwise ListViewMasterPage. Page_Load repeats the same file check when
		/// deciding on the redirect.
		/// </summary>
		protected void Page_PreInit(object sender, EventArgs e)
		{
			var path = Server.MapPath("~/MasterPages/SimpleMasterPage.master");
			MasterPageFile = System.IO.File.Exists(path)
				? "~/MasterPages/SimpleMasterPage.master"
				: "~/MasterPages/ListViewMasterPage.master";
		}
		/// <summary>
		/// Writes the current text into the rendered value attribute so the password box shows its
		/// contents again after each postback; an empty password is not rendered.
		/// </summary>
		protected void Page_PreRender(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(tbPassword.Text))
				tbPassword.Attributes["value"] = tbPassword.Text;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Only the first GET fills controls from storage; postbacks keep the values the
			// browser posted, which loading again here would overwrite.
			if (!Page.IsPostBack && !Page.IsCallback)
			{
				hdnLastPageUrl.Value = Request.UrlReferrer?.ToString();
				// Trailing slashes are trimmed so client script can append paths; when the setting
				// is missing the field holds "localhost".
				hdnOAuthSiteUrl.Value = ConfigurationManager.AppSettings.Get("OAuth-App-Url")?.TrimEnd('/') ?? "localhost";
				LoadFromConfig();
				LoadStrings();

				// A port of 0 after loading is shown as 25, the standard SMTP port.
				if (nudPort.Number == 0)
					nudPort.Number = 25;
			}

			// __EVENTARGUMENT carries the second argument of a __doPostBack call; "auth" marks a
			// save made by the OAuth flow.
			var eventArg = Request["__EVENTARGUMENT"];
			if (eventArg == "auth")
			{
				_isAuthSave = true;
			}
			// Lowercased so the suffix checks below ignore case.
			var uri = Request.Url.Host.ToLower();
			var path = Server.MapPath("~/MasterPages/SimpleMasterPage.master");
			var masterFormatFileExists = System.IO.File.Exists(path);
			// Runs on every request, postbacks included. When the host ends with either listed
			// suffix or the simple master page exists, the page must be reached through the index
			// page unless this is a refresh or a frame parameter is present.
			if (uri.EndsWith(".act.com") || uri.EndsWith(".actops.com") || masterFormatFileExists)
			{
				_isAPC = true;
				var urlReferrerString = Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.ToString();
				var thisFilePath = Request.AppRelativeCurrentExecutionFilePath;

				// A referrer containing Index.aspx but not default.aspx counts as a refresh;
				// otherwise IsPageRefresh checks whether the referrer already is this page, which
				// is the case for this page's own postbacks.
				var isPageRefresh = urlReferrerString.Contains("Index.aspx") && !urlReferrerString.Contains("default.aspx")
					? true
					: IsPageRefresh(urlReferrerString, thisFilePath);
				// Request.Params searches the query string, form, cookies and server variables, so
				// a frame value in any of them suppresses the redirect.
				var hasFrame = Request.Params.GetValues("frame") != null;
				if (!isPageRefresh && !hasFrame)
				{

					// Example: ~/EmailSettings.aspx with query a=1 becomes
					// ~/EmailSettings.aspx?a=1, which is then URL-encoded into the url parameter.
					var viewFolder = thisFilePath;
					if (Request.QueryString.Count > 0)
						viewFolder += "?" + Request.QueryString;

					// Passing true ends the response here, so nothing else on this page runs.
					Response.Redirect("~/Index/Index.aspx?url=" + System.Web.HttpUtility.UrlEncode(viewFolder), true);
				}
			}
		}

		#region Load Config
		/// <summary>
		/// A null load result becomes an empty ConfigItem, so the fields below show its defaults.
		/// The tokens go into hidden fields so that later postbacks carry them back to SaveData and
		/// TestConnection.
		/// </summary>
		private void LoadFromConfig()
		{
			ActMailmerge.Core.Configuration.ConfigItem config = null;

			var configManager = new ActMailmerge.Core.Configuration.ConfigManager(WebHelpers.AppDataFolder, ACTSessionManager.Framework.CurrentUser.ID.ToString(), ACTSessionManager.Framework.CurrentDatabase);
			config = configManager.LoadConfig() ?? new ActMailmerge.Core.Configuration.ConfigItem();

			config ??= new ActMailmerge.Core.Configuration.ConfigItem();

			tbFullName.Text = config.FullName;
			tbEmailAddress.Text = config.EmailAddress;
			tbSMTPServer.Text = config.SMTPServer;
			tbUsername.Text = config.SMTPUsername;
			tbPassword.Text = new ActMailmerge.Web.Controls.Configuration.AES().Decrypt(config.SMTPPassword);
			nudPort.Number = config.Port;
			hdnAccessToken.Value = new ActMailmerge.Web.Controls.Configuration.AES().Decrypt(config.AccessToken);
			hdnRefreshToken.Value = new ActMailmerge.Web.Controls.Configuration.AES().Decrypt(config.RefreshToken);

			// Encryption index mapping is 0 none, 1 SSL, 2 TLS; SSL wins when both flags are set.
			// SaveData and TestConnection read the same indexes back.
			lbEncryption.SelectedIndex = config.UseSSL
				? 1
				: config.UseTLS
				? 2
				: 0;

			// Type index mapping is 0 SMTP, 1 Google, 2 Microsoft; any other value leaves the
			// selection unchanged. TestConnection casts this index straight to EmailAccountType,
			// so it relies on that enum having the same order.
			switch (config.EmailType)
			{
				case ActMailmerge.Core.Configuration.EmailType.SMTP:
					lbEmailType.SelectedIndex = 0;
					break;
				case ActMailmerge.Core.Configuration.EmailType.Google:
					lbEmailType.SelectedIndex = 1;
					break;
				case ActMailmerge.Core.Configuration.EmailType.Microsoft:
					lbEmailType.SelectedIndex = 2;
					break;
			}

			// Shows the tab whose index equals the selected account type.
			ASPxPageControl1.ActiveTabIndex = lbEmailType.SelectedIndex;
		}
		#endregion

		#region Localization
		/// <summary>
		/// The culture is set first so every Strings lookup below resolves in the user's language;
		/// the list item indexes match the mappings used in LoadFromConfig and SaveData.
		/// </summary>
		private void LoadStrings()
		{
			Classes.LanguageSelector.GetInstance().SetCurrentCulture();

			lblVersion.InnerText = "v" + GetVersion();

			ASPxRoundPanel3.HeaderText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Email_Settings;
			ASPxRoundPanel13.HeaderText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_General_Settings;
			lblFullName.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Full_Name;
			lblEmailAddress.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Email_Address;

			ASPxRoundPanel1.HeaderText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Authentication_Settings;
			lblSelectAccountType.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Please_select_your_email_account_type;

			lbEmailType.Items[0].Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_SMTP;
			lbEmailType.Items[1].Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Google;
			lbEmailType.Items[2].Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Microsoft;

			lblServerAddress.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_SMTP_Server;
			lblUsername.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Username;
			lblPassword.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Password;
			lblPort.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Port;
			lblEncryptionType.InnerText = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Encryption;
			lbEncryption.Items[0].Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_None;
			lbEncryption.Items[1].Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_SSL;
			lbEncryption.Items[2].Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_TLS;

			btnGoogle.Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Sign_in_with_your_Google_account;
			btnTestGoogle.Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Test_Connection;

			btnMicrosoft.Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Sign_in_with_your_Microsoft_account;
			btnTestMicrosoft.Text = ActMailmerge.Localization.Strings.EmailSettings_LoadStrings_Test_Connection;

			btnSave.Text = ActMailmerge.Localization.Strings.CAPTION_SAVE;
		}

		private string GetVersion()
		{
			var version = System.Reflection.Assembly.GetExecutingAssembly();
			var versionInfo = version.GetName().Version;

			return versionInfo.ToString();
		}
		#endregion

		/// <summary>
		/// Remove(0, 1) drops the leading "~" of the app-relative path, so ~/EmailSettings.aspx
		/// becomes /EmailSettings.aspx and can match inside a full referrer URL; the match is
		/// case-sensitive.
		/// </summary>
		private bool IsPageRefresh(string referrer, string thisFilePath)
		{
			//Just refreshing, no data needs to be saved - really only applies to the full ACT UI, through the iframe method
			return referrer.Contains(thisFilePath.Remove(0, 1));
		}

		#region Save
		/// <summary>
		/// Any exception from SaveData becomes the alert text, JavaScript-encoded so that quotes in
		/// the message stay inside the string literal.
		/// </summary>
		protected void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				Logging.Logger.Instance.Log("Save button pressed");
				SaveData();
				ScriptManager.RegisterStartupScript(Page, GetType(), "btnSave_Click", $"alert('{ActMailmerge.Localization.Strings.EmailSettings_btnSave_Click_alert___0____}');", true);
			}
			catch (Exception ex)
			{
				ScriptManager.RegisterStartupScript(Page, GetType(), "btnSave_Click", $"alert('{System.Web.HttpUtility.JavaScriptStringEncode(ex.Message)}');", true);
			}
		}

		/// <summary>
		/// Save the entire set of possible email settings
        /// </summary>
		private void SaveData()
		{
			// An empty port box is saved as 25.
			if (string.IsNullOrEmpty(nudPort.Text))
				nudPort.Number = 25;

			// The config is rebuilt from the current controls rather than merged into the stored
			// one, so any member not set here keeps ConfigItem's default.
			var config = new ActMailmerge.Core.Configuration.ConfigItem
			{
				FullName = tbFullName.Text,
				EmailAddress = tbEmailAddress.Text,
				SMTPServer = tbSMTPServer.Text,
				SMTPUsername = tbUsername.Text,
				SMTPPassword = new ActMailmerge.Web.Controls.Configuration.AES().Encrypt(tbPassword.Text),
				Port = (int)nudPort.Number,
				UseSSL = lbEncryption.SelectedIndex == 1,
				UseTLS = lbEncryption.SelectedIndex == 2
			};

			// Any other index leaves EmailType at its default.
			if (lbEmailType.SelectedIndex == 0)
				config.EmailType = ActMailmerge.Core.Configuration.EmailType.SMTP;
			else if (lbEmailType.SelectedIndex == 1)
				config.EmailType = ActMailmerge.Core.Configuration.EmailType.Google;
			else if (lbEmailType.SelectedIndex == 2)
				config.EmailType = ActMailmerge.Core.Configuration.EmailType.Microsoft;

			config.AccessToken = new ActMailmerge.Web.Controls.Configuration.AES().Encrypt(hdnAccessToken.Value);
			config.RefreshToken = new ActMailmerge.Web.Controls.Configuration.AES().Encrypt(hdnRefreshToken.Value);
			// Expiry is stamped with the current time; only an auth save keeps that value.
			// Example: an auth save at 10:00 stores 10:00, so a test at 10:05 finds the token
			// expired and refreshes it.
			config.ExpiryDate = DateTime.Now;

			Logging.Logger.Instance.Log("Is saving to AWS? " + _isAPC);
			var configManager = new ActMailmerge.Core.Configuration.ConfigManager(WebHelpers.AppDataFolder, ACTSessionManager.Framework.CurrentUser.ID.ToString(), ACTSessionManager.Framework.CurrentDatabase);

			//If not a formal authentication save, then this is a test/save action, so preserve the current expiry date
			if (!_isAuthSave)
			{
				// With nothing stored, the default ExpiryDate of a new ConfigItem is written.
				var currentConfig = configManager.LoadConfig() ?? new ActMailmerge.Core.Configuration.ConfigItem();
				config.ExpiryDate = currentConfig.ExpiryDate;
			}

			configManager.SaveConfig(config);
		}

		#endregion

		/// <summary>
		/// Saves the form first so the settings survive the sign-in round trip, then registers
		/// OpenOAuthWindow with the Google connect URL. The app URL is checked after SaveData, so a
		/// missing setting still saves before the error alert appears.
		/// </summary>
		protected void btnGoogle_Click(object sender, EventArgs e)
		{
			try
			{
				var appUrl = ConfigurationManager.AppSettings.Get("OAuth-App-Url") ?? "";
				var callbackUrl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
				var activeLanguage = Classes.LanguageSelector.GetInstance().CultureCode;
				if (_isAPC)
					callbackUrl = callbackUrl.Replace("http://", "https://");

				SaveData();

				if (string.IsNullOrEmpty(appUrl))
					throw new Exception("OAuth app url not defined");

				if (!appUrl.EndsWith("/"))
					appUrl += "/";

				string uri = $"{appUrl}Connect/Google?apfw=1&lang={activeLanguage}&redirect_uri={System.Web.HttpUtility.UrlEncode(callbackUrl)}";

				ScriptManager.RegisterStartupScript(Page, GetType(), "alert", $"OpenOAuthWindow('{System.Web.HttpUtility.JavaScriptStringEncode(uri)}')", true);
			}
			catch (Exception ex)
			{
				ScriptManager.RegisterStartupScript(Page, GetType(), "alert", $"alert('{System.Web.HttpUtility.JavaScriptStringEncode(ex.Message)}');", true);
			}
		}
		/// <summary>
		/// Same flow as btnGoogle_Click but against Connect/Microsoft; the callback URL, including
		/// its query string, is lowercased first.
		/// </summary>
		protected void btnMicrosoft_Click(object sender, EventArgs e) 
		{ 
			try
			{
				var appUrl = ConfigurationManager.AppSettings.Get("OAuth-App-Url") ?? "";
				var callbackUrl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri.ToLower();
				var activeLanguage = Classes.LanguageSelector.GetInstance().CultureCode;
				if (_isAPC)
					callbackUrl = callbackUrl.Replace("http://", "https://");

				SaveData();

				if (string.IsNullOrEmpty(appUrl))
					throw new Exception("OAuth app url not defined");

				if (!appUrl.EndsWith("/"))
					appUrl += "/";

				string uri = $"{appUrl}Connect/Microsoft?apfw=1&lang={activeLanguage}&redirect_uri={System.Web.HttpUtility.UrlEncode(callbackUrl)}";

				ScriptManager.RegisterStartupScript(Page, GetType(), "alert", $"OpenOAuthWindow('{System.Web.HttpUtility.JavaScriptStringEncode(uri)}')", true);
			}
			catch (Exception ex)
			{
				ScriptManager.RegisterStartupScript(Page, GetType(), "alert", $"alert('{System.Web.HttpUtility.JavaScriptStringEncode(ex.Message)}');", true);
			}
		}

		/// <summary>
		/// Shared by all three test buttons. On an exception, the full exception is logged under a
		/// new GUID and only that GUID plus the message is alerted, so what the user sees can be
		/// matched to the log entry.
		/// </summary>
		private void HandleEmailTest()
        {
            try
            {
				var result = TestConnection();
				var strResult = result
					? ActMailmerge.Localization.Strings.EmailSettings_btnTestGoogle_Click_Test_successful_
					: ActMailmerge.Localization.Strings.EmailSettings_btnTestGoogle_Click_Test_failed__Please_check_your_email_settings_and_try_again;
				strResult = System.Web.HttpUtility.JavaScriptStringEncode(strResult);
				ScriptManager.RegisterStartupScript(Page, GetType(), "alert", $"alert('{strResult}')", true);
			}
			catch (Exception ex)
			{
				Guid traceId = Guid.NewGuid();
				Logging.Logger.Instance.Log($"{traceId} - {ex}", Logging.LogLevel.Error);
				var exception = $"{traceId} - {ex.Message}";
				exception = System.Web.HttpUtility.JavaScriptStringEncode(exception);
				ScriptManager.RegisterStartupScript(Page, GetType(), "alert", $"alert('{exception}');", true);
			}
		}

		#region Test Email
		protected void btnTestMicrosoft_Click(object sender, EventArgs e)
        {
			HandleEmailTest();
		}

		protected void btnTestSmtp_Click(object sender, EventArgs e)
        {
			HandleEmailTest();
		}

		protected void btnTestGoogle_Click(object sender, EventArgs e)
        {
			HandleEmailTest();
		}

		#endregion

		#region Test Email
		/// <summary>
		/// Builds the engine from the live control values rather than the stored config, so unsaved
		/// edits are tested; the password goes in as plain text, and only the stored copies are
		/// encrypted.
		/// </summary>
		private bool TestConnection()
        {
			// Must run before OAuthAccessToken is read below, because a refresh replaces
			// hdnAccessToken.Value.
			RefreshTokenIfNeeded();

			ActMailmerge.Core.EmailEngine emailEngine = new ActMailmerge.Core.EmailEngine((ActMailmerge.Core.EmailAccountType)lbEmailType.SelectedIndex, ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID, WebHelpers.TempFolder);
			emailEngine.EmailAddress = tbEmailAddress.Text;
			emailEngine.SMTPHost = tbSMTPServer.Text;
			emailEngine.SMTPPort = (int)nudPort.Number;
			emailEngine.UseSSL = lbEncryption.SelectedIndex == 1;
			emailEngine.UseTLS = lbEncryption.SelectedIndex == 2;
			emailEngine.SMTPUsername = tbUsername.Text;
			emailEngine.SMTPPassword = tbPassword.Text;
			emailEngine.OAuthAccessToken = hdnAccessToken.Value;
			emailEngine.ReloadSMTPSettings();
			bool result = emailEngine.SendTestEmail();
			return result;
		}

		/// <summary>
		/// Decides from the stored config, not the form: SMTP returns at once. For an OAuth type
		/// with a past expiry, it fetches new tokens, puts them in the hidden fields and saves the
		/// whole form. Unless this request was an auth save, that save carries the same past expiry
		/// forward, so each later test refreshes again.
		/// </summary>
		private void RefreshTokenIfNeeded()
		{
			DateTime expiryDate = DateTime.Now;
			string refreshToken = "";
			ActMailmerge.Core.Configuration.ConfigItem config = null;

			var configManager = new ActMailmerge.Core.Configuration.ConfigManager(WebHelpers.AppDataFolder, ACTSessionManager.Framework.CurrentUser.ID.ToString(), ACTSessionManager.Framework.CurrentDatabase);
			config = configManager.LoadConfig() ?? new ActMailmerge.Core.Configuration.ConfigItem();

			if (config.EmailType == ActMailmerge.Core.Configuration.EmailType.SMTP) return;

			expiryDate = config.ExpiryDate;
			refreshToken = new ActMailmerge.Web.Controls.Configuration.AES().Decrypt(config.RefreshToken);

			if (DateTime.Now > expiryDate)
			{
				var tokens = RefreshToken(refreshToken);
				hdnAccessToken.Value = tokens.AccessToken;
				hdnRefreshToken.Value = tokens.RefreshToken;
				SaveData();
			}
		}

		/// <summary>
		/// Blocks the request thread until the refresh completes; Task.Run keeps the awaits off the
		/// ASP.NET request context. Failures surface as an AggregateException wrapping the original
		/// exception.
		/// </summary>
		private ActMailmerge.Core.Configuration.OAuthTokens RefreshToken(string refreshToken)
		{
			return Task.Run(async () => { return await RefreshTokenAsync(refreshToken); }).Result;
		}
		/// <summary>
		/// Sends GET &lt;OAuth-App-Url&gt;/Refresh/&lt;platform&gt;?refresh_token=...; the platform
		/// is Google for form index 1 and Microsoft for any other index. A non-success status
		/// throws with the response body, newlines removed, as the message.
		/// </summary>
		private async Task<ActMailmerge.Core.Configuration.OAuthTokens> RefreshTokenAsync(string refreshToken)
		{
			//Make a GET request to the specified address
			ActMailmerge.Core.Configuration.OAuthTokens tokens = null;
			string appUrl = ConfigurationManager.AppSettings.Get("OAuth-App-Url");
			if (!appUrl.EndsWith("/")) appUrl += "/";
			string platform = lbEmailType.SelectedIndex == 1 ? "Google" : "Microsoft";
			if (_httpClient == null) _httpClient = new HttpClient();
			appUrl = $"{appUrl}Refresh/{platform}?refresh_token={System.Web.HttpUtility.UrlEncode(refreshToken)}";
			// Logs only the part before "?", which keeps the refresh token out of the log.
			Logging.Logger.Instance.Log(appUrl.Split('?')[0]);
			using (System.Net.Http.HttpRequestMessage requestMessage = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, appUrl))
			{
				using (System.Net.Http.HttpResponseMessage response = await _httpClient.SendAsync(requestMessage))
				{
					string result = await response.Content.ReadAsStringAsync();
					if (response.IsSuccessStatusCode)
					{
						var freshTokens = Newtonsoft.Json.JsonConvert.DeserializeObject<ActMailmerge.Core.Configuration.OAuthTokens>(result);
						// When the response has no refresh token, the one that was sent is kept.
						if (string.IsNullOrEmpty(freshTokens.RefreshToken))
						{
							freshTokens.RefreshToken = refreshToken;
						}
						tokens = new ActMailmerge.Core.Configuration.OAuthTokens
						{
							AccessToken = freshTokens.AccessToken,
							RefreshToken = freshTokens.RefreshToken,
							ExpiryTime = freshTokens.ExpiryTime
						};
					}
					else throw new Exception(result.Replace("\n", ""));
				}
			}
			// Reached only after a successful response, so tokens is set here.
			return tokens;
		}
		#endregion
	}
}

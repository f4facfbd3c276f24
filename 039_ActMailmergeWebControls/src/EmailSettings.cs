/*
 * Shows and saves one user's outgoing email settings, keyed by the current database and user ID,
 * and runs the OAuth sign-in and test flows for them. Page_Load chooses between the AwsManager
 * store and a per-user ConfigManager file, fills the controls from that store and, on hosted
 * requests, may redirect through Documents.aspx. SaveData writes the controls back, encrypting the
 * password and tokens with AES. The sign-in buttons save first and then send the browser to the
 * configured SiteUrl. The test buttons refresh an expired OAuth token through RefreshToken.aspx
 * before sending a test email built from the values on screen.
 */
namespace ActMailmerge.Web.Controls
{
using ActMailmerge.AWS;
using ActMailmerge.Core;
using ActMailmerge.Core.Configuration;
using ActMailmerge.Localization;
using ActMailmerge.Web.Controls.Configuration;
using ActMailmerge.Web.Controls.Classes;
using DevExpress.Web;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;

// ---------------------------------

public partial class EmailSettings : Act.Web.Framework.Page
      {
      /// <summary>
      /// Static, so it is shared by every request and every instance of this page in the
      /// application domain. This class only ever sets it to true.
      /// </summary>
      private static   bool        _useAwsStorage        = false;
      /// <summary>
      /// Set for each request whose parameters carry renew=1. SaveData reads it to decide whether
      /// the stored expiry date is kept or replaced by the current time.
      /// </summary>
      private          bool        _resetExpiry          = false;
      /// <summary>
      /// Created on the first refresh and then reused by all later refreshes.
      /// </summary>
      private static   HttpClient  _httpClient           = null;

      // ---------------------------------

      protected void Page_PreInit(object sender, EventArgs e)
         {
         // if a mobile-specific masterpage exists use it, otherwise use the default template

         string strFilePath = Server.MapPath("~/MasterPages/Common.Site.Mobile.Master");

         // Picks the mobile master only when that file exists on disk. Page_Load tests the same
         // file to decide whether AWS storage is used.
         MasterPageFile = File.Exists( strFilePath )
                        ? "~/MasterPages/Common.Site.Mobile.Master"
                        : "~/MasterPages/Common.Site.Master";
         }

      // ---------------------------------

      protected void Page_PreRender(object sender, EventArgs e)
         {
         // keep the entered password in the box across postbacks

         if( string.IsNullOrEmpty( tbPassword.Text ) == false )
            {
            // Copies Text into the rendered value attribute so the markup sent back carries the
            // password. An empty box gets no attribute.
            tbPassword.Attributes["value"] = tbPassword.Text;
            }
         }

      // ---------------------------------

      protected void Page_Load(object sender, EventArgs e)
         {
         // The host is lowercased so the EndsWith tests below match regardless of case.
         string   strHost = Request.Url.Host.ToLower();
         string   strFilePath = Server.MapPath("~/MasterPages/Common.Site.Mobile.Master");
         bool     blnFileExists = File.Exists( strFilePath );

         // Only a first GET fills the controls. Postbacks and callbacks keep what the user typed.
         if( IsPostBack == false && IsCallback == false )
            {
            // this is the initial page load

            hdnLastPageUrl.Value = Request.UrlReferrer?.ToString();

            // set the OAuth site URL (remove the trailing '/')

            hdnOAuthSiteUrl.Value = 
                  ConfigurationManager.AppSettings["SiteUrl"]
                      ?.TrimEnd('/') 
                              ?? "http://localhost:58384";

            // A host ending in either suffix, or the presence of the mobile master file, selects
            // AWS storage. This must run before LoadFromConfig, which reads the flag.
            if( strHost.EndsWith( "mailmerge.example" ) == true ||
                strHost.EndsWith( "mailmerge-test.example" ) == true ||
                blnFileExists == true )
               {
               _useAwsStorage = true;
               }

            // Fills the controls from storage. If nothing is stored yet, they keep their markup
            // values.
            LoadFromConfig();

            // Labels are set after the data. They do not depend on it.
            LoadStrings();

            if( nudPort.Number == 0 )
               {
               // A port of 0, as on a first visit, is shown as 25.
               nudPort.Number = 25;
               }
            }

         // Request[] looks in the query string, form, cookies and server variables, so renew=1
         // from any of these counts.
         if( Request["renew"] == "1" )
            {
            _resetExpiry = true;
            }

         // The same test as above, but it also runs on postbacks. Non-hosted requests end their
         // Page_Load work here.
         if( strHost.EndsWith( "mailmerge.example" ) == false &&
             strHost.EndsWith( "mailmerge-test.example" ) == false &&
             blnFileExists == false )
            {
            return;
            }

         _useAwsStorage = true;

         string referrer = Request.UrlReferrer?.ToString() ?? string.Empty;
         string thisFilePath = this.Request.AppRelativeCurrentExecutionFilePath;

         // Arriving from Documents.aspx without a referrer parameter means the redirect below has
         // already happened once, so the page stays.
         if( referrer.Contains( "Documents.aspx" ) == true && referrer.Contains( "referrer=" ) == false )
            {
            return;
            }

         // A referrer that already points at this page, such as after a postback or a reload, does
         // not trigger the redirect again.
         if( IsPageRefresh( referrer, thisFilePath ) == true )
            {
            return;
            }

         // Requests that carry their own referrer parameter are also left alone.
         if( this.Request.Params.GetValues("referrer") != null )
            {
            return;
            }

         // Example: "~/EmailSettings.aspx" with query "renew=1" becomes
         // "~/EmailSettings.aspx?renew=1". HttpUtility.UrlEncode then writes "=" as "%3d" in the
         // redirect.
         string strReturnUrl = thisFilePath;

         if( Request.QueryString.Count > 0 )
            {
            strReturnUrl = strReturnUrl + "?" + Request.QueryString.ToString();
            }

         // Passing true ends the response, so no code after this line runs for this request.
         Response.Redirect( "~/Documents.aspx" + "?referrer=" + 
                           HttpUtility.UrlEncode( strReturnUrl ), true );
         }

      // ---------------------------------

      private AwsManager GetManagerFromConfig()
         {
         // A missing key becomes an empty string and is passed to AwsManager in that form.
         string   strAccessKey = ConfigurationManager.AppSettings["accessKey"] ?? "";
         string   strSecretKey = ConfigurationManager.AppSettings["secretKey"] ?? "";
         string   strProfileName = ConfigurationManager.AppSettings["profileName"] ?? "";

         return new AwsManager( strAccessKey, 
                                strSecretKey, 
                                strProfileName );
         }
      // ---------------------------------

      private void LoadFromConfig()
         {
         ConfigItem   objConfigItem = null;

         // The AWS record is found by the key "database/userID", the same key SaveData writes.
         if( _useAwsStorage == true )
            {
            var   userId = this.ACTSessionManager.Framework.CurrentUser.ID;
            var   strDatabase = (string)this.ACTSessionManager.Framework.CurrentDatabase;
            var   strKey = strDatabase + "/" + userId.ToString();
            var   objAwsManager = GetManagerFromConfig();

            var   objMailmergePreference = objAwsManager.LoadData( strKey ) 
                                           ?? new MailmergePreference(); 

            // With no stored preference the method returns before touching any control.
            if( string.IsNullOrEmpty( objMailmergePreference.Preference ) == true )
               {
               return;
               }

            // Deserializing the text "null" gives null, which the check below replaces with an
            // empty ConfigItem.
            objConfigItem = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigItem>( objMailmergePreference.Preference ); 
            }
         else
            {
            var   objConfigManager = new ConfigManager( WebHelpers.AppDataFolder,
                                                        this.ACTSessionManager.Framework.CurrentUser.ID.ToString(),
                                                        (string)this.ACTSessionManager.Framework.CurrentDatabase );

            objConfigItem = objConfigManager.LoadConfig() ?? new ConfigItem();
            }

         if( objConfigItem == null )
            {
            objConfigItem = new ConfigItem();
            }

         tbFullName.Text = objConfigItem.FullName;
         tbEmailAddress.Text = objConfigItem.EmailAddress;
         tbSMTPServer.Text = objConfigItem.SMTPServer;
         tbUsername.Text = objConfigItem.SMTPUsername;
         // The password and both tokens are stored encrypted and are decrypted here before
         // display. SaveData encrypts them again.
         tbPassword.Text = new AES().Decrypt( objConfigItem.SMTPPassword );
         nudPort.Number = objConfigItem.Port;
         this.hdnAccessToken.Value = new AES().Decrypt( objConfigItem.AccessToken );
         this.hdnRefreshToken.Value = new AES().Decrypt( objConfigItem.RefreshToken );

         // The index order is 0 none, 1 SSL, 2 TLS. If both flags are set, SSL wins.
         lbEncryption.SelectedIndex = objConfigItem.UseSSL  
                                       ? 1
                                       : objConfigItem.UseTLS
                                          ? 2
                                          : 0;

         // Any other EmailType value leaves the radio selection as it is.
         switch( objConfigItem.EmailType )
            {
            case EmailType.SMTP: 
               {
               lbEmailType.SelectedIndex = 0; 
               break; 
               }
            case EmailType.Google: 
               {
               lbEmailType.SelectedIndex = 1; 
               break; 
               }
            case EmailType.Microsoft: 
               {
               lbEmailType.SelectedIndex = 2; 
               break; 
               }
            }

         // The settings tab follows the account type, so the tab order must match the radio item
         // order.
         ASPxPageControl1.ActiveTabIndex = lbEmailType.SelectedIndex;
         }

         // ---------------------------------

      private void LoadStrings()
         {
         var   objLanguageSelector = LanguageSelector.GetInstance();

         // The culture is set first so the Strings resources below resolve in the selected
         // language.
         objLanguageSelector.SetCurrentCulture();

         // Shows the executing assembly's four-part version with a "v" prefix.
         this.lblVersion.InnerText = "v" + GetVersion();
         this.ASPxRoundPanel3.HeaderText = Strings.EmailSettings_LoadStrings_Email_Settings;
         this.ASPxRoundPanel13.HeaderText = Strings.EmailSettings_LoadStrings_General_Settings;
         this.lblFullName.InnerText = Strings.EmailSettings_LoadStrings_Full_Name;
         this.lblEmailAddress.InnerText = Strings.EmailSettings_LoadStrings_Email_Address;
         this.ASPxRoundPanel1.HeaderText = Strings.EmailSettings_LoadStrings_Authentication_Settings;
         this.lblSelectAccountType.InnerText = Strings.EmailSettings_LoadStrings_Please_select_your_email_account_type;
         // These index-based item texts assume that the markup defines exactly these three items
         // in SMTP, Google, Microsoft order.
         this.lbEmailType.Items[0].Text = Strings.EmailSettings_LoadStrings_SMTP;
         this.lbEmailType.Items[1].Text = Strings.EmailSettings_LoadStrings_Google;
         this.lbEmailType.Items[2].Text = Strings.EmailSettings_LoadStrings_Microsoft;
         this.lblServerAddress.InnerText = Strings.EmailSettings_LoadStrings_SMTP_Server;
         this.lblUsername.InnerText = Strings.EmailSettings_LoadStrings_Username;
         this.lblPassword.InnerText = Strings.EmailSettings_LoadStrings_Password;
         this.lblPort.InnerText = Strings.EmailSettings_LoadStrings_Port;
         this.lblEncryptionType.InnerText = Strings.EmailSettings_LoadStrings_Encryption;
         this.lbEncryption.Items[0].Text = Strings.EmailSettings_LoadStrings_None;
         this.lbEncryption.Items[1].Text = Strings.EmailSettings_LoadStrings_SSL;
         this.lbEncryption.Items[2].Text = Strings.EmailSettings_LoadStrings_TLS;
         this.btnGoogle.Text = Strings.EmailSettings_LoadStrings_Sign_in_with_your_Google_account;
         this.btnTestGoogle.Text = Strings.EmailSettings_LoadStrings_Test_Connection;
         this.btnMicrosoft.Text = Strings.EmailSettings_LoadStrings_Sign_in_with_your_Microsoft_account;
         this.btnTestMicrosoft.Text = Strings.EmailSettings_LoadStrings_Test_Connection;
         this.btnSave.Text = Strings.CAPTION_SAVE;
         }

      // ---------------------------------

      private string GetVersion()
         {
         var   objAssembly = Assembly.GetExecutingAssembly();
         var   objVersion = objAssembly.GetName().Version;

         return objVersion.ToString();
         }

      /// <summary>
      /// Remove(0, 1) drops the leading "~", so "~/EmailSettings.aspx" is searched for as
      /// "/EmailSettings.aspx" inside the referrer.
      /// </summary>
      private bool IsPageRefresh(string referrer, string thisFilePath)
      {
         // Check if the last page was a refresh
         return referrer.Contains( thisFilePath.Remove(0, 1) );
      }

      // ---------------------------------

      protected void btnSave_Click(object sender, EventArgs e)
         {
         // A failed save reports the exception message as a browser alert. It is not rethrown.
         try
            {
            ActMailmerge.Logging.Logger.Instance.Log( "Save button clicked" );

            SaveData();

            // The success alert and the error alert share the same script key, so only one of them
            // is registered per response.
            System.Web.UI.ScriptManager.RegisterStartupScript( this, this.GetType(), "btnSave_Click_saved",
                                          "alert('" + HttpUtility.JavaScriptStringEncode( Strings.EmailSettings_btnSave_Click_alert___0____ ) + "');",
                                          true ); 
            }
         catch( Exception objException )
            {
            System.Web.UI.ScriptManager.RegisterStartupScript( this, this.GetType(), "btnSave_Click_saved",
                                          "alert('" + HttpUtility.JavaScriptStringEncode( objException.Message ) + "');",
                                          true ); 
            }
         }

      // ---------------------------------

      private void SaveData()
         {
         var userId = this.ACTSessionManager.Framework.CurrentUser.ID;
         var strDatabase = (string)this.ACTSessionManager.Framework.CurrentDatabase;
         // This is the same "database/userID" key that LoadFromConfig reads.
         var strKey = strDatabase + "/" + userId.ToString();

         if( string.IsNullOrEmpty( this.nudPort.Text ) == true )
            {
            // An empty port box is saved as 25.
            this.nudPort.Number = 25;
            }

         ConfigItem objConfigItem = new ConfigItem()
         {
            FullName = this.tbFullName.Text,
            EmailAddress = this.tbEmailAddress.Text,
            SMTPServer = this.tbSMTPServer.Text,
            SMTPUsername = this.tbUsername.Text,
            SMTPPassword = new AES().Encrypt( tbPassword.Text ),
            Port = (int)this.nudPort.Number,
            UseSSL = this.lbEncryption.SelectedIndex == 1,
            UseTLS = this.lbEncryption.SelectedIndex == 2
         };

         // A selection outside 0 to 2 leaves EmailType at ConfigItem's default.
         switch( lbEmailType.SelectedIndex )
            {
            case 0:
               {
               // SMTP
               objConfigItem.EmailType = EmailType.SMTP;
               break;
               }
            case 1:
               {
               // Google
               objConfigItem.EmailType = EmailType.Google;
               break;
               }
            case 2:
               {
               // Microsoft
               objConfigItem.EmailType = EmailType.Microsoft;
               break;
               }
            }

         // The tokens come from the hidden fields, which LoadFromConfig or a token refresh filled.
         objConfigItem.AccessToken = new AES().Encrypt( this.hdnAccessToken.Value );
         objConfigItem.RefreshToken = new AES().Encrypt( this.hdnRefreshToken.Value );
         // Today's date is the expiry used when renew is set or nothing is stored yet. Otherwise
         // it is overwritten with the stored expiry below.
         objConfigItem.ExpiryDate = DateTime.Now;

         ActMailmerge.Logging.Logger.Instance.Log( "Use AWS storage: " + _useAwsStorage.ToString() );

         if( _useAwsStorage == true )
            {
            var objAwsManager = this.GetManagerFromConfig();
            var objMailmergePreference = new MailmergePreference();

            // Without renew the stored record is read again only to carry its ExpiryDate forward.
            // A new save therefore does not move the expiry.
            if( _resetExpiry == false )
               {
               // keep the expiry date of the stored settings

               var objStoredPreference = objAwsManager.LoadData( strKey ) 
                                          ?? new MailmergePreference();

               if( string.IsNullOrEmpty( objStoredPreference.Preference ) == false )
                  {
                  var objStoredItem = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigItem>( objStoredPreference.Preference );

                  objConfigItem.ExpiryDate = objStoredItem.ExpiryDate;
                  }
               }

            objMailmergePreference.Id = strKey;
            objMailmergePreference.Preference = Newtonsoft.Json.JsonConvert.SerializeObject( objConfigItem );

            ActMailmerge.Logging.Logger.Instance.Log( "Saving email settings to storage" );

            objAwsManager.SaveData( objMailmergePreference );

            ActMailmerge.Logging.Logger.Instance.Log( "Email settings saved: " + objMailmergePreference.Id );
            // AWS saves stop here, so the file store is written only when AWS storage is off.
            return;
            }

         var   objConfigManager = new ConfigManager( WebHelpers.AppDataFolder,
                                                     userId.ToString(),
                                                     (string)this.ACTSessionManager.Framework.CurrentDatabase );

         if( _resetExpiry == false )
            {
            // With no file yet, a new ConfigItem's ExpiryDate is carried over.
            var objStoredItem = objConfigManager.LoadConfig() ?? new ConfigItem();

            objConfigItem.ExpiryDate = objStoredItem.ExpiryDate;
            }

         objConfigManager.SaveConfig( objConfigItem );
         }

      // ---------------------------------

      protected void btnGoogle_Click(object sender, EventArgs e)
         {
         try
            {
            // SiteUrl is the address of the OAuth sign-in site that the browser is sent to.
            var   strSiteUrl = ConfigurationManager.AppSettings["SiteUrl"] ?? "";
            var   strReturnUrl = HttpContext.Current.Request.Url.AbsoluteUri;
            var   strCultureCode = LanguageSelector
                              .GetInstance()
                              .CultureCode;

            if( _useAwsStorage == true )
               {
               // Only lowercase "%3d" escapes, as HttpUtility.UrlEncode writes "=", are turned
               // back into "=". An uppercase "%3D" is left as it is.
               strReturnUrl = strReturnUrl.Replace("%3d", "=");  
               }

            // Saving before leaving the page keeps what the user entered across the sign-in round
            // trip. A save failure skips the redirect and shows its message.
            SaveData();

            if( string.IsNullOrEmpty( strSiteUrl ) == true )
               {
               // This message is raised for a missing SiteUrl and is what the user sees in the
               // alert.
               throw new Exception( "Client id is null" );
               }

            if( strSiteUrl.EndsWith("/") == false )
               {
               strSiteUrl = strSiteUrl + "/";
               }

            string url = string.Concat( new string[] 
                           { 
                           strSiteUrl, 
                           "?state=", 
                           strCultureCode, 
                           "&login_hint=", 
                           HttpUtility.UrlEncode( strReturnUrl ) 
                           } );

            // The browser is sent to the URL by a script run after this response arrives, not by a
            // server redirect.
            System.Web.UI.ScriptManager.RegisterStartupScript( this, this.GetType(), "btnSave_Click_alert",
                                          "window.location.assign('" + HttpUtility.JavaScriptStringEncode( url ) + "')",
                                          true );
            }
         catch (Exception objException)
            {
            System.Web.UI.ScriptManager.RegisterStartupScript( this, this.GetType(), "btnSave_Click_alert",
                                          "alert('" + HttpUtility.JavaScriptStringEncode( objException.Message ) + "');",
                                          true );
            }
         }

      // ---------------------------------

      protected void btnMicrosoft_Click(object sender, EventArgs e)
         {
         try
            {
            var   strSiteUrl = ConfigurationManager.AppSettings["SiteUrl"] ?? "";
            // The whole return URL is lowercased first, so any "%3D" escape becomes "%3d" and the
            // replacement below also catches it.
            var   strReturnUrl = HttpContext.Current.Request.Url.AbsoluteUri.ToLower();
            var   strCultureCode = LanguageSelector.GetInstance().CultureCode;

            if( _useAwsStorage == true )
               {
               strReturnUrl = strReturnUrl.Replace("%3d", "=");
               }

            SaveData();

            if( string.IsNullOrEmpty( strSiteUrl ) == true )
               {
               throw new Exception( "Client id is null" );
               }

            if( strSiteUrl.EndsWith("/") == false )
               {
               strSiteUrl = strSiteUrl + "/";
               }

            // Differs from the Google URL only by the added provider=microsoft parameter.
            string url = string.Concat( new string[] 
                           { 
                           strSiteUrl, 
                           "?provider=microsoft&state=", 
                           strCultureCode, 
                           "&login_hint=", 
                           HttpUtility.UrlEncode( strReturnUrl ) 
                           } );

            System.Web.UI.ScriptManager.RegisterStartupScript( this, this.GetType(), "btnSave_Click_alert",
                                          "window.location.assign('" + HttpUtility.JavaScriptStringEncode( url ) + "')",
                                          true );
            }
         catch( Exception objException )
            {
            System.Web.UI.ScriptManager.RegisterStartupScript( this, this.GetType(), "btnSave_Click_alert",
                                          "alert('" + HttpUtility.JavaScriptStringEncode( objException.Message ) + "');",
                                          true );
            }
         }

      // ---------------------------------

      private void HandleEmailTest()
         {
         try
            {
               // Any exception from the token refresh or the test send ends up in the catch below.
               var success = TestConnection();
               string message;

               if (success) {
                  message = Strings.EmailSettings_btnTestGoogle_Click_Test_successful_;
               }
               else {
                  message = Strings.EmailSettings_btnTestGoogle_Click_Test_failed__Please_check_your_email_settings_and_try_again;
               }

               message = System.Web.HttpUtility.JavaScriptStringEncode(message);

               System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "btnSave_Click_alert", "alert('" + message + "')", true);
            }
         catch( Exception objException )
            {
               // The same GUID is written to the log and shown to the user, so a reported alert
               // can be matched to its full log entry.
               var exceptionId = Guid.NewGuid();
               ActMailmerge.Logging.Logger.Instance.Log($"{exceptionId}: {objException}", ActMailmerge.Logging.LogLevel.Error);
               var strMessage = $"{exceptionId}: {objException.Message}";
               strMessage = System.Web.HttpUtility.JavaScriptStringEncode(strMessage);
               System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "btnSave_Click_alert", "alert('" + strMessage + "');", true);
            }
         }
      // ---------------------------------

      protected void btnTestMicrosoft_Click(object sender, EventArgs e)
      {
         // All three test buttons run the same test. The radio selection decides the account type.
         HandleEmailTest();
      }

      // ---------------------------------

      protected void btnTestSmtp_Click(object sender, EventArgs e)
         {
         HandleEmailTest();
         }

      // ---------------------------------

      protected void btnTestGoogle_Click(object sender, EventArgs e)
         {
         HandleEmailTest();
         }

         // ---------------------------------

         private bool TestConnection()
         {
         // Runs first so that hdnAccessToken holds a current token before it is handed to the
         // engine.
         RefreshTokenIfNeeded();

         // The radio index is cast directly to EmailAccountType, so the item order must match that
         // enum's numbering.
         var   objEmailEngine = new ActMailmerge.Core.EmailEngine(
                                       (EmailAccountType)lbEmailType.SelectedIndex,
                                       (string)this.ACTSessionManager.Framework.CurrentDatabase,
                                       this.ACTSessionManager.Framework.CurrentUser.ID,
                                       WebHelpers.TempFolder );

         // The test uses the values currently on screen, not the stored ones. Only the token
         // refresh reads storage.
         objEmailEngine.EmailAddress = tbEmailAddress.Text;
         objEmailEngine.SMTPHost = tbSMTPServer.Text;
         objEmailEngine.SMTPPort = (int)nudPort.Number;
         objEmailEngine.UseSSL = lbEncryption.SelectedIndex == 1;
         objEmailEngine.UseTLS = lbEncryption.SelectedIndex == 2;
         objEmailEngine.SMTPUsername = tbUsername.Text;
         objEmailEngine.SMTPPassword = tbPassword.Text;
         objEmailEngine.OAuthAccessToken = hdnAccessToken.Value;
         // Called after all properties are assigned so the engine picks them up before sending.
         objEmailEngine.ReloadSMTPSettings();

         return objEmailEngine.SendTestEmail();
         }

      // ---------------------------------

      private void RefreshTokenIfNeeded()
         {
         ConfigItem   objConfigItem = null;

         // Reads the stored record, not the screen, to get the account type, expiry date and
         // refresh token.
         if( _useAwsStorage == true )
            {
            var   objAwsManager = GetManagerFromConfig();
            var   strDatabase = (string)this.ACTSessionManager.Framework.CurrentDatabase;
            var   userId = this.ACTSessionManager.Framework.CurrentUser.ID;

            var objMailmergePreference = objAwsManager.LoadData( strDatabase + "/" + userId.ToString() ) 
                                          ?? new MailmergePreference(); 

            if( string.IsNullOrEmpty( objMailmergePreference.Preference ) ==  true )
               {
               // With nothing stored there is no refresh token to use, so no refresh is attempted.
               return;  // nothing stored yet
               }

            objConfigItem = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigItem>( objMailmergePreference.Preference ); 
            }
         else
            {
            var   objConfigManager = new ConfigManager( WebHelpers.AppDataFolder,
                                                        this.ACTSessionManager.Framework.CurrentUser.ID.ToString(),
                                                        (string)this.ACTSessionManager.Framework.CurrentDatabase );

            objConfigItem = objConfigManager.LoadConfig() ?? new ConfigItem();
            }

         // SMTP accounts use a password, not OAuth tokens, so there is nothing to refresh.
         if( objConfigItem.EmailType == EmailType.SMTP )
            {
            return;
            }

         var   dtmExpiryDate = objConfigItem.ExpiryDate;
         var   strRefreshToken = new AES().Decrypt( objConfigItem.RefreshToken );

         // A token counts as expired once the current time is past the stored ExpiryDate.
         if( DateTime.Now > dtmExpiryDate )
            {
            OAuthTokens    objOAuthTokens = RefreshToken( strRefreshToken );

            this.hdnAccessToken.Value = objOAuthTokens.AccessToken;
            this.hdnRefreshToken.Value = objOAuthTokens.RefreshToken;

            // Writes the new tokens from the hidden fields back to storage. ExpiryDate follows the
            // same renew rule as a normal save.
            SaveData();
            }
         }

      // ---------------------------------

      private OAuthTokens RefreshToken( string refreshToken )
         {
         // Running the async call on the thread pool keeps its continuations off the request's
         // synchronization context while Result blocks this thread. Failures arrive wrapped in an
         // AggregateException.
         return Task.Run( async () => await this.RefreshTokenAsync(refreshToken) ).Result; 
         }

      // ---------------------------------

      private async Task<OAuthTokens> RefreshTokenAsync( string refreshToken )
         {
         OAuthTokens   objResult = null;
         var   strSiteUrl = ConfigurationManager.AppSettings["SiteUrl"];

         if( strSiteUrl.EndsWith("/") == false )
            {
            strSiteUrl = strSiteUrl + "/";
            }

         // The provider follows the radio selection: index 1 means Google and any other index
         // means Microsoft.
         var   strType = lbEmailType.SelectedIndex == 1 
                           ? "Google" 
                           : "Microsoft";

         if( _httpClient == null )
            {
            _httpClient = new HttpClient();
            }

         // The refresh token is URL-encoded because it travels as a query parameter.
         var   strUrl = 
                     $"{strSiteUrl}ActMailmerge.Web.Controls/RefreshToken.aspx" +
                     $"?type={strType}" +
                     $"&refreshToken={HttpUtility.UrlEncode(refreshToken)}";

         // Logs the address and type but leaves out the refresh token parameter.
         ActMailmerge.Logging.Logger.Instance.Log( $"{strSiteUrl}ActMailmerge.Web.Controls/RefreshToken.aspx" +
                                                   $"?type={strType}" );

         using( var request = new HttpRequestMessage( HttpMethod.Get, 
                                                      strUrl ) )
            using( var response = await _httpClient.SendAsync(request) )
               {
               var   json = await response.Content.ReadAsStringAsync();

               if( response.IsSuccessStatusCode == false )
                  {
                  // A failed status raises the response body, with backslashes removed, as the
                  // exception message.
                  throw new Exception( json.Replace(@"\", "") );
                  }

               var   tokens = JsonConvert.DeserializeObject<OAuthTokens>(json);

               // if refresh fails for some reason, it will return an empty refresh token
               // therefore, the original refresh token should live on

               if( string.IsNullOrEmpty( tokens.RefreshToken ) == true )
                  {
                  tokens.RefreshToken = refreshToken;
                  }

               // Copies the three token fields into a new OAuthTokens that the caller receives.
               objResult = new OAuthTokens()
                  {
                  AccessToken = tokens.AccessToken,
                  RefreshToken = tokens.RefreshToken,
                  ExpiryTime = tokens.ExpiryTime
                  };
               }

         return objResult;
         }

      // ---------------------------------
      }   // public partial class EmailSettings
}   // namespace ActMailmerge.Web.Controls

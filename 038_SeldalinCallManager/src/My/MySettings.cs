// The VB project's My.Settings: the plug-in's user settings (ApplicationSettingsBase), saved per user by Save().
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Seldalin.CallManager.My
{
    internal sealed class MySettings : ApplicationSettingsBase
    {
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default => defaultInstance;

        /// <summary>Reads every setting once and sets it to what it read before saving: Mono writes a setting not read yet, or
        /// still at its default, as an empty value. Under the lock that each setting's get and set take, so a value another
        /// thread sets meanwhile is not written back over, and two saves do not write the file at once.</summary>
        public override void Save()
        {
            lock (this)
            {
                foreach (SettingsProperty property in Properties) this[property.Name] = this[property.Name];
                base.Save();
            }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string myNumber
        {
            get { return (string)this["myNumber"]; }
            set { this["myNumber"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string directNumber
        {
            get { return (string)this["directNumber"]; }
            set { this["directNumber"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string companyNumber
        {
            get { return (string)this["companyNumber"]; }
            set { this["companyNumber"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string defaultDevice
        {
            get { return (string)this["defaultDevice"]; }
            set { this["defaultDevice"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string deviceID
        {
            get { return (string)this["deviceID"]; }
            set { this["deviceID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string lastUsedDeviceID
        {
            get { return (string)this["lastUsedDeviceID"]; }
            set { this["lastUsedDeviceID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Last Used Device")]
        public string lastUsedDeviceName
        {
            get { return (string)this["lastUsedDeviceName"]; }
            set { this["lastUsedDeviceName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string mobileAppDeviceID
        {
            get { return (string)this["mobileAppDeviceID"]; }
            set { this["mobileAppDeviceID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Mobile App")]
        public string mobileAppDeviceName
        {
            get { return (string)this["mobileAppDeviceName"]; }
            set { this["mobileAppDeviceName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string softphoneMode
        {
            get { return (string)this["softphoneMode"]; }
            set { this["softphoneMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string accountDetails
        {
            get { return (string)this["accountDetails"]; }
            set { this["accountDetails"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string AccessToken
        {
            get { return (string)this["AccessToken"]; }
            set { this["AccessToken"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RefreshToken
        {
            get { return (string)this["RefreshToken"]; }
            set { this["RefreshToken"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TokenExpirationTime
        {
            get { return (string)this["TokenExpirationTime"]; }
            set { this["TokenExpirationTime"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebSocketURI
        {
            get { return (string)this["WebSocketURI"]; }
            set { this["WebSocketURI"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebSocketAccessToken
        {
            get { return (string)this["WebSocketAccessToken"]; }
            set { this["WebSocketAccessToken"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool automaticHistory
        {
            get { return (bool)this["automaticHistory"]; }
            set { this["automaticHistory"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool manualHistory
        {
            get { return (bool)this["manualHistory"]; }
            set { this["manualHistory"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("inbound/outbound")]
        public string callHistoryDirection
        {
            get { return (string)this["callHistoryDirection"]; }
            set { this["callHistoryDirection"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("end")]
        public string callHistoryTiming
        {
            get { return (string)this["callHistoryTiming"]; }
            set { this["callHistoryTiming"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool textHistory
        {
            get { return (bool)this["textHistory"]; }
            set { this["textHistory"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("sent/received")]
        public string textHistoryDirection
        {
            get { return (string)this["textHistoryDirection"]; }
            set { this["textHistoryDirection"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool goToCaller
        {
            get { return (bool)this["goToCaller"]; }
            set { this["goToCaller"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool showCallWidget
        {
            get { return (bool)this["showCallWidget"]; }
            set { this["showCallWidget"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public string includeRecordings
        {
            get { return (string)this["includeRecordings"]; }
            set { this["includeRecordings"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Off")]
        public string aiSummarySource
        {
            get { return (string)this["aiSummarySource"]; }
            set { this["aiSummarySource"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Microsoft Sans Serif")]
        public string historyFontName
        {
            get { return (string)this["historyFontName"]; }
            set { this["historyFontName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("9")]
        public string historyFontSize
        {
            get { return (string)this["historyFontSize"]; }
            set { this["historyFontSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Dark")]
        public string buttonTheme
        {
            get { return (string)this["buttonTheme"]; }
            set { this["buttonTheme"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int splitterPosition
        {
            get { return (int)this["splitterPosition"]; }
            set { this["splitterPosition"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01T00:00:00")]
        public DateTime LastCallLogSyncUtc
        {
            get { return (DateTime)this["LastCallLogSyncUtc"]; }
            set { this["LastCallLogSyncUtc"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0001-01-01T00:00:00")]
        public DateTime LastSmsSyncUtc
        {
            get { return (DateTime)this["LastSmsSyncUtc"]; }
            set { this["LastSmsSyncUtc"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("https://platform.ringcentral.com")]
        public string ringCentralUrl
        {
            get { return (string)this["ringCentralUrl"]; }
            set { this["ringCentralUrl"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("https://api.groq.com/openai/v1")]
        public string groqUrl
        {
            get { return (string)this["groqUrl"]; }
            set { this["groqUrl"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("http://localhost:8080/")]
        public string redirectUri
        {
            get { return (string)this["redirectUri"]; }
            set { this["redirectUri"] = value; }
        }

        /// <summary>The devices by name, as the device list last found them; read and written late-bound by API.getDeviceID.</summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.Binary)]
        public Dictionary<string, string> deviceDictionary
        {
            get
            {
                var devices = (Dictionary<string, string>)this["deviceDictionary"];
                if (devices == null) this["deviceDictionary"] = devices = new Dictionary<string, string>();
                return devices;
            }
        }
    }
}

namespace MibeNo.Properties {
    
    /// <summary>
    /// The admin program's per-user settings: the last tab, which test pages passed, the ASP.NET
    /// account found by the web server test, the banner text and whether removing a database asks
    /// first. Saved when the admin panel closes.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ErrorMessage {
            get {
                return ((string)(this["ErrorMessage"]));
            }
            set {
                this["ErrorMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ValidPages {
            get {
                return ((string)(this["ValidPages"]));
            }
            set {
                this["ValidPages"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ASPNETUser {
            get {
                return ((string)(this["ASPNETUser"]));
            }
            set {
                this["ASPNETUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastTab {
            get {
                return ((int)(this["LastTab"]));
            }
            set {
                this["LastTab"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowRemoveDlg {
            get {
                return ((bool)(this["ShowRemoveDlg"]));
            }
            set {
                this["ShowRemoveDlg"] = value;
            }
        }
    }
}

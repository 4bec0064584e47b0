namespace ZALNETRO.Console.Properties {
    /// <summary>User settings of the Console (user.config; Upgrade carries them over from the previous version).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CallUpgrade {
            get { return ((bool)(this["CallUpgrade"])); }
            set { this["CallUpgrade"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LanguageChangedByUser {
            get { return ((bool)(this["LanguageChangedByUser"])); }
            set { this["LanguageChangedByUser"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public global::System.Globalization.CultureInfo DefaultLanguage {
            get { return ((global::System.Globalization.CultureInfo)(this["DefaultLanguage"])); }
            set { this["DefaultLanguage"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsFirstLaunch {
            get { return ((bool)(this["IsFirstLaunch"])); }
            set { this["IsFirstLaunch"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? LastAdTime {
            get { return ((global::System.DateTime?)(this["LastAdTime"])); }
            set { this["LastAdTime"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsAutoUpdate {
            get { return ((bool)(this["IsAutoUpdate"])); }
            set { this["IsAutoUpdate"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Trial")]
        public global::ZALNETRO.Infrastructure.Data.LicenseMode CL {
            get { return ((global::ZALNETRO.Infrastructure.Data.LicenseMode)(this["CL"])); }
            set { this["CL"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLT {
            get { return ((bool)(this["IsLT"])); }
            set { this["IsLT"] = value; }
        }
    }
}

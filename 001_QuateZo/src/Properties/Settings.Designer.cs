namespace QuateZo.Properties {
    /// <summary>User settings of the installer (user.config): which journey runs and how it went.</summary>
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
        public bool IsInstallationRequested {
            get { return ((bool)(this["IsInstallationRequested"])); }
            set { this["IsInstallationRequested"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSoftwareInstanceRunning {
            get { return ((bool)(this["IsSoftwareInstanceRunning"])); }
            set { this["IsSoftwareInstanceRunning"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUpdateRequested {
            get { return ((bool)(this["IsUpdateRequested"])); }
            set { this["IsUpdateRequested"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InstallationHasFailed {
            get { return ((bool)(this["InstallationHasFailed"])); }
            set { this["InstallationHasFailed"] = value; }
        }
    }
}

namespace ELDETEC.Integrations.ResearchAndLearning.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://research.tax.example/")]
        public global::System.Uri ResearchBaseUrl {
            get {
                return ((global::System.Uri)(this["ResearchBaseUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://research.tax.example/smartcharts/")]
        public global::System.Uri SmartChartsUrl {
            get {
                return ((global::System.Uri)(this["SmartChartsUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8750/oneid/")]
        public global::System.Uri OneIdUrl {
            get {
                return ((global::System.Uri)(this["OneIdUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://research.tax.example/Research_Register.asmx")]
        public global::System.Uri ResearchUsageTrackerUrl {
            get {
                return ((global::System.Uri)(this["ResearchUsageTrackerUrl"]));
            }
        }
    }
}

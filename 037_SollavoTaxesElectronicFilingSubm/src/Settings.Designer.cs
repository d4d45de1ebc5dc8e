namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Control\\MeF\\Packager\\Plugins\\")]
        public string PluginDir {
            get {
                return ((string)(this["PluginDir"]));
            }
            set {
                this["PluginDir"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Control\\MeF\\Packager\\Schemas\\manifest\\")]
        public string ManifestSchemasDir {
            get {
                return ((string)(this["ManifestSchemasDir"]));
            }
            set {
                this["ManifestSchemasDir"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Control\\MeF\\Packager\\Schemas\\efile\\")]
        public string EfileSchemasDir {
            get {
                return ((string)(this["EfileSchemasDir"]));
            }
            set {
                this["EfileSchemasDir"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("D:\\TELROLIX13")]
        public string DebugTELROLIXPath {
            get {
                return ((string)(this["DebugTELROLIXPath"]));
            }
            set {
                this["DebugTELROLIXPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Control\\MeF\\Packager\\Schemas\\")]
        public string SchemaDir {
            get {
                return ((string)(this["SchemaDir"]));
            }
            set {
                this["SchemaDir"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Submission.Manifest.xslt")]
        public string Fed2014SchemaUpdateTransformFileName {
            get {
                return ((string)(this["Fed2014SchemaUpdateTransformFileName"]));
            }
            set {
                this["Fed2014SchemaUpdateTransformFileName"] = value;
            }
        }
    }
}

namespace AssinaSeldetiaWEBCore.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0" +
        ".0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:56754/WSAssinaSeldeTia/ServicoAssinaSeldeTia.asmx")]
        public string AssinaSeldetiaWEBCore_localhost_ServicoAssinaSeldeTia {
            get {
                return ((string)(this["AssinaSeldetiaWEBCore_localhost_ServicoAssinaSeldeTia"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://appserver.example:8080/WSAssinaSeldeTia/ServicoAssinaSeldeTia.asmx")]
        public string AssinaSeldetiaWEBCore_servidorsline_ServicoAssinaSeldeTia {
            get {
                return ((string)(this["AssinaSeldetiaWEBCore_servidorsline_ServicoAssinaSeldeTia"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.results.example/WSAssinaSeldeTia/ServicoAssinaSeldeTia.asmx")]
        public string AssinaSeldetiaWEBCore_webreference_ServicoAssinaSeldeTia {
            get {
                return ((string)(this["AssinaSeldetiaWEBCore_webreference_ServicoAssinaSeldeTia"]));
            }
        }
    }
}

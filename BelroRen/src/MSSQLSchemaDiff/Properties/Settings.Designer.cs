namespace BelroRen.MSSQLSchemaDiff.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormMain_Width {
            get {
                return ((int)(this["FormMain_Width"]));
            }
            set {
                this["FormMain_Width"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormMain_Height {
            get {
                return ((int)(this["FormMain_Height"]));
            }
            set {
                this["FormMain_Height"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormMain_SplitterDistance {
            get {
                return ((int)(this["FormMain_SplitterDistance"]));
            }
            set {
                this["FormMain_SplitterDistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ColumnWidth_PropertyName {
            get {
                return ((int)(this["ColumnWidth_PropertyName"]));
            }
            set {
                this["ColumnWidth_PropertyName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ColumnWidth_PropertyValueLeft {
            get {
                return ((int)(this["ColumnWidth_PropertyValueLeft"]));
            }
            set {
                this["ColumnWidth_PropertyValueLeft"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ColumnWidth_PropertyValueRight {
            get {
                return ((int)(this["ColumnWidth_PropertyValueRight"]));
            }
            set {
                this["ColumnWidth_PropertyValueRight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormViewer_Width {
            get {
                return ((int)(this["FormViewer_Width"]));
            }
            set {
                this["FormViewer_Width"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormViewer_Height {
            get {
                return ((int)(this["FormViewer_Height"]));
            }
            set {
                this["FormViewer_Height"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_LeftConnectionString {
            get {
                return ((string)(this["Options_LeftConnectionString"]));
            }
            set {
                this["Options_LeftConnectionString"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_RightConnectionString {
            get {
                return ((string)(this["Options_RightConnectionString"]));
            }
            set {
                this["Options_RightConnectionString"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareTables {
            get {
                return ((string)(this["Options_CompareTables"]));
            }
            set {
                this["Options_CompareTables"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareColumns {
            get {
                return ((string)(this["Options_CompareColumns"]));
            }
            set {
                this["Options_CompareColumns"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareIndexes {
            get {
                return ((string)(this["Options_CompareIndexes"]));
            }
            set {
                this["Options_CompareIndexes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareKeys {
            get {
                return ((string)(this["Options_CompareKeys"]));
            }
            set {
                this["Options_CompareKeys"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareTriggers {
            get {
                return ((string)(this["Options_CompareTriggers"]));
            }
            set {
                this["Options_CompareTriggers"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareConstraints {
            get {
                return ((string)(this["Options_CompareConstraints"]));
            }
            set {
                this["Options_CompareConstraints"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareViews {
            get {
                return ((string)(this["Options_CompareViews"]));
            }
            set {
                this["Options_CompareViews"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareSynonyms {
            get {
                return ((string)(this["Options_CompareSynonyms"]));
            }
            set {
                this["Options_CompareSynonyms"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareProgrammability {
            get {
                return ((string)(this["Options_CompareProgrammability"]));
            }
            set {
                this["Options_CompareProgrammability"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareStoredProcedures {
            get {
                return ((string)(this["Options_CompareStoredProcedures"]));
            }
            set {
                this["Options_CompareStoredProcedures"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareFunctions {
            get {
                return ((string)(this["Options_CompareFunctions"]));
            }
            set {
                this["Options_CompareFunctions"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareSecurity {
            get {
                return ((string)(this["Options_CompareSecurity"]));
            }
            set {
                this["Options_CompareSecurity"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareUsers {
            get {
                return ((string)(this["Options_CompareUsers"]));
            }
            set {
                this["Options_CompareUsers"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareRoles {
            get {
                return ((string)(this["Options_CompareRoles"]));
            }
            set {
                this["Options_CompareRoles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_CompareDatabase {
            get {
                return ((string)(this["Options_CompareDatabase"]));
            }
            set {
                this["Options_CompareDatabase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_IgnoreOrdinalValue {
            get {
                return ((string)(this["Options_IgnoreOrdinalValue"]));
            }
            set {
                this["Options_IgnoreOrdinalValue"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_IgnoreWithNoMerge {
            get {
                return ((string)(this["Options_IgnoreWithNoMerge"]));
            }
            set {
                this["Options_IgnoreWithNoMerge"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_IgnoreCollation {
            get {
                return ((string)(this["Options_IgnoreCollation"]));
            }
            set {
                this["Options_IgnoreCollation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options_IgnoreAnsiPadding {
            get {
                return ((string)(this["Options_IgnoreAnsiPadding"]));
            }
            set {
                this["Options_IgnoreAnsiPadding"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer1 {
            get {
                return ((string)(this["LeftPriorServer1"]));
            }
            set {
                this["LeftPriorServer1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer2 {
            get {
                return ((string)(this["LeftPriorServer2"]));
            }
            set {
                this["LeftPriorServer2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer3 {
            get {
                return ((string)(this["LeftPriorServer3"]));
            }
            set {
                this["LeftPriorServer3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer4 {
            get {
                return ((string)(this["LeftPriorServer4"]));
            }
            set {
                this["LeftPriorServer4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer5 {
            get {
                return ((string)(this["LeftPriorServer5"]));
            }
            set {
                this["LeftPriorServer5"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer6 {
            get {
                return ((string)(this["LeftPriorServer6"]));
            }
            set {
                this["LeftPriorServer6"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftPriorServer7 {
            get {
                return ((string)(this["LeftPriorServer7"]));
            }
            set {
                this["LeftPriorServer7"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer1 {
            get {
                return ((string)(this["RightPriorServer1"]));
            }
            set {
                this["RightPriorServer1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer2 {
            get {
                return ((string)(this["RightPriorServer2"]));
            }
            set {
                this["RightPriorServer2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer3 {
            get {
                return ((string)(this["RightPriorServer3"]));
            }
            set {
                this["RightPriorServer3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer4 {
            get {
                return ((string)(this["RightPriorServer4"]));
            }
            set {
                this["RightPriorServer4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer5 {
            get {
                return ((string)(this["RightPriorServer5"]));
            }
            set {
                this["RightPriorServer5"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer6 {
            get {
                return ((string)(this["RightPriorServer6"]));
            }
            set {
                this["RightPriorServer6"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightPriorServer7 {
            get {
                return ((string)(this["RightPriorServer7"]));
            }
            set {
                this["RightPriorServer7"] = value;
            }
        }
    }
}

namespace BralaTro.Workflow.Designer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost")]
        public string SharePointUrl {
            get {
                return ((string)(this["SharePointUrl"]));
            }
            set {
                this["SharePointUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Projects\\desktopWeb\\BralaTro\\Images\\")]
        public string ToolboxImagesPath {
            get {
                return ((string)(this["ToolboxImagesPath"]));
            }
            set {
                this["ToolboxImagesPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Projects\\desktopWeb\\BralaTro\\Common\\WorkflowDesigner\\ExpressionActivities\\")]
        public string WorkflowPath {
            get {
                return ((string)(this["WorkflowPath"]));
            }
            set {
                this["WorkflowPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<ExpressionMap>\r\n\t<ModelItem path=\"Assign\" builderType=\"MenuItemsBuilder\" itemsProviderType=\"VariableItemsProvider\" converterType=\"StringExpressionTypeConverter\"/><ModelItem path=\"ModelItem.Url\" converterType=\"StringExpressionTypeConverter\" builderType=\"SimpleBuilder\" itemsProviderType=\"\"/><ModelItem path=\"ModelItem.NetworkCredential\" builderType=\"MenuItemsBuilder\" itemsProviderType=\"VariableItemsProvider\" converterType=\"StringExpressionTypeConverter\"/><ModelItem path=\"ModelItem.Handle\" builderType=\"MenuItemsBuilder\" itemsProviderType=\"VariableItemsProvider\" converterType=\"StringExpressionTypeConverter\"/>\r\n\t<ModelItem path=\"ModelItem.ListTitle\" converterType=\"QuotedValueExpressionTypeConverter\" builderType=\"MenuItemsBuilder\" itemsProviderType=\"SharePointListItems\"/>\r\n\t<ModelItem path=\"ModelItem.LibraryTitle\" converterType=\"QuotedValueExpressionTypeConverter\" builderType=\"MenuItemsBuilder\" itemsProviderType=\"SharePointListItems\"/>\r\n\t<ModelItem path=\"ModelItem.FieldRef\" converterType=\"QuotedValueExpressionTypeConverter\" builderType=\"NameValueFormBuilder\"   itemsProviderType=\"SPFieldsItemsProvider\"/>\r\n\t<ModelItem path=\"ModelItem.Value\" converterType=\"QuotedValueExpressionTypeConverter\" builderType=\"SimpleBuilder\" itemsProviderType=\"\"/> <ModelItem path=\"ModelItem.DocumentName\" converterType=\"QuotedValueExpressionTypeConverter\" builderType=\"SimpleBuilder\" itemsProviderType=\"\"/>\r\n\t<ModelItem path=\"ModelItem.Reference\" converterType=\"QuotedValueExpressionTypeConverter\" builderType=\"NameValueFormBuilder\"  itemsProviderType=\"ReferenceItemsProvider\"/>\r\n\t<ModelItem path=\"ModelItem.FieldValues\" converterType=\"SharePointExpressionTypeConverter\" builderType=\"NameValueFormBuilder\"  itemsProviderType=\"SPFieldsItemsProvider\"/>\r\n\t<ModelItem path=\"ModelItem.NamedRange\"  builderType=\"MenuItemsBuilder\" itemsProviderType=\"TestViewItemsProvider\" converterType=\"QuotedValueExpressionTypeConverter\"/>\r\n\t<ModelItem path=\"ModelItem.ArgColor\"  builderType=\"MenuItemsBuilder\" itemsProviderType=\"ColorItemsProvider\" converterType=\"QuotedValueExpressionTypeConverter\" />\r\n\t\r\n</ExpressionMap>\r\n")]
        public string ExpressionEditor {
            get {
                return ((string)(this["ExpressionEditor"]));
            }
            set {
                this["ExpressionEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Projects\\desktopWeb\\BralaTro\\Extensions")]
        public string ExtensionsPath {
            get {
                return ((string)(this["ExtensionsPath"]));
            }
            set {
                this["ExtensionsPath"] = value;
            }
        }
    }
}

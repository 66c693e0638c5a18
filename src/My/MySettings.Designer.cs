namespace FilesGen.My
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    sealed partial class MySettings : System.Configuration.ApplicationSettingsBase
    {
        
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MySettings()
        {
        }
        
        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}

namespace FilesGen.My
{
    /// <summary>
    /// MyApplication side of My.Application
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ConsoleApplicationBase
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public MyApplication() : base()
        {
        }
    }
}

using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
    /// <summary>
    /// Tools / Options / UnrealScript / Debugging page. The debugger reads it once a session sends
    /// its first log line.
    /// </summary>
    [ComVisible(true)]
    [Guid("3C8E5A17-9F2D-4B46-A1E3-7D6C5B4A3F29")]
    public class OptionsPageDebugging : DialogPage
    {
        [
          Category("Debugging"),
          Description("Break into the debugger when a script accesses None."),
          DisplayName("Halt on script accessed None"),
          DefaultValue(false),
        ]
        public bool HaltOnScriptAccessedNone
        {
            get;
            set;
        }
    }
}

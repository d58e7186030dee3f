/*
 * Declares the Advanced options page as a Visual Studio DialogPage with two boolean settings, one
 * under Language and one under Editor, both off until the user turns them on.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
    /// <summary>
    /// Text Editor / UnrealScript / Advanced page. Read by the colorable lexer and the view filter.
    /// </summary>
    [ComVisible(true)]
    [Guid("A3B5D1E7-2F4C-4E8A-B06D-9C1F7E2A5B38")]
    public class AdvancedOptions : DialogPage
    {
        /// <summary>
        /// DefaultValue only tells the property grid which value to show unbolded and to reset to;
        /// the value itself starts false because a bool auto-property does.
        /// </summary>
        [
          Category("Language"),
          Description("Lex '..' as one operator."),
          DisplayName("Supports the .. operator"),
          DefaultValue(false),
        ]
        public bool SupportsDotDotOperator
        {
            get;
            set;
        }

        [
          Category("Editor"),
          Description("When tabs are kept, a tab typed after text on a line inserts spaces."),
          DisplayName("Avoid hard tabs within text"),
          DefaultValue(false),
        ]
        public bool AvoidHardTabsWithinText
        {
            get;
            set;
        }
    }
}

using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
    /// <summary>
    /// Text Editor / UnrealScript / Formatting / General page. Read by the view filter (format on
    /// ';' and '}') and the source's reformatting.
    /// </summary>
    [ComVisible(true)]
    [Guid("0D7E4B29-6A1C-4F35-8E92-B4C3A5D6E7F1")]
    public class FormattingGeneralOptions : DialogPage
    {
        public FormattingGeneralOptions()
        {
            AutoFormatOnSemi = true;
            AutoFormatOnCloseBrace = true;
        }

        [
          Category("General"),
          Description("Turns on the experimental formatter. The options below act only while it is on."),
          DisplayName("Enable experimental formatting"),
          DefaultValue(false),
        ]
        public bool Experimental
        {
            get;
            set;
        }

        [
          Category("Automatically format"),
          Description("Format the statement when ';' is typed."),
          DisplayName("Automatically format completed statement on ;"),
          DefaultValue(true),
        ]
        public bool AutoFormatOnSemi
        {
            get;
            set;
        }

        [
          Category("Automatically format"),
          Description("Format the block when '}' is typed."),
          DisplayName("Automatically format completed block on }"),
          DefaultValue(true),
        ]
        public bool AutoFormatOnCloseBrace
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Text Editor / UnrealScript / Formatting / Indentation page; the package registers it, and no
    /// setting of it is read.
    /// </summary>
    [ComVisible(true)]
    [Guid("6F2A8C41-3B7D-4E19-A5C6-D8E9F0A1B2C3")]
    public class FormattingIndentationOptions : DialogPage
    {
    }

    /// <summary>
    /// Text Editor / UnrealScript / Formatting / NewLines page; the package registers it, and no
    /// setting of it is read.
    /// </summary>
    [ComVisible(true)]
    [Guid("9B4E1D73-5C2A-4F86-B7D8-E1F2A3B4C5D6")]
    public class FormattingNewLinesOptions : DialogPage
    {
    }

    /// <summary>
    /// Text Editor / UnrealScript / Formatting / Spacing page; the package registers it, and no
    /// setting of it is read.
    /// </summary>
    [ComVisible(true)]
    [Guid("C2D5F8A1-7E3B-4A69-9D0C-F1E2D3C4B5A6")]
    public class FormattingSpacingOptions : DialogPage
    {
    }

    /// <summary>
    /// Text Editor / UnrealScript / Formatting / Wrapping page; the package registers it, and no
    /// setting of it is read.
    /// </summary>
    [ComVisible(true)]
    [Guid("E4A7B2C9-1D8F-4B35-8C6E-A9B0C1D2E3F4")]
    public class FormattingWrappingOptions : DialogPage
    {
    }
}

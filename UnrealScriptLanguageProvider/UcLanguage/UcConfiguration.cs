/*
 * Describes UnrealScript to the ANTLR-based Visual Studio language package: its display name, the
 * comment delimiters used by comment commands, and fixed capability flags read through overridden
 * properties. The constructor registers nine extra token colors through the inherited CreateColor
 * helper and keeps each result in a read-only property. Other language components can read these
 * properties to color documentation comments, Doxygen commands, user-defined type names and
 * preprocessor macros.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Drawing;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    public class UcConfiguration : Antlr.VisualStudio.Package.AntlrConfiguration
    {
        /// <summary>
        /// The instance is static, so every configuration returns the same object from CommentInfo.
        /// UseLineComments makes comment-selection commands prefix each line with "//" instead of
        /// wrapping the selection in the block delimiters.
        /// </summary>
        private static Microsoft.VisualStudio.Package.CommentInfo _commentInfo = new Microsoft.VisualStudio.Package.CommentInfo
        {
            BlockStart = "/*",
            BlockEnd = "*/",
            LineStart = "//",
            UseLineComments = true
        };

        public override string Name
        {
            get
            {
                return "UnrealScript";
            }
        }

        /// <summary>
        /// Returns true because UnrealScript keywords and identifiers are case-insensitive. The
        /// base grammar support can then match lookahead tokens without regard to case.
        /// </summary>
        public override bool CaseInsensitiveLookahead
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// These capability flags are constants, so each feature is always reported as supported,
        /// whatever the state of the project or package.
        /// </summary>
        public override bool SupportsPreParsing
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsSymbolBrowsingTools
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsDebugging
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The color properties are assigned only in the constructor. Callers read them afterwards
        /// and cannot replace them.
        /// </summary>
        public Microsoft.VisualStudio.Package.TokenColor DocCommentColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor DocCommandColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor DocCommandErrorColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor UserTypeClassColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor UserTypeStateColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor UserTypeStructColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor UserTypeEnumColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor UserTypeInterfaceColor { get; private set; }

        public Microsoft.VisualStudio.Package.TokenColor PreprocessorColor { get; private set; }

        public override Microsoft.VisualStudio.Package.CommentInfo CommentInfo
        {
            get
            {
                return _commentInfo;
            }
        }

        public UcConfiguration()
        {
            #region Custom Colors

            // This overload takes a palette index and an explicit Color for both foreground and
            // background. Color.Empty leaves the background with only its palette index.
            this.DocCommentColor = CreateColor("DocComment", "Comment (Documentation)",
                COLORINDEX.CI_DARKGREEN, Color.Teal,
                COLORINDEX.CI_USERTEXT_BK, Color.Empty);
            this.DocCommandColor = CreateColor("DocCommand", "Doxygen Command",
                COLORINDEX.CI_DARKGRAY, COLORINDEX.CI_USERTEXT_BK);
            // Two extra boolean flags are passed here, unlike the DocCommand entry above.
            this.DocCommandErrorColor = CreateColor("DocCommandInvalid", "Doxygen Command (Invalid)",
                COLORINDEX.CI_MAROON, COLORINDEX.CI_USERTEXT_BK, true, false);

            // All five user-type entries share the same foreground and background defaults. Each
            // has its own name, so classes, states, structs, enums and interfaces start out
            // looking alike but can be recolored separately.
            this.UserTypeClassColor = CreateColor("UcUserTypesClass", "UnrealScript User Types (Class)",
                COLORINDEX.CI_BLUE, Color.FromArgb(0x2B, 0x91, 0xAF), COLORINDEX.CI_USERTEXT_BK, Color.Empty);
            this.UserTypeStateColor = CreateColor("UcUserTypesState", "UnrealScript User Types (State)",
                COLORINDEX.CI_BLUE, Color.FromArgb(0x2B, 0x91, 0xAF), COLORINDEX.CI_USERTEXT_BK, Color.Empty);
            this.UserTypeStructColor = CreateColor("UcUserTypesStruct", "UnrealScript User Types (Struct)",
                COLORINDEX.CI_BLUE, Color.FromArgb(0x2B, 0x91, 0xAF), COLORINDEX.CI_USERTEXT_BK, Color.Empty);
            this.UserTypeEnumColor = CreateColor("UcUserTypesEnum", "UnrealScript User Types (Enum)",
                COLORINDEX.CI_BLUE, Color.FromArgb(0x2B, 0x91, 0xAF), COLORINDEX.CI_USERTEXT_BK, Color.Empty);
            this.UserTypeInterfaceColor = CreateColor("UcUserTypesInterface", "UnrealScript User Types (Interface)",
                COLORINDEX.CI_BLUE, Color.FromArgb(0x2B, 0x91, 0xAF), COLORINDEX.CI_USERTEXT_BK, Color.Empty);

            // Preprocessor macros default to the system plain-text colors, so they look like
            // ordinary text until the user changes the entry.
            this.PreprocessorColor = CreateColor("UcPpMacro", "UnrealScript Preprocessor Macro",
                COLORINDEX.CI_SYSPLAINTEXT_FG, COLORINDEX.CI_SYSPLAINTEXT_BK);

            #endregion
        }
    }
}

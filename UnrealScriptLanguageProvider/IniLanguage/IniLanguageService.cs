namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using System.Runtime.InteropServices;

    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// The language service for configuration and localization files (.ini, .int, .deu, ...):
    /// colouring, sections and keys in the navigation bar, and a region per section.
    /// </summary>
    [ComVisible(true)]
    [Guid("BD2FC8AE-BF0A-40D7-B472-0E940E334218")]
    public class IniLanguageService : AntlrLanguageService {
        private IniConfiguration _configuration = new IniConfiguration();

        /// <summary>
        /// Gets the configuration whose colours the scanner copies when it is built.
        /// </summary>
        public override AntlrConfiguration Configuration {
            get { return this._configuration; }
        }

        /// <summary>
        /// Gets the name under which the language is registered.
        /// </summary>
        public override string Name {
            get { return "Properties"; }
        }

        public override Source CreateSource(IVsTextLines buffer) {
            return new IniSource(this, buffer, this.GetColorizer(buffer));
        }

        public override Colorizer GetColorizer(IVsTextLines buffer) {
            return new IniColorizer(this, buffer, this.GetScanner(buffer));
        }

        public override IScanner GetScanner(IVsTextLines buffer) {
            return new IniColorizerScanner(this, buffer);
        }

        public override AuthoringScope CreateAuthoringScope(AntlrSource source, ParseRequest request) {
            return new IniAuthoringScope(this, source as IniSource);
        }

        public override ViewFilter CreateViewFilter(CodeWindowManager mgr, IVsTextView newView) {
            return new IniViewFilter(mgr, newView);
        }

        public override TypeAndMemberDropdownBars CreateDropDownHelper(IVsTextView forView) {
            return new IniDropdownBars(this);
        }

        protected override ILexer CreateLexer(ICharStream text, IAntlrErrorHandler errorHandler) {
            return new IniGrammarLexer(text, errorHandler);
        }

        protected override IParser CreateParser(ITokenStream input, IAntlrErrorHandler errorHandler) {
            return new IniGrammarParser(input, errorHandler);
        }
    }
}

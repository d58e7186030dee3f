namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using Antlr.Runtime;
    using Antlr.Runtime.Tree;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// Implementation of Source for configuration files.
    /// </summary>
    public class IniSource : AntlrSource {
        public IniSource(AntlrLanguageService service, IVsTextLines textLines, Colorizer colorizer)
            : base(service, textLines, colorizer) {
        }

        /// <summary>
        /// Gets or sets the tree of the last background parse.
        /// </summary>
        internal IAstRuleReturnScope<CommonTree> ParseResult { get; set; }
    }
}

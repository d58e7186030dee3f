namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// A class which represents the external authoring scope of a set of files.
    /// </summary>
    public class IniAuthoringScope : AntlrAuthoringScope {

        /// <summary>
        /// Initializes a new instance of the <see cref="IniAuthoringScope"/> class.
        /// </summary>
        /// <param name="languageService">The language service to which the source is related.</param>
        /// <param name="source">The source that declares the declarations.</param>
        public IniAuthoringScope(IniLanguageService languageService, IniSource source) {
            // Both arguments are stored as given, with no null check. Neither is read anywhere
            // else in this class.
            this.Language = languageService;
            this.Source = source;
        }

        private IniLanguageService Language { get; set; }
        private IniSource Source { get; set; }
    }
}

using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A parser the language service drives: it is initialized for one request, then parses the
    /// request's text, or pre-parses a file of the project.
    /// </summary>
    public interface IParser
    {
        IAntlrErrorHandler ErrorHandler { get; set; }

        void Initialize(AntlrLanguageService languageService, ParseRequest request);

        bool Parse(AntlrLanguageService languageService, ParseRequest request);

        bool PreParse(AntlrLanguageService languageService, string path);
    }
}

using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Collects the errors of a lexer, preprocessor and parser. Line is 1-based as ANTLR counts it,
    /// column is 0-based.
    /// </summary>
    public interface IAntlrErrorHandler
    {
        void AddError(string message, int line, int column, int length, Severity severity, bool preprocessor);
    }
}

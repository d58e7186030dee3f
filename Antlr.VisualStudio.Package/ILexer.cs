using Antlr.Runtime;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A token source whose errors go to an error handler.
    /// </summary>
    public interface ILexer : ITokenSource
    {
        IAntlrErrorHandler ErrorHandler { get; }
    }
}

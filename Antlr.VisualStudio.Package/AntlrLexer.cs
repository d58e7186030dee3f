using Antlr.Runtime;
using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// An ANTLR lexer whose recognition errors go to the error handler, and which can serve as a
    /// colorizer scanner: GetNext gives one token at a time with its offsets, and ScannerState is
    /// the state the editor keeps between lines.
    /// </summary>
    public abstract class AntlrLexer : Lexer, ILexer
    {
        protected AntlrLexer()
        {
        }

        protected AntlrLexer(ICharStream input, RecognizerSharedState state)
            : base(input, state)
        {
        }

        public IAntlrErrorHandler ErrorHandler { get; set; }

        public int ScannerState { get; set; }

        /// <summary>
        /// Returns the type of the next token (EndOfFile at the end), with the offsets of its first
        /// and last character.
        /// </summary>
        public virtual int GetNext(out int start, out int end)
        {
            IToken token = NextToken();
            start = token.StartIndex;
            end = token.StopIndex;
            return token.Type;
        }

        public override void DisplayRecognitionError(string[] tokenNames, RecognitionException e)
        {
            if (ErrorHandler == null)
            {
                base.DisplayRecognitionError(tokenNames, e);
                return;
            }
            ErrorHandler.AddError(GetErrorMessage(e, tokenNames), e.Line, e.CharPositionInLine, 1, Severity.Error, false);
        }
    }
}

using System;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// The parser's lexer. It is the colorizer's lexer of the same vocabulary, with whitespace,
    /// newlines and comments put on the hidden channel so that the parser skips them, directives
    /// named without their backquote for the preprocessor, and its recognition errors going to the
    /// error handler.
    /// </summary>
    public class UcGrammarLexer : UcColorableLexer, ILexer
    {
        public UcGrammarLexer(ICharStream input)
            : this(input, null)
        {
        }

        public UcGrammarLexer(ICharStream input, IAntlrErrorHandler errorHandler)
            : base(input)
        {
            ErrorHandler = errorHandler;
        }

        public IAntlrErrorHandler ErrorHandler { get; private set; }

        public override IToken NextToken()
        {
            IToken token = base.NextToken();
            switch (token.Type)
            {
            case WS:
            case NEWLINE:
            case COMMENT:
            case DOC_COMMENT:
            case LINE_COMMENT:
                token.Channel = TokenChannels.Hidden;
                break;

            case DIRECTIVE:
                // The preprocessor reads a directive or macro call by its name alone: "`define"
                // and "`{define}" are both "define".
                string name = token.Text.TrimStart('`');
                if (name.StartsWith("{", StringComparison.Ordinal) && name.EndsWith("}", StringComparison.Ordinal))
                    name = name.Substring(1, name.Length - 2);
                token.Text = name;
                break;
            }

            return token;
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

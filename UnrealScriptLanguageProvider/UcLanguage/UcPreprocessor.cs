/*
 * A token source that sits between the UnrealScript lexer and the parser. PreprocessorState reads
 * the tokens, starting from the implicit global includes. Each token it yields is copied with the
 * position of the state's last source position and a fresh consecutive index. Adjacent IDENTIFIER
 * tokens on the same channel are merged into one token by looking one token ahead. A token read
 * too early is held in _peekToken, older lookaheads wait in _pendingTokens, and NextToken serves
 * them before asking the state again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    internal class UcPreprocessor : ITokenSource
    {
        /// <summary>
        /// Runs of preprocessed code are carried as IDENTIFIER tokens, which is why only this type
        /// is merged.
        /// </summary>
        private const int PreprocessedCodeTokenType = UcGrammarParser.IDENTIFIER;

        private readonly ITokenSource _source;
        private readonly PreprocessorState _state;
        private readonly IAntlrErrorHandler _errorHandler;
        private int _tokenIndex;
        private IToken _peekToken;
        /// <summary>
        /// Holds lookahead tokens displaced by a newer lookahead; they are popped back into
        /// _peekToken one at a time.
        /// </summary>
        private readonly Stack<IToken> _pendingTokens = new Stack<IToken>();

        public UcPreprocessor(ITokenSource source)
            : this(source, null)
        {
        }

        public UcPreprocessor(ITokenSource source, IAntlrErrorHandler errorHandler)
        {
            _source = source;
            _errorHandler = errorHandler;
            _state = new PreprocessorState(source, _errorHandler);

            // UnrealScript implicitly includes these files in every script file
            _state.IncludeFile("nFringeGlobals.uci", default(TextSpan));
            _state.IncludeFile("Globals.uci", default(TextSpan));

            // Without an existing file for SourceName, only the two implicit includes above are
            // read.
            if (!string.IsNullOrEmpty(source.SourceName) && File.Exists(source.SourceName))
            {
                string sourceDirectory = Path.GetDirectoryName(source.SourceName);
                string sourceDirectoryName = Path.GetFileName(sourceDirectory);
                if (!string.IsNullOrEmpty(sourceDirectory) && string.Equals(sourceDirectoryName, "classes", StringComparison.OrdinalIgnoreCase))
                {
                    // UnrealScript also implicitly includes Globals.uci from the parent directory for packages stored in
                    // a directory named "Classes".
                    string globalsUciPath = "..\\Globals.uci";
                    // The existence check resolves the path against the source directory, but
                    // IncludeFile receives the relative path unchanged.
                    if (File.Exists(Path.Combine(sourceDirectory, globalsUciPath)))
                        _state.IncludeFile(globalsUciPath, default(TextSpan));
                }
            }
        }

        public IToken NextToken()
        {
            IToken token;
            if (_peekToken != null)
            {
                token = _peekToken;
                _peekToken = _pendingTokens.Count > 0 ? _pendingTokens.Pop() : null;
            }
            else
            {
                token = _state.NextToken();

                PreprocessorState.SourcePosition position = _state.Position.LastOrDefault();
                IToken currentToken = position.CurrentToken;
                int line = 0;
                int charPositionInLine = -1;
                int startIndex = 0;
                int stopIndex = 0;
                int tokenIndex = _tokenIndex++;
                if (currentToken != null)
                {
                    line = currentToken.Line;
                    charPositionInLine = currentToken.CharPositionInLine;
                    startIndex = currentToken.StartIndex;
                    stopIndex = currentToken.StopIndex;
                }
                token = new CommonToken(token)
                {
                    Line = line,
                    CharPositionInLine = charPositionInLine,
                    StartIndex = startIndex,
                    StopIndex = stopIndex,
                    TokenIndex = tokenIndex
                };
            }

            // Merging recurses: the call below has already merged everything after next. For
            // example, same-channel identifiers "a", "b" and "c" become one token "abc" that keeps
            // the position fields of "a".
            if (token.Type == PreprocessedCodeTokenType)
            {
                // combine adjacent runs into a single token
                IToken next = NextToken();
                if (next.Type == PreprocessedCodeTokenType && next.Channel == token.Channel)
                {
                    // Gives back one token index because next is folded into token instead of
                    // being returned.
                    _tokenIndex--;
                    token = new CommonToken(token) { Text = token.Text + next.Text };
                }
                else
                {
                    // next must be returned before the lookahead the recursive call left behind,
                    // so that older lookahead is pushed and next takes its place.
                    if (_peekToken != null)
                        _pendingTokens.Push(_peekToken);
                    _peekToken = next;
                }
            }

            return token;
        }

        public string SourceName
        {
            get
            {
                return _source.SourceName;
            }
        }

        public string[] TokenNames
        {
            get
            {
                return _source.TokenNames;
            }
        }
    }
}

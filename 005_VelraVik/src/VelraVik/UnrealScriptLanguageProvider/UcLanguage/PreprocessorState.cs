/*
 * Sits between a lexer's token stream and its consumer and carries out UnrealScript backtick
 * directives: macro definition and expansion, conditional blocks, includes and defined-checks.
 * NextToken is the single entry point. It drains a stack of pushed token queues (included files,
 * macro bodies, synthetic tokens) before reading the underlying source, and hands directive
 * keywords to handlers that read their operands back through NextToken. Handlers share a symbol
 * table whose definitions are stamped with include-stack positions, a stack of active/inactive
 * conditional flags, and a position stack kept in step with the queue stack. Tokens in inactive
 * blocks are still returned, moved to the preprocessor channel. Lexed include files are cached in
 * a static dictionary shared by all instances.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TextManager.Interop;
    using Pimp.VisualStudio.Utility;
    using ErrorHandler = Microsoft.VisualStudio.ErrorHandler;
    using SysEnv = System.Environment;

    internal class PreprocessorState
    {
        /// <summary>
        /// One level of the include stack: the file being read at that level and the last token
        /// taken from it, which stays null until the first token at that level is read.
        /// </summary>
        public struct SourcePosition
        {
            public readonly string FileName;
            public readonly IToken CurrentToken;

            public SourcePosition(
                string fileName,
                IToken currentToken)
            {
                this.FileName = fileName;
                this.CurrentToken = currentToken;
            }
        }

        /// <summary>
        /// Orders two include-stack snapshots in reading order. This is how a definition's recorded
        /// position is checked as lying before or after the current read position.
        /// </summary>
        private sealed class IncludeStackPositionComparer : Comparer<IEnumerable<SourcePosition>>
        {
            private static readonly IncludeStackPositionComparer _default = new IncludeStackPositionComparer();

            public static IncludeStackPositionComparer Default
            {
                get { return _default; }
            }

            public override int Compare(IEnumerable<SourcePosition> x, IEnumerable<SourcePosition> y)
            {
                // Stacks enumerate top first, so reversing compares the outermost file first and
                // then each nested include or expansion inward.
                using (var xStackPos = x.Reverse().GetEnumerator())
                using (var yStackPos = y.Reverse().GetEnumerator())
                {
                    while (true)
                    {
                        bool xGot = xStackPos.MoveNext();
                        bool yGot = yStackPos.MoveNext();
                        if (!xGot && !yGot)
                            return 0;

                        // When one snapshot is a prefix of the other, the shorter one sorts first,
                        // so a position inside an include comes after the include site itself.
                        if (!xGot)
                            return -1;

                        if (!yGot)
                            return 1;

                        SourcePosition x1 = xStackPos.Current;
                        SourcePosition y1 = yStackPos.Current;
                        // A level with no token read yet counts as -1, which places it before any
                        // real token at that level.
                        int xPos = x1.CurrentToken != null ? x1.CurrentToken.StartIndex : -1;
                        int yPos = y1.CurrentToken != null ? y1.CurrentToken.StartIndex : -1;
                        // Example: a definition at main-file index 100 against a current position
                        // of main index 120 inside an include at index 5 gives 100 - 120 = -20, so
                        // the definition comes first. If the main indices were equal, the include
                        // levels would decide.
                        int cmp = xPos - yPos;
                        if (cmp != 0)
                            return cmp;
                    }
                }
            }
        }

        /// <summary>
        /// Token type numbers compared against Type values produced by UcGrammarLexer. They have to
        /// match that lexer's token numbering, or every directive, paren and comma check below
        /// misfires.
        /// </summary>
        private const int UcNewline = 6;
        private const int UcComma = 62;
        private const int UcPreprocessorKeyword = 69;
        private const int UcLeftParen = 92;
        private const int UcPreprocessorTokenChannel = 99;
        private const int UcPreprocessorEol = 101;
        private const int UcRightCurly = 110;
        private const int UcRightParen = 113;
        private const int UcSemicolon = 117;
        private const int UcQuotedString = 120;
        private const int UcWhiteSpace = 176;

        /// <summary>
        /// File names put on the position stack for synthetic queues: the first for tokens the
        /// preprocessor injects itself, the second for macro expansions.
        /// </summary>
        private static readonly string InternalIncludeFilename = "NFRINGE_INTERNAL";
        private static readonly string UnknownIncludeFilename = "MACRO_EXPANSION";

        /// <summary>
        /// Token arrays of included files keyed by full path. The dictionary is static, so every
        /// instance shares it, and every access locks on it.
        /// </summary>
        private static Dictionary<string, IToken[]> _includesCache = new Dictionary<string, IToken[]>();

        private ITokenSource _tokenSource;
        private IAntlrErrorHandler _errorHandler;

        /// <summary>
        /// Case-insensitive by name. Each name keeps a list because every `define appends a new
        /// entry stamped with its own position instead of replacing the old one.
        /// </summary>
        private Dictionary<string, List<PreprocessorSymbol>> _symbols;
        /// <summary>
        /// Top queue is read first. Includes, macro expansions, pushed-back delimiters and injected
        /// tokens each push a queue here.
        /// </summary>
        private Stack<Queue<IToken>> _tokenQueue;
        /// <summary>
        /// One flag per open conditional. Each flag is already ANDed with its enclosing block, so
        /// Peek alone tells whether the current code is active.
        /// </summary>
        private Stack<bool> _conditionalCode;
        /// <summary>
        /// Stack depths, as _conditionalCode.Count, at which some branch of the current
        /// if/elseif/else chain has already been taken.
        /// </summary>
        private HashSet<int> _takenBranches;
        /// <summary>
        /// Holds one more entry than _tokenQueue: the root entry for the main source plus one per
        /// pushed queue. Every push and pop below is paired to keep this true.
        /// </summary>
        private Stack<SourcePosition> _position;

        /// <summary>
        /// While set, NextToken returns directive keywords as plain tokens instead of running them.
        /// Macro bodies and skipped directives are read this way.
        /// </summary>
        private bool _preventEvaluation;

        /// <summary>
        /// A letter or underscore followed by word characters, so "_Foo1" matches and "1abc" does
        /// not.
        /// </summary>
        private static readonly Regex IdentifierRegex = new Regex(@"^[^\W\d][\w]*$", RegexOptions.Compiled);

        public PreprocessorState(ITokenSource source, IAntlrErrorHandler errorHandler)
        {
            this._tokenSource = source;
            this._errorHandler = errorHandler;
            this._symbols = new Dictionary<string, List<PreprocessorSymbol>>(StringComparer.OrdinalIgnoreCase);
            this._tokenQueue = new Stack<Queue<IToken>>();
            this._conditionalCode = new Stack<bool>();
            this._takenBranches = new HashSet<int>();
            this._position = new Stack<SourcePosition>();
            // Root entry for the underlying source. It is replaced on each read from that source
            // and is never popped.
            this._position.Push(new SourcePosition(source.SourceName, null));
        }

        /// <summary>
        /// Enumerates innermost level first, following Stack order. The comparer reverses it.
        /// </summary>
        public IEnumerable<SourcePosition> Position
        {
            get
            {
                return this._position;
            }
        }

        /// <summary>
        /// Resolves the file name and pushes its tokens as a new queue level. The first try is the
        /// directory of the current lexer's file, then a path beside the directory that holds a
        /// "Classes" folder, then the solution's Core folder and the solution folder. Some fixed
        /// names fall back to embedded content. If nothing resolves, a warning is reported.
        /// </summary>
        public void IncludeFile(string filename, TextSpan sourceSpan)
        {
            string fullPath = null;

            // First try: a relative name beside the current source file. This only applies when
            // the token source is a UcGrammarLexer with a source name.
            if (!Path.IsPathRooted(filename))
            {
                UcGrammarLexer source = this._tokenSource as UcGrammarLexer;
                if (source != null && source.SourceName != null)
                {
                    string path = Path.Combine(Path.GetDirectoryName(source.SourceName), filename);
                    if (File.Exists(path))
                    {
                        filename = path;
                        fullPath = Path.GetFullPath(filename);
                        // Stops a file from pulling in itself, which would otherwise push its own
                        // tokens again.
                        if (fullPath.Equals(Path.GetFullPath(source.SourceName), StringComparison.OrdinalIgnoreCase))
                        {
                            // don't include the current file
                            return;
                        }
                    }
                }
            }

            // Second try, which can override the first. For C:\Src\Engine\Classes\Actor.uc and
            // "Globals.uci" it checks C:\Src\Globals.uci. Any exception from path handling here is
            // swallowed, and the search goes on.
            try
            {
                UcGrammarLexer source = this._tokenSource as UcGrammarLexer;
                if (source != null && source.SourceName != null)
                {
                    string path = Path.GetDirectoryName(source.SourceName);
                    if (Path.GetFileName(path).Equals("classes", StringComparison.OrdinalIgnoreCase))
                    {
                        string path2 = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(path)), filename);
                        if (File.Exists(path2))
                        {
                            filename = path2;
                            fullPath = Path.GetFullPath(filename);
                            if (fullPath.Equals(Path.GetFullPath(source.SourceName), StringComparison.OrdinalIgnoreCase))
                            {
                                // don't include the current file
                                return;
                            }
                        }
                    }
                }
            }
            catch { }

            // Third try, only when nothing resolved so far: the solution's Core subfolder first,
            // then the solution folder.
            if (fullPath == null)
            {
                string solutionDirectory = null;

                IVsSolution solution = VSServices.Solution;
                string solutionFile, userOptsFile;
                // A failed GetSolutionInfo HRESULT is treated the same as having no solution open.
                if ((solution is object) && ErrorHandler.Failed(solution.GetSolutionInfo(out solutionDirectory, out solutionFile, out userOptsFile)))
                    solutionDirectory = null;

                if (solutionDirectory is object)
                {
                    string coreDir = Path.Combine(solutionDirectory, "Core");
                    if (File.Exists(Path.Combine(coreDir, filename)))
                        fullPath = Path.GetFullPath(Path.Combine(coreDir, filename));

                    if (fullPath == null && File.Exists(Path.Combine(solutionDirectory, filename)))
                        fullPath = Path.GetFullPath(Path.Combine(solutionDirectory, filename));
                }
            }

            string content = null;
            IToken[] cached = null;
            // A cache hit skips reading and lexing. On a miss, the file is read only if it still
            // exists.
            if (fullPath is object)
            {
                bool found = false;
                lock (_includesCache)
                {
                    found = _includesCache.TryGetValue(fullPath, out cached);
                }

                if (!found && File.Exists(fullPath))
                    content = File.ReadAllText(fullPath);
            }
            else if (filename == "Globals.uci")
            {
                content = Resources.Globals;
            }
            else if (filename == "nFringeGlobals.uci")
            {
                content = Resources.nFringeGlobals;
            }
            else if (filename == "..\\Globals.uci")
            {
                // This name resolves to empty content, so the include succeeds and adds no tokens.
                content = string.Empty;
            }

            // Cached tokens are queued as they are. Their line and column keep the values set when
            // the file was first lexed.
            if (cached is object)
            {
                this._tokenQueue.Push(new Queue<IToken>(cached));
                this._position.Push(new SourcePosition(fullPath ?? filename, null));
                return;
            }

            if (content is object)
            {
                UcGrammarLexer lexer = new UcGrammarLexer(new ANTLRStringStream(content, fullPath));
                Queue<IToken> queue = new Queue<IToken>();

                // The whole file is lexed up front. The EOF token is not queued, so NextToken sees
                // the level end when its queue empties.
                while (true)
                {
                    IToken nextToken = lexer.NextToken();
                    if (nextToken == null || nextToken.Type == Token.EOF)
                        break;

                    // Every included token reports the include site's position (one-based line),
                    // so errors inside the include point at the directive.
                    nextToken.Line = sourceSpan.iStartLine + 1;
                    nextToken.CharPositionInLine = sourceSpan.iStartIndex;
                    queue.Enqueue(nextToken);
                }

                // Only path-resolved files are cached. Embedded-resource includes are re-lexed on
                // each use.
                if (!string.IsNullOrEmpty(fullPath))
                {
                    lock (_includesCache)
                    {
                        _includesCache[fullPath] = queue.ToArray();
                    }
                }

                this._tokenQueue.Push(queue);
                this._position.Push(new SourcePosition((fullPath ?? filename), null));
                return;
            }

            // Reached when no file or resource matched. Nothing is pushed, and a warning is raised
            // only when the span has a positive width.
            if (this._errorHandler != null)
            {
                int errorLine = sourceSpan.iStartLine + 1;
                int errorIndex = sourceSpan.iStartIndex;
                int errorLength = sourceSpan.iEndIndex - sourceSpan.iStartIndex;
                if (errorLength > 0)
                {
                    // could not find `include file
                    this._errorHandler.AddError(string.Format("Could not find `include file '{0}'", filename), errorLine, errorIndex, errorLength, Microsoft.VisualStudio.Package.Severity.Warning, false);
                }
            }
        }

        /// <summary>
        /// Pops exhausted levels, takes the next token from the innermost queue or else from the
        /// underlying source, and records it as that level's current token. Directive keywords are
        /// consumed and replaced by whatever their handler pushes, by recursing into NextToken.
        /// </summary>
        public IToken NextToken()
        {
            // Each popped queue takes its position entry with it, which keeps the two stacks
            // paired.
            while (this._tokenQueue.Count > 0 && this._tokenQueue.Peek().Count == 0)
            {
                this._tokenQueue.Pop();
                this._position.Pop();
            }

            IToken token = null;
            while (token == null && this._tokenQueue.Count > 0)
            {
                token = this._tokenQueue.Peek().Dequeue();

                // we hit the end of a file
                if (token == null)
                {
                    // A null entry in a queue marks the end of that file. The level is popped only
                    // once its queue is empty.
                    if (this._tokenQueue.Peek().Count == 0)
                    {
                        // pop the file
                        this._tokenQueue.Pop();
                        this._position.Pop();
                    }
                }
                else
                {
                    // Replaces the top entry so the comparer sees this token's StartIndex at the
                    // current level.
                    this._position.Push(new SourcePosition(this._position.Pop().FileName, token));
                }
            }

            // Reached only when every pushed queue is exhausted, so the top position entry is the
            // root.
            if (token == null)
            {
                token = this._tokenSource.NextToken();
                this._position.Push(new SourcePosition(this._position.Pop().FileName, token));
            }

            // Directive keywords are matched case-insensitively. With evaluation prevented they
            // fall through and are returned as ordinary tokens.
            if (!this._preventEvaluation && token.Type == UcPreprocessorKeyword)
            {
                string text = token.Text.ToUpperInvariant();
                switch (text)
                {
                case "DEFINE":
                    // `define runs only in active code. Otherwise its line is skipped up to the
                    // preprocessor end-of-line, with evaluation prevented so nothing on it
                    // expands.
                    if (!this._preventEvaluation && ((this._conditionalCode.Count == 0 || this._conditionalCode.Peek())))
                        this.HandleDefine();
                    else
                        ScanToToken(UcPreprocessorEol, true);

                    // substitute a Newline for the directive token
                    Queue<IToken> newlineQueue = new Queue<IToken>();
                    // The consumed directive is replaced by an empty newline on the preprocessor
                    // channel. It is pushed as its own level so the line structure is kept.
                    newlineQueue.Enqueue(new CommonToken(UcNewline, string.Empty) { Channel = UcPreprocessorTokenChannel });
                    this._tokenQueue.Push(newlineQueue);
                    this._position.Push(new SourcePosition(InternalIncludeFilename, null));
                    return this.NextToken();

                // Conditional directives run even inside inactive blocks, so nesting depth stays
                // correct. PushConditional forces nested blocks inactive.
                case "IF":
                    if (!this._preventEvaluation)
                        this.HandleIf();
                    return this.NextToken();

                case "IFDEF":
                    if (!this._preventEvaluation)
                        this.HandleIfdef();
                    return this.NextToken();

                case "IFNDEF":
                    if (!this._preventEvaluation)
                        this.HandleIfndef();
                    return this.NextToken();

                case "ELSEIF":
                    if (!this._preventEvaluation)
                        this.HandleElseIf();
                    return this.NextToken();

                case "IFCONDITION":
                    if (!this._preventEvaluation)
                        this.HandleIfCondition();

                    return this.NextToken();

                case "ELSE":
                    if (!this._preventEvaluation)
                        this.HandleElse();
                    return this.NextToken();

                case "ENDIF":
                    if (!this._preventEvaluation)
                        this.HandleEndif();
                    return this.NextToken();

                case "INCLUDE":
                    // `include, like `define and `undefine, is skipped in inactive code, so an
                    // inactive block cannot pull in a file.
                    if (!this._preventEvaluation && ((this._conditionalCode.Count == 0 || this._conditionalCode.Peek())))
                        this.HandleInclude();
                    else
                        ScanToToken(UcPreprocessorEol, true);
                    return this.NextToken();

                case "ISDEFINED":
                    if (!this._preventEvaluation)
                        this.HandleIsDefined();
                    return this.NextToken();

                case "NOTDEFINED":
                    if (!this._preventEvaluation)
                        this.HandleNotDefined();
                    return this.NextToken();

                case "UNDEFINE":
                    if (!this._preventEvaluation && ((this._conditionalCode.Count == 0 || this._conditionalCode.Peek())))
                        this.HandleUndefine();
                    else
                        ScanToToken(UcPreprocessorEol, true);

                    return this.NextToken();

                // Any other keyword is a macro use. Inside an inactive block it is returned
                // unexpanded on the preprocessor channel.
                default:
                    if (this._conditionalCode.Count > 0 && !this._conditionalCode.Peek())
                    {
                        // preprocessor is trying to cut out `else `elseif blocks
                        token.Channel = UcPreprocessorTokenChannel;
                        return token;
                    }

                    List<PreprocessorSymbol> symbols;
                    if (!this._symbols.TryGetValue(token.Text, out symbols))
                        symbols = new List<PreprocessorSymbol>();

                    IncludeStackPositionComparer cmp = IncludeStackPositionComparer.Default;
                    // Takes the first definition, in the order added, that was defined strictly
                    // before the current position and not undefined at or before it.
                    PreprocessorSymbol sym = symbols.FirstOrDefault(o => cmp.Compare(o.DefinedPosition, this._position) < 0 && (o.UndefinedPosition == null || cmp.Compare(o.UndefinedPosition, this._position) > 0));
                    if (sym != null)
                    {
                        IEnumerable<IToken>[] arguments = null;
                        // Function-like macros read one argument list sized to the declared
                        // parameter count. Object-like ones take no arguments.
                        if (sym._parameters != null)
                        {
                            arguments = this.ReadArguments(sym._parameters.Count);
                        }

                        // The expansion is pushed as a new level and read before anything after
                        // the call.
                        this._tokenQueue.Push(new Queue<IToken>(sym.Expand((CommonToken)token, arguments)));
                        this._position.Push(new SourcePosition(UnknownIncludeFilename, null));
                    }

                    // A macro use with no visible definition is dropped from the output.
                    return this.NextToken();
                }
            }

            // Inside an inactive block, ordinary tokens are copied onto the preprocessor channel,
            // while EOF is kept as is so reading can still stop.
            if (this._conditionalCode.Count > 0 && !this._conditionalCode.Peek() && token.Type != Token.EOF && token.Channel != UcPreprocessorTokenChannel)
            {
                token = new CommonToken(token) { Channel = UcPreprocessorTokenChannel };
            }

            return token;
        }

        private bool ScanToToken(int type)
        {
            return this.ScanToToken(type, false);
        }

        /// <summary>
        /// Reads and discards tokens through the given type, or up to EOF, and reports whether the
        /// type was found. The finally block restores the previous evaluation flag, so nested scans
        /// and exceptions leave it unchanged.
        /// </summary>
        private bool ScanToToken(int type, bool preventEvaluations)
        {
            bool oldPreventEvaluation = this._preventEvaluation;
            this._preventEvaluation |= preventEvaluations;
            try
            {
                IToken token = this.NextToken();
                while (token != null && token.Type != Token.EOF && token.Type != type)
                    token = this.NextToken();

                return token != null && token.Type == type;
            }
            finally
            {
                this._preventEvaluation = oldPreventEvaluation;
            }
        }

        /// <summary>
        /// Rejects hidden tokens (inactive code) and directive keywords before checking the text
        /// against IdentifierRegex.
        /// </summary>
        private static bool IsIdentifier(IToken token)
        {
            if (token == null)
                return false;

            if (token.Channel == UcPreprocessorTokenChannel)
                return false;

            if (token.Type == UcPreprocessorKeyword)
                return false;

            return token.Text != null && IdentifierRegex.IsMatch(token.Text);
        }

        /// <summary>
        /// Lazily yields one macro argument's tokens, including nested parens and the commas inside
        /// them. A top-level comma or ')' is pushed back as a one-token level so ReadArguments can
        /// read it. A '}', ';' or EOF ends the argument and is consumed without being yielded.
        /// </summary>
        private IEnumerable<IToken> ReadArgument()
        {
            int parenDepth = 0;
            while (true)
            {
                IToken token = this.NextToken();
                if (token == null)
                    yield break;

                switch (token.Type)
                {
                case Token.EOF:
                case UcRightCurly:
                case UcSemicolon:
                    yield break;

                case UcLeftParen:
                    parenDepth++;
                    break;

                case UcComma:
                case UcRightParen:
                    if (parenDepth == 0)
                    {
                        // Push-back keeps the delimiter out of the argument while leaving it
                        // readable, with a position entry paired to the queue.
                        this._tokenQueue.Push(new Queue<IToken>(Enumerable.Repeat(token, 1)));
                        this._position.Push(new SourcePosition(this._position.Peek().FileName, token));
                        yield break;
                    }
                    else if (token.Type == UcRightParen)
                    {
                        parenDepth--;
                    }
                    break;

                default:
                    break;
                }

                yield return token;
            }
        }

        /// <summary>
        /// Reads a parenthesized argument list. Slots for missing arguments stay null, and
        /// arguments past the cardinality are read but discarded. If the next non-whitespace token
        /// is not '(', it is consumed and an all-null array is returned.
        /// </summary>
        private IEnumerable<IToken>[] ReadArguments(int cardinality)
        {
            IEnumerable<IToken>[] arguments = new IEnumerable<IToken>[cardinality];
            int count = 0;

            IToken token = this.NextNonWhitespaceToken();
            if (token == null || token.Type != UcLeftParen)
                return arguments;

            // The iterator is materialized at once because it consumes tokens and pushes back
            // delimiters. Deferred enumeration would interleave with the NextToken call below.
            IEnumerable<IToken> argument = this.ReadArgument().ToArray();
            while (true)
            {
                if (count < arguments.Length)
                    arguments[count] = argument;

                count++;
                token = this.NextToken();
                // Example with two parameters for `FOO(a,(b,c)): arg 0 is [a], and the pushed-back
                // comma is read; arg 1 is [(,b,c,)]. The pushed-back ')' then ends the list.
                if (token == null || token.Type == UcRightParen || token.Type == UcPreprocessorEol || token.Type == Token.EOF)
                    break;

                argument = this.ReadArgument().ToArray();
            }

            return arguments;
        }

        /// <summary>
        /// Skips UcWhiteSpace tokens only. Newlines and tokens on other channels are returned.
        /// </summary>
        private IToken NextNonWhitespaceToken()
        {
            IToken token = this.NextToken();
            while (token != null && token.Type == UcWhiteSpace)
            {
                token = this.NextToken();
            }

            return token;
        }

        /// <summary>
        /// Parses `define NAME, `define NAME body, or `define NAME(p1,p2) body and appends the
        /// symbol under NAME. Any malformed step returns without registering anything.
        /// </summary>
        private void HandleDefine()
        {
            IToken current = this.NextNonWhitespaceToken();
            if (current == null || !IsIdentifier(current))
                return;

            PreprocessorSymbol symbol = new PreprocessorSymbol(current, this._position);

            // Whitespace is not skipped here. "NAME(x)" declares a parameter list, while "NAME
            // (x)" is an object-like macro whose body starts with "(x)".
            current = this.NextToken();
            if (current == null)
                return;

            List<PreprocessorSymbol> symbols;
            if (current.Type == UcLeftParen)
            {
                // An empty list "NAME()" is accepted and yields zero parameters. A non-identifier
                // or a missing ')' abandons the definition.
                symbol._parameters = new List<string>();

                do
                {
                    current = this.NextNonWhitespaceToken();
                    if (current == null || !IsIdentifier(current) && current.Type != UcRightParen)
                        return;

                    if (current.Type != UcRightParen)
                    {
                        symbol._parameters.Add(current.Text);
                        current = this.NextNonWhitespaceToken();
                    }

                    if (current == null)
                        return;
                } while (current.Type == UcComma);

                if (current.Type != UcRightParen)
                    return;

                current = this.NextToken();
            }

            // A body exists only when whitespace follows the name or parameter list. It runs to
            // the preprocessor end-of-line, which is consumed and not stored.
            if (current.Type == UcWhiteSpace)
            {
                List<IToken> replacementList = new List<IToken>();
                bool oldPreventEvaluation = this._preventEvaluation;
                try
                {
                    // The body is captured without evaluating it, so macro uses and directives
                    // inside it stay literal until expansion.
                    this._preventEvaluation = true;
                    for (current = this.NextToken(); current != null && current.Type != Token.EOF && current.Type != UcPreprocessorEol; current = this.NextToken())
                    {
                        replacementList.Add(current);
                    }
                }
                finally
                {
                    this._preventEvaluation = oldPreventEvaluation;
                }

                symbol._replacement = replacementList.ToArray();
            }

            // Redefinitions are appended, not replaced. Lookups pick the first definition in the
            // list that is visible at the read position.
            if (!this._symbols.TryGetValue(symbol._text, out symbols))
            {
                symbols = new List<PreprocessorSymbol>();
                this._symbols[symbol._text] = symbols;
            }

            symbols.Add(symbol);
        }

        private void HandleIf()
        {
            this.HandleIf(false);
        }

        private void HandleIfCondition()
        {
            this.HandleIf(true);
        }

        /// <summary>
        /// Reads the parenthesized condition through NextToken, so macros and `isdefined inside it
        /// expand first. The condition is true if any non-blank token appears, or, for
        /// `ifcondition, if any non-blank token reads "true" in any case. Nested parens are
        /// balanced, and EOF abandons the directive without pushing a flag.
        /// </summary>
        private void HandleIf(bool booleanConditions)
        {
            IToken current = this.NextNonWhitespaceToken();
            if (current == null || current.Type != UcLeftParen)
                return;

            bool ret = false;
            int leftParens = 0;
            int preprocessorDepth = 0;

            while (true)
            {
                current = this.NextToken();
                if (current == null || current.Type == Token.EOF)
                    return;

                if (current.Type == UcLeftParen)
                {
                    leftParens++;
                }
                else if (current.Type == UcRightParen)
                {
                    if (leftParens == 0)
                        break;

                    leftParens--;
                }
                else if (current.Type == UcPreprocessorEol)
                {
                    // More than 15 preprocessor end-of-lines inside one condition abandons it
                    // without pushing a flag.
                    preprocessorDepth++;
                    if (preprocessorDepth > 15)
                        return;
                }

                if (!ret)
                {
                    // Whitespace tokens trim to empty, so `if( ) is false, while
                    // `if(`isdefined(X)) is true exactly when that injected "1" appears.
                    if ((current.Text ?? string.Empty).Trim().Length > 0)
                    {
                        if (booleanConditions)
                            ret = current.Text != null && string.Equals(current.Text.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                        else
                            ret = true;
                    }
                }
            }

            this.PushConditional(ret);
        }

        private void HandleIfdef()
        {
            this.HandleIfDefined(false);
        }

        private void HandleIfndef()
        {
            this.HandleIfDefined(true);
        }

        /// <summary>
        /// Reads the '(' itself and then lets HandleIsDefined consume the identifier without
        /// parens. Truth comes from whatever tokens remain before the closing ')'.
        /// </summary>
        private void HandleIfDefined(bool invert)
        {
            IToken current = this.NextNonWhitespaceToken();
            if (current == null || current.Type != UcLeftParen)
                return;

            // If the test passes, a quoted "1" token is pushed and the loop below sees it as
            // non-blank. Example: `ifdef(FOO) with FOO defined reads "1" then ')' and is true;
            // with FOO undefined it reads only ')' and is false.
            this.HandleIsDefined(invert, false);

            bool ret = false;
            int leftParens = 0;
            int preprocessorDepth = 0;

            while (true)
            {
                current = this.NextToken();
                if (current == null || current.Type == Token.EOF)
                    return;

                if (current.Type == UcLeftParen)
                {
                    leftParens++;
                }
                else if (current.Type == UcRightParen)
                {
                    if (leftParens == 0)
                        break;

                    leftParens--;
                }
                else if (current.Type == UcPreprocessorEol)
                {
                    preprocessorDepth++;
                    if (preprocessorDepth > 15)
                        return;
                }

                if (!ret)
                {
                    if ((current.Text ?? string.Empty).Trim().Length > 0)
                        ret = true;
                }
            }

            this.PushConditional(ret);
        }

        /// <summary>
        /// Records the flag for the new depth and updates _takenBranches at that depth either way,
        /// so a later chain at the same depth overwrites an older record.
        /// </summary>
        private void PushConditional(bool active)
        {
            // Example: `if(x) inside an inactive block pushes false even when x is true, and
            // records no taken branch.
            active = active && (this._conditionalCode.Count == 0 || this._conditionalCode.Peek());
            this._conditionalCode.Push(active);
            if (active)
                this._takenBranches.Add(this._conditionalCode.Count);
            else
                this._takenBranches.Remove(this._conditionalCode.Count);
        }

        /// <summary>
        /// Keeps one entry per block: if no earlier branch of the chain was taken this condition is
        /// evaluated, otherwise the rest of the chain is inactive. The condition's result replaces the popped
        /// entry; if the condition is abandoned, that block's entry is lost.
        /// </summary>
        private void HandleElseIf()
        {
            if (this._conditionalCode.Count > 0)
            {
                // The taken record is looked up at the current depth before popping, because that
                // depth is where the chain's flags live.
                bool taken = this._takenBranches.Contains(this._conditionalCode.Count);
                if (!this._conditionalCode.Pop() && !taken)
                {
                    this.HandleIf(false);
                }
                else
                {
                    this._conditionalCode.Push(false);
                }
            }
        }

        /// <summary>
        /// Replaces the top entry, so the else block is active only when no earlier branch of the
        /// chain was taken and the enclosing block is active.
        /// </summary>
        private void HandleElse()
        {
            if (this._conditionalCode.Count > 0)
            {
                bool taken = this._takenBranches.Contains(this._conditionalCode.Count);
                bool value = this._conditionalCode.Pop();
                // Example: after a true `if, the depth is recorded as taken, so `else pushes
                // false. After a false `if with no taken branch, it pushes the enclosing block's
                // state.
                this._conditionalCode.Push(!value && !taken && (this._conditionalCode.Count == 0 || this._conditionalCode.Peek()));
            }
        }

        /// <summary>
        /// The taken record for this depth is left in place. The next PushConditional at the same
        /// depth replaces it.
        /// </summary>
        private void HandleEndif()
        {
            if (this._conditionalCode.Count > 0)
            {
                this._conditionalCode.Pop();
            }
        }

        /// <summary>
        /// Concatenates the text of every token up to ')' into a file name. A preprocessor
        /// end-of-line or EOF before ')' abandons the include.
        /// </summary>
        private void HandleInclude()
        {
            IToken current = this.NextNonWhitespaceToken();
            if (current == null || current.Type != UcLeftParen)
                return;

            string include = string.Empty;
            TextSpan span = default(TextSpan);

            while (true)
            {
                current = this.NextToken();
                if (current == null || current.Type == UcPreprocessorEol || current.Type == Token.EOF)
                    return;

                if (current.Type == UcRightParen)
                    break;

                // Example: tokens "..", "\\", "Globals", ".uci" join into "..\\Globals.uci" before
                // trimming.
                include += current.Text;
            }

            include = include.Trim();
            if (string.IsNullOrEmpty(include))
                return;

            IncludeFile(include, span);
        }

        private void HandleIsDefined()
        {
            this.HandleIsDefined(false, true);
        }

        private void HandleNotDefined()
        {
            this.HandleIsDefined(true, true);
        }

        /// <summary>
        /// Tests whether a definition of the identifier is visible now. When the result differs
        /// from invert, a single quoted "1" token is pushed; otherwise nothing is, so the directive
        /// expands to "1" or to nothing.
        /// </summary>
        private void HandleIsDefined(bool invert, bool consumeParens)
        {
            if (consumeParens)
            {
                IToken leftParen = this.NextNonWhitespaceToken();
                if (leftParen == null || leftParen.Type != UcLeftParen)
                    return;
            }

            bool ret = false;
            IToken identifier = this.NextNonWhitespaceToken();
            if (identifier == null || !IsIdentifier(identifier))
                return;

            List<PreprocessorSymbol> symbols;
            if (this._symbols.TryGetValue(identifier.Text, out symbols))
            {
                IncludeStackPositionComparer cmp = IncludeStackPositionComparer.Default;
                // Uses <= 0, unlike the strict comparison for macro expansion, so a definition
                // recorded at exactly the current position counts as defined.
                ret = symbols.FirstOrDefault(o => cmp.Compare(o.DefinedPosition, this._position) <= 0 && (o.UndefinedPosition == null || cmp.Compare(o.UndefinedPosition, this._position) > 0)) != null;
            }

            if (consumeParens)
            {
                // Consumes the next non-whitespace token as the closing ')' without checking its
                // type.
                this.NextNonWhitespaceToken();
            }

            if (ret != invert)
            {
                this._tokenQueue.Push(new Queue<IToken>(Enumerable.Repeat<IToken>(new CommonToken(UcQuotedString, "\"1\""), 1)));
                this._position.Push(new SourcePosition(InternalIncludeFilename, null));
            }
        }

        /// <summary>
        /// Marks the first definition visible at the current position that is not already undefined
        /// by stamping it with the current position. Later lookups at or past that point skip it.
        /// An unknown name leaves the table unchanged.
        /// </summary>
        private void HandleUndefine()
        {
            IToken current = this.NextNonWhitespaceToken();
            if (current == null || current.Type != UcLeftParen)
                return;

            IToken sym = this.NextNonWhitespaceToken();
            if (sym == null || !IsIdentifier(sym))
                return;

            List<PreprocessorSymbol> symbols;
            if (this._symbols.TryGetValue(sym.Text, out symbols))
            {
                IncludeStackPositionComparer cmp = IncludeStackPositionComparer.Default;
                PreprocessorSymbol symbol = symbols.FirstOrDefault(o => cmp.Compare(o.DefinedPosition, this._position) <= 0 && o.UndefinedPosition == null);
                if (symbol != null)
                {
                    symbol.UndefinedPosition = this._position;
                }
            }

            // Consumes the token after the identifier, expected to be ')', without checking it.
            this.NextNonWhitespaceToken();
        }
    }
}

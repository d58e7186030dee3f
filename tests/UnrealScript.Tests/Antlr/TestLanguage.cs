/*
 * Defines a tiny language that drives the ANTLR Visual Studio framework in tests. TestLexer turns
 * text into ID, brace and semicolon tokens plus hidden whitespace and comments. TestParser walks
 * "type Name { member; }" declarations and reports types, members, braces and errors through its
 * base class. TestLanguageService ties these to TestConfiguration, a shared TestScanner for
 * coloring and a TestSource, and creates the lexer and parser through its overrides.
 * TestScanner.Calls and TestParser.PreParsed record what happened, so tests can check it
 * afterward.
 */
using System.Collections.Generic;
using System.Drawing;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace UnrealScript.Tests.Antlr
{
    /// <summary>
    /// A language of a few tokens for the framework's tests: "type Name { member; ... }", with
    /// whitespace and // comments on the hidden channel.
    /// </summary>
    class TestLexer : AntlrLexer
    {
        /// <summary>
        /// Token types start at 4 because indices 0 to 3 of Names are ANTLR's reserved entries, and
        /// each constant is its own index into Names, so ID gives "ID".
        /// </summary>
        public const int ID = 4, LBRACE = 5, RBRACE = 6, SEMI = 7, WS = 8, COMMENT = 9;
        public static readonly string[] Names = { "<invalid>", "<EOR>", "<DOWN>", "<UP>", "ID", "'{'", "'}'", "';'", "WS", "COMMENT" };

        public TestLexer(ICharStream input, IAntlrErrorHandler errorHandler) : base(input, new RecognizerSharedState())
        {
            ErrorHandler = errorHandler;
        }

        public override string[] TokenNames { get { return Names; } }

        public override void mTokens()
        {
            int c = input.LA(1);
            if (char.IsLetter((char)c))
            {
                // An identifier starts with a letter and runs over letters and digits, so "a1b" is
                // one ID.
                while (char.IsLetterOrDigit((char)input.LA(1)))
                    input.Consume();
                state.type = ID;
            }
            else if (c == '{' || c == '}' || c == ';')
            {
                input.Consume();
                state.type = c == '{' ? LBRACE : c == '}' ? RBRACE : SEMI;
            }
            else if (char.IsWhiteSpace((char)c))
            {
                // Whitespace, newlines included, runs together into one WS token, and the
                // end-of-file check stops the run at the end of input.
                while (input.LA(1) != CharStreamConstants.EndOfFile && char.IsWhiteSpace((char)input.LA(1)))
                    input.Consume();
                state.type = WS;
                state.channel = TokenChannels.Hidden;
            }
            else if (c == '/' && input.LA(2) == '/')
            {
                // A comment stops before the '\n', which then starts a WS token.
                while (input.LA(1) != '\n' && input.LA(1) != CharStreamConstants.EndOfFile)
                    input.Consume();
                state.type = COMMENT;
                state.channel = TokenChannels.Hidden;
            }
            else
            {
                // Any other character, including a single '/', aborts the token with this
                // exception.
                throw new NoViableAltException(string.Empty, 0, 0, input);
            }
        }
    }

    class TestParser : AntlrParser
    {
        public TestParser(ITokenStream input, IAntlrErrorHandler errorHandler) : base(input, new RecognizerSharedState())
        {
            ErrorHandler = errorHandler;
        }

        public override string[] TokenNames { get { return TestLexer.Names; } }

        /// <summary>
        /// The type names of each pre-parsed file, by path.
        /// </summary>
        public static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string[]> PreParsed = new System.Collections.Concurrent.ConcurrentDictionary<string, string[]>();

        public override bool PreParse(AntlrLanguageService languageService, string path)
        {
            // A full parse runs without a request so that AddType fills Types, and then only the
            // type names are kept under the path.
            Parse(languageService, null);
            PreParsed[path] = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(Types, type => type.Name));
            return true;
        }

        public override bool Parse(AntlrLanguageService languageService, ParseRequest request)
        {
            // Hidden WS and COMMENT tokens never reach the parser, so LA(1) sees only IDs, braces
            // and ';'.
            while (input.LA(1) != CharStreamConstants.EndOfFile)
                Declaration();
            return true;
        }

        void Declaration()
        {
            IToken keyword = input.LT(1);
            if (keyword.Type != TestLexer.ID || keyword.Text != "type")
            {
                // Consuming one token after the error keeps the loop in Parse moving: "x type A {
                // }" reports x and then parses A.
                Unexpected(keyword);
                input.Consume();
                return;
            }
            input.Consume();
            // Match returns the token it matched, which later gives the type's name and its open
            // brace.
            IToken name = (IToken)Match(input, TestLexer.ID, null);
            IToken open = (IToken)Match(input, TestLexer.LBRACE, null);
            int members = 0;
            // Every ID member is counted, even one that lacks its ';'.
            while (input.LA(1) == TestLexer.ID)
            {
                IToken member = input.LT(1);
                input.Consume();
                members++;
                // A member without ';' is reported and not added, and the loop goes on with the
                // next token, so "type A { x y; }" reports x and adds only y.
                if (input.LA(1) != TestLexer.SEMI)
                {
                    Expected(member, "';'");
                    continue;
                }
                IToken semi = input.LT(1);
                input.Consume();
                AddMember(member.Text, member, semi, IconImageIndex.Method);
            }
            IToken close = (IToken)Match(input, TestLexer.RBRACE, null);
            // The warning comes only for a body with no ID at all, so "type A { }" warns over the
            // name A.
            if (members == 0)
                ErrorHandler.AddError("empty type", name.Line, name.CharPositionInLine, name.Text.Length, Severity.Warning, false);
            // The type spans from the "type" keyword to the closing brace, and the two braces then
            // go to Region and Match.
            AddType(name.Text, keyword, close, IconImageIndex.Class);
            Region(open, close);
            Match(open, close);
        }
    }

    class TestConfiguration : AntlrConfiguration
    {
        public TestConfiguration()
        {
            TypeColor = CreateColor("TestType", "Test Type", COLORINDEX.CI_BLUE, Color.Teal, COLORINDEX.CI_USERTEXT_BK, Color.Empty, true, false);
        }

        public TokenColor TypeColor { get; private set; }

        public override bool SupportsPreParsing { get { return true; } }

        public override bool SupportsSymbolBrowsingTools { get { return true; } }

        public override CommentInfo CommentInfo
        {
            get { return new CommentInfo { LineStart = "//", UseLineComments = true }; }
        }
    }

    /// <summary>
    /// Colors a line with the test lexer, all tokens included, and notes every SetLine.
    /// </summary>
    class TestScanner : IAntlrScanner
    {
        public readonly List<string> Calls = new List<string>();
        IEnumerator<IToken> _tokens;

        public void SetLine(int line) { Calls.Add("SetLine " + line); }

        public void CloseScanner() { Calls.Add("CloseScanner"); }

        public void SetSource(string source, int offset)
        {
            Calls.Add("SetSource " + source);
            // Tokens are lexed from the source after offset, so their indices count from offset,
            // and the lexer gets no error handler; each call to SetSource starts a new enumerator,
            // which the scan method reads one token per call.
            _tokens = new AntlrTokenStream(new TestLexer(new MutableStringStream(source.Substring(offset)), null), true).GetEnumerator();
        }

        public bool ScanTokenAndProvideInfoAboutIt(TokenInfo tokenInfo, ref int state)
        {
            // Returning false ends the line once the tokens run out.
            if (!_tokens.MoveNext())
                return false;
            IToken token = _tokens.Current;
            // StopIndex is inclusive, as EndIndex takes it: "type" at the start spans 0 to 3.
            tokenInfo.StartIndex = token.StartIndex;
            tokenInfo.EndIndex = token.StopIndex;
            tokenInfo.Token = token.Type;
            // Braces and ';' fall through to Delimiter.
            tokenInfo.Type = token.Type == TestLexer.WS ? TokenType.WhiteSpace : token.Type == TestLexer.COMMENT ? TokenType.LineComment
                : token.Type == TestLexer.ID ? TokenType.Identifier : TokenType.Delimiter;
            return true;
        }
    }

    /// <summary>
    /// A source without a method-tip window, which only a sited package could create.
    /// </summary>
    class TestSource : AntlrSource
    {
        public TestSource(LanguageService service, IVsTextLines textLines, Colorizer colorizer) : base(service, textLines, colorizer) { }

        public override MethodData CreateMethodData() { return null; }
    }

    class TestLanguageService : AntlrLanguageService
    {
        readonly TestConfiguration _configuration = new TestConfiguration();
        public readonly TestScanner Scanner = new TestScanner();

        public override string Name { get { return "Test"; } }

        public override AntlrConfiguration Configuration { get { return _configuration; } }

        public override IEnumerable<IFileFormat> FileFormats
        {
            get { return new IFileFormat[] { new FileFormatGroup("Test Files", new FileFormat("Test", "t"), new FileFormat("Test Include", ".ti")), FileFormat.AllFiles }; }
        }

        /// <summary>
        /// Every buffer gets this same scanner, so its Calls collects the calls made for all of
        /// them.
        /// </summary>
        public override IScanner GetScanner(IVsTextLines buffer) { return Scanner; }

        public override global::Antlr.VisualStudio.Package.Library.AntlrLibraryManager CreateLibraryManager()
        {
            // The library manager is keyed by this class's GUID.
            return new global::Antlr.VisualStudio.Package.Library.AntlrLibraryManager(this, typeof(TestLanguageService).GUID);
        }

        public override Source CreateSource(IVsTextLines buffer) { return new TestSource(this, buffer, GetColorizer(buffer)); }

        protected override ILexer CreateLexer(ICharStream text, IAntlrErrorHandler errorHandler) { return new TestLexer(text, errorHandler); }

        protected override IParser CreateParser(ITokenStream input, IAntlrErrorHandler errorHandler) { return new TestParser(input, errorHandler); }
    }
}

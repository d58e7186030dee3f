/*
 * Carries the state that the grammar actions build up during a parse: type and member entries,
 * collapsible regions and brace pairs, each kept in a private collection that the public
 * properties expose directly. Initialize stores the language service and request, and PreParse
 * stores only the service, so actions can read them. Errors raised by the recognizer, and those
 * that actions report through Expected and Unexpected, go to ErrorHandler when one is set. Without
 * one, recognizer errors fall back to the base report while action reports are dropped.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.VisualStudio.Package.Extensions;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Base of the generated parsers. Recognition errors go to the error handler, and the grammar
    /// actions collect the types, members, outlining regions and brace pairs that the language
    /// service hands on to the source once the parse is done.
    /// </summary>
    public abstract class AntlrParser : Parser, IParser
    {
        private readonly List<AntlrDropDownMember> _types = new List<AntlrDropDownMember>();
        private readonly List<AntlrDropDownMember> _members = new List<AntlrDropDownMember>();
        private readonly List<NewHiddenRegion> _regions = new List<NewHiddenRegion>();
        /// <summary>
        /// Each Match call adds a new two-element array as the key. Arrays compare by reference, so
        /// matching the same pair twice adds two entries; the value is always 1.
        /// </summary>
        private readonly Dictionary<TextSpan[], int> _braces = new Dictionary<TextSpan[], int>();

        protected AntlrParser(ITokenStream input, RecognizerSharedState state)
            : base(input, state)
        {
        }

        public IAntlrErrorHandler ErrorHandler { get; set; }

        public AntlrLanguageService Language { get; private set; }

        public ParseRequest Request { get; private set; }

        public IList<AntlrDropDownMember> Types
        {
            get { return _types; }
        }

        public IList<AntlrDropDownMember> Members
        {
            get { return _members; }
        }

        public IList<NewHiddenRegion> Regions
        {
            get { return _regions; }
        }

        public IDictionary<TextSpan[], int> Braces
        {
            get { return _braces; }
        }

        public virtual void Initialize(AntlrLanguageService languageService, ParseRequest request)
        {
            Language = languageService;
            Request = request;
        }

        public abstract bool Parse(AntlrLanguageService languageService, ParseRequest request);

        /// <summary>
        /// Reads a file of the project ahead of time; a parser that has nothing to cache returns
        /// false.
        /// </summary>
        public virtual bool PreParse(AntlrLanguageService languageService, string path)
        {
            Language = languageService;
            return false;
        }

        public override void DisplayRecognitionError(string[] tokenNames, RecognitionException e)
        {
            // The expression tree builder throws without the input: the error is at the next token.
            if (e.Token == null)
            {
                e.Token = input.LT(1);
                e.Line = e.Token.Line;
                e.CharPositionInLine = e.Token.CharPositionInLine;
            }
            if (ErrorHandler == null)
            {
                base.DisplayRecognitionError(tokenNames, e);
                return;
            }
            // The length is the token's text length, so the editor marks the whole offending
            // token; a token with no text marks one character.
            int length = e.Token != null && e.Token.Text != null ? e.Token.Text.Length : 1;
            ErrorHandler.AddError(GetErrorMessage(e, tokenNames), e.Line, e.CharPositionInLine, length, Severity.Error, false);
        }

        #region grammar actions
        protected void AddType(string name, IToken start, IToken end, IconImageIndex glyph)
        {
            AddType(name, GetSpan(start, end), glyph);
        }

        protected void AddType(string name, TextSpan span, IconImageIndex glyph)
        {
            // A null name is ignored and no entry is added.
            if (name == null)
                return;
            _types.Add(new AntlrDropDownMember(name, span, glyph, DROPDOWNFONTATTR.FONTATTR_PLAIN));
        }

        protected void AddMember(string name, IToken start, IToken end, IconImageIndex glyph)
        {
            // Dropped when the name or the start token is null, since GetSpan needs the start
            // token; a null end is allowed.
            if (name == null || start == null)
                return;
            _members.Add(new AntlrDropDownMember(name, GetSpan(start, end), glyph, DROPDOWNFONTATTR.FONTATTR_PLAIN));
        }

        protected void Region(IToken start, IToken end)
        {
            Region(start, end, null);
        }

        /// <summary>
        /// An outlining region from the start of one token to the end of the other, shown as
        /// collapsedText (or "...") when collapsed.
        /// </summary>
        protected void Region(IToken start, IToken end, string collapsedText)
        {
            if (start == null || end == null)
                return;
            // Regions are collapsible, start expanded and leave collapsing to the editor.
            _regions.Add(new NewHiddenRegion
            {
                iType = (int)HIDDEN_REGION_TYPE.hrtCollapsible,
                dwBehavior = (uint)HIDDEN_REGION_BEHAVIOR.hrbEditorControlled,
                dwState = (uint)HIDDEN_REGION_STATE.hrsExpanded,
                tsHiddenText = GetSpan(start, end),
                pszBanner = string.IsNullOrEmpty(collapsedText) ? "..." : collapsedText,
                dwClient = System.IntPtr.Zero
            });
        }

        /// <summary>
        /// Records a pair of matching braces.
        /// </summary>
        protected void Match(IToken open, IToken close)
        {
            if (open == null || close == null)
                return;
            // Each brace becomes the span of its own token, so the pair holds two one-token spans
            // rather than one span covering both.
            _braces[new[] { open.ToTextSpan(), close.ToTextSpan() }] = 1;
        }

        protected void Expected(string expected)
        {
            Expected(input.LT(1), expected);
        }

        protected void Expected(IToken token, string expected)
        {
            // Example: Expected("';'") reports "Expected ';'" at the token's position.
            ReportAt(token, string.Format("Expected {0}", expected));
        }

        protected void Unexpected(IToken token)
        {
            // A null token formats as "Unexpected ''", and ReportAt places it at the origin.
            ReportAt(token, string.Format("Unexpected '{0}'", token == null ? null : token.Text));
        }

        /// <summary>
        /// Empty hooks for subclasses; nothing in this class calls them.
        /// </summary>
        protected virtual void EnterRule(string ruleName, int ruleIndex)
        {
        }

        protected virtual void LeaveRule(string ruleName, int ruleIndex)
        {
        }
        #endregion

        private void ReportAt(IToken token, string message)
        {
            if (ErrorHandler == null)
                return;
            if (token == null)
            {
                ErrorHandler.AddError(message, 0, 0, 0, Severity.Error, false);
                return;
            }
            ErrorHandler.AddError(message, token.Line, token.CharPositionInLine, token.Text == null ? 1 : token.Text.Length, Severity.Error, false);
        }

        private static TextSpan GetSpan(IToken start, IToken end)
        {
            TextSpan span = start.ToTextSpan();
            if (end != null)
            {
                TextSpan last = end.ToTextSpan();
                span.iEndLine = last.iEndLine;
                span.iEndIndex = last.iEndIndex;
            }
            return span;
        }
    }
}

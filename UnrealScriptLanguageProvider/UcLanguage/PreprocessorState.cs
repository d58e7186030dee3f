/*
 * Turns the token stream from a lexer into a preprocessed stream: directives are evaluated, macro
 * references are expanded, included files are spliced in, and tokens in inactive conditional
 * blocks are moved to the hidden channel. NextToken is the only entry point. It reads first from a
 * stack of pending token queues (include contents, macro expansions, synthetic tokens) and only
 * then from the underlying source. Directive handlers fetch their own arguments through NextToken,
 * so expansion nests naturally. A parallel position stack records where each token came from.
 * Macro definitions are stored per name with the position stack at which they were defined, and
 * lookups order positions with IncludeStackPositionComparer.
 */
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

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Implements a preprocessor symbol stack, using <see cref="UcGrammarLexer"/> as the preferred
    /// pseudo-preprocessor implementation for <c>`NAME</c> references, and the preprocessor rules
    /// in the <see cref="UcParser"/> for other references.
    /// </summary>
    internal class PreprocessorState
    {
        #region Pseudo-preprocessor rule implementations

        /// <summary>
        /// Represents a particular position in a preprocessed file. UnrealScript includes a number
        /// of inclusion-related macros as described here:
        /// http://unreal.epicgames.com/Builtins.htm#Inclusion-related%20macros
        /// </summary>
        public struct SourcePosition
        {
            /// <summary>
            /// Gets the name of the file containing this position.
            /// </summary>
            public readonly string FileName;

            /// <summary>
            /// Gets the current token, or <see langword="null"/> to represent a position where
            /// no token has been read yet.
            /// </summary>
            public readonly IToken CurrentToken;

            public SourcePosition(string fileName, IToken currentToken)
            {
                FileName = fileName;
                CurrentToken = currentToken;
            }
        }

        /// <summary>
        /// Orders two include stacks by their first differing level, starting from the outermost
        /// entry. At each level it compares the start index of that level's current token; file
        /// names are not compared. A stack that is a prefix of the other sorts first. Example: x =
        /// [main@120] and y = [main@120, include@5] match on the first level, then x runs out, so
        /// the result is -1.
        /// </summary>
        private sealed class IncludeStackPositionComparer : Comparer<IEnumerable<SourcePosition>>
        {
            private static readonly IncludeStackPositionComparer _default = new IncludeStackPositionComparer();

            public static IncludeStackPositionComparer Default
            {
                get
                {
                    return _default;
                }
            }

            public override int Compare(IEnumerable<SourcePosition> x, IEnumerable<SourcePosition> y)
            {
                // A Stack enumerates from the top, so Reverse walks from the bottom (outermost)
                // entry inward.
                using (IEnumerator<SourcePosition> xEnumerator = x.Reverse().GetEnumerator())
                using (IEnumerator<SourcePosition> yEnumerator = y.Reverse().GetEnumerator())
                {
                    for (; ; )
                    {
                        bool hasX = xEnumerator.MoveNext();
                        bool hasY = yEnumerator.MoveNext();
                        if (!hasX && !hasY)
                            return 0;

                        // The shorter stack is the enclosing position, and it sorts before any
                        // position nested inside it.
                        if (!hasX)
                            return -1;

                        if (!hasY)
                            return 1;

                        SourcePosition xPosition = xEnumerator.Current;
                        SourcePosition yPosition = yEnumerator.Current;
                        // A null token means nothing has been read yet, so it maps to -1 and sorts
                        // before every real token at that level.
                        int xStartIndex = xPosition.CurrentToken != null ? xPosition.CurrentToken.StartIndex : -1;
                        int yStartIndex = yPosition.CurrentToken != null ? yPosition.CurrentToken.StartIndex : -1;
                        if (xStartIndex != yStartIndex)
                            return xStartIndex - yStartIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Implement the rule for arguments of macro invocation (Rule &lt;argument&gt;, Section 5).
        /// </summary>
        /// <remarks>
        /// <para>From UnrealScript.g: <c>&lt;argument&gt; = {(paren nesting level == 0)}?
        /// ~(&lt;comma_symbol&gt; | &lt;left_paren_symbol&gt; | &lt;right_paren_symbol&gt;) | {(paren
        /// nesting level &gt; 0)}? { if (input.LA(1) == &lt;right_paren_symbol&gt;) { &lt;paren
        /// nesting level&gt; =- 1 } else if (input.LA(1) == &lt;left_paren_symbol&gt; ) { &lt;paren
        /// nesting level&gt; += 1 } } ~(&lt;comma_symbol&gt; | &lt;left_paren_symbol&gt; |
        /// &lt;right_paren_symbol&gt;)</c></para>
        /// </remarks>
        private IEnumerable<IToken> ReadArgument()
        {
            // Nesting depth inside this argument. Commas and ')' split arguments only at depth 0,
            // so in `m(f(a,b), c)` the first argument is `f(a,b)`. Trace: '(' raises the depth to
            // 1, ',' at depth 1 is kept, ')' at depth 1 lowers it to 0 and is kept, and the next
            // ',' at depth 0 ends the argument.
            int parenLevel = 0;
            
            for (; ; )
            {
                IToken nextToken = NextToken();
                if (nextToken == null)
                    yield break;

                switch (nextToken.Type)
                {
                case UcGrammarParser.LPAREN:
                    parenLevel++;
                    break;

                case UcGrammarParser.RPAREN:
                case UcGrammarParser.COMMA:
                    if (parenLevel == 0)
                    {
                        // leave the separator in the stream for the caller
                        _tokenQueue.Push(new Queue<IToken>(Enumerable.Repeat(nextToken, 1)));
                        // The one-token queue and its matching position are popped together by
                        // NextToken once the separator has been read back. Because this method is
                        // lazy, the push happens only when the enumeration reaches this point.
                        _position.Push(new SourcePosition(_position.Peek().FileName, nextToken));
                        yield break;
                    }

                    if (nextToken.Type == UcGrammarParser.RPAREN)
                        parenLevel--;

                    break;

                // These tokens end the argument and are consumed. They are not yielded and not
                // pushed back.
                case UcGrammarParser.EOF:
                case UcGrammarParser.RBRACE:
                case UcGrammarParser.SEMI:
                    yield break;

                default:
                    break;
                }

                yield return nextToken;
            }
        }

        /// <summary>
        /// Implement the rules for arguments of macro invocation (Section 5).
        /// </summary>
        /// <param name="cardinality">
        /// The number of replacement parameters defined by the macro.
        /// </param>
        private IEnumerable<IToken>[] ReadArguments(int cardinality)
        {
            // One slot per declared parameter. Slots with no matching argument stay null, and
            // arguments beyond the cardinality are read but discarded.
            IEnumerable<IToken>[] parameters = new IEnumerable<IToken>[cardinality];
            int parameterIndex = 0;

            // If the next non-whitespace token is not '(', that token is still consumed and every
            // slot stays null.
            var leftParen = NextNonWhitespaceToken();
            if (leftParen == null || leftParen.Type != UcGrammarParser.LPAREN)
                return parameters;

            // ToArray drives the lazy reader to completion, so the separator it pushes back is in
            // place before NextToken reads it below. Whitespace tokens stay inside the argument:
            // `(a, b)` yields [a] and [WS, b].
            IEnumerable<IToken> argument = ReadArgument().ToArray();
            for (; ; )
            {
                if (parameterIndex < parameters.Length)
                    parameters[parameterIndex] = argument;

                parameterIndex++;

                // Reads the separator that ReadArgument pushed back. A comma loops to the next
                // argument; ')', a newline or EOF ends the list.
                var nextToken = NextToken();
                if (nextToken == null)
                    break;

                if (nextToken.Type == UcGrammarParser.RPAREN || nextToken.Type == UcGrammarParser.NEWLINE || nextToken.Type == UcGrammarParser.EOF)
                    break;

                argument = ReadArgument().ToArray();
            }

            return parameters;
        }

        /// <summary>
        /// Returns the next token in the stream, skipping any whitespace tokens.
        /// </summary>
        private IToken NextNonWhitespaceToken()
        {
            var token = NextToken();

            while (token != null && token.Type == UcGrammarParser.WS)
                token = NextToken();

            return token;
        }

        /// <summary>
        /// Process a `define directive. If there are any parse errors, this method will not make
        /// any changes to the preprocessor symbol table. Any undefined symbols encountered in this
        /// method will be left available for use when the method returns.
        /// </summary>
        /// <remarks>
        /// <para>Grammar from C preprocessor, which inspired <c>`define:</c></para>
        /// <para>&nbsp;</para>
        /// <para><c>&lt;ppdefine&gt; :
        ///   'DEFINE' &lt;macro_name&gt;
        ///   ('(' &lt;macro_parameter_name_list&gt; ')')
        ///   ['=' &lt;macro_body&gt;] '\n'</c></para>
        /// <para><c>&lt;ppdefine&gt; :
        ///   'DEFINE' &lt;macro_name&gt;
        ///   ('(' &lt;macro_parameter_name_list&gt; ')')
        ///   ['=' &lt;macro_body&gt;] '\n'</c></para>
        /// <para><c>&lt;macro_name&gt; : IDENTIFIER</c></para>
        /// <para><c>&lt;macro_parameter_name_list&gt; :
        ///   IDENTIFIER (',' IDENTIFIER)*</c></para>
        /// <para><c>&lt;macro_body&gt; :
        ///   .*? ((WS? '\\' '\n') .*)* '\n'</c></para>
        /// <para>&nbsp;</para>
        /// <para>References to other downloaded sources for definition of a preprocessor grammar.</para>
        /// <para>&nbsp;</para>
        /// <para>http://docs.oracle.com/cd/E19059-01/stud.10/817-6693/text-preproc.html</para>
        /// <para>&nbsp;</para>
        /// <list type="bullet">
        /// <item>
        /// <description>`define name macro-body : defines <c>name</c> to be replaced by
        /// <c>macro-body</c></description>
        /// </item>
        /// <item>
        /// <description>`define name(macroparams...) macro-body : defines <c>name</c> to be a
        /// macro with the specified parameters, replaced by <c>macro-body</c></description>
        /// </item>
        /// </list>
        /// </remarks>
        private void HandleDefine()
        {
            // `define name replacement-token-stream
            // `define name(parameter-list) replacement-token-stream

            IToken next = NextNonWhitespaceToken();
            // Every early return leaves _symbols unchanged. Tokens read up to that point stay
            // consumed.
            if (next == null || !IsIdentifier(next))
                return;

            // The symbol receives the current position stack, which lookups later read back as
            // DefinedPosition.
            var newSymbol = new PreprocessorSymbol(next, _position);
            // The token directly after the name decides the form. '(' with no space starts a
            // parameter list, while `define X (a)` has whitespace first, so it defines X with body
            // `(a)`.
            next = NextToken();
            if (next == null)
                return;

            List<PreprocessorSymbol> list;
            if (next.Type == UcGrammarParser.LPAREN)
            {
                // A non-null list marks the macro as taking arguments. Even `()` gives an empty
                // list, so each invocation still calls ReadArguments with cardinality 0.
                newSymbol._parameters = new List<string>();

                // Each pass accepts one identifier and then expects ',' or ')'. For `(a, b)`: a is
                // added and ',' repeats the loop, then b is added and ')' leaves it. A ')' seen at
                // once gives an empty list.
                do
                {
                    next = NextNonWhitespaceToken();
                    if (next == null || (!IsIdentifier(next) && next.Type != UcGrammarParser.RPAREN))
                        return;

                    if (next.Type != UcGrammarParser.RPAREN)
                    {
                        newSymbol._parameters.Add(next.Text);
                        next = NextNonWhitespaceToken();
                    }

                    if (next == null)
                        return;
                } while (next.Type == UcGrammarParser.COMMA);

                if (next.Type != UcGrammarParser.RPAREN)
                    return;

                next = NextToken();
            }

            // The body is read only when whitespace follows the name or parameter list; that
            // whitespace token is not part of the body. With a newline here, _replacement is never
            // assigned.
            if (next.Type == UcGrammarParser.WS)
            {
                List<IToken> replacement = new List<IToken>();
                bool oldPreventEvaluation = _preventEvaluation;
                try
                {
                    // While capturing the body, directive tokens inside it are stored as they are
                    // instead of being evaluated. Nested references therefore expand only when
                    // this macro is expanded. The finally block restores the caller's flag.
                    _preventEvaluation = true;

                    for (; ; )
                    {
                        IToken token = NextToken();
                        if (token == null)
                            break;

                        // The newline that ends the body is consumed and not stored.
                        if (token.Type == UcGrammarParser.EOF || token.Type == UcGrammarParser.NEWLINE)
                            break;

                        replacement.Add(token);
                    }
                }
                finally
                {
                    _preventEvaluation = oldPreventEvaluation;
                }

                newSymbol._replacement = replacement.ToArray();
            }

            // Definitions are appended, so one name can hold several entries, each bounded by its
            // defined and undefined positions. Lookup ignores case because of the dictionary's
            // comparer.
            if (!_symbols.TryGetValue(newSymbol._text, out list))
            {
                list = new List<PreprocessorSymbol>();
                _symbols[newSymbol._text] = list;
            }

            list.Add(newSymbol);
        }

        /// <summary>
        /// Handle an <c>`if</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppif&gt; :
        /// 'IF' &lt;macro_invocation&gt; '\n'</c></para>
        /// </remarks>
        private void HandleIf()
        {
            HandleIf(false);
        }

        /// <summary>
        /// Handle an <c>`ifcondition</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppif&gt; :
        /// 'IF' &lt;macro_invocation&gt; '\n'</c></para>
        /// </remarks>
        private void HandleIfCondition()
        {
            HandleIf(true);
        }

        /// <summary>
        /// Consumes `(condition)` up to the matching ')' and pushes one conditional level.
        /// Directive tokens inside the condition pass through NextToken first. For example,
        /// `if(`isdefined(X))` sees the synthetic token pushed by HandleIsDefined when X is
        /// defined, and sees nothing when it is not.
        /// </summary>
        private void HandleIf(bool booleanConditions)
        {
            IToken next = NextNonWhitespaceToken();
            if (next == null || next.Type != UcGrammarParser.LPAREN)
                return;

            bool result = false;

            // Read to the closing parenthesis. Can possibly be an expression that includes parenthesis..
            int parenthesisDepth = 0;
            int macroParenthesisDepth = 0;
            for (; ; )
            {
                IToken token = NextToken();
                // At EOF no level is pushed.
                if (token == null || token.Type == UcGrammarParser.EOF)
                    return;

                switch (token.Type)
                {
                case UcGrammarParser.LPAREN:
                    parenthesisDepth++;
                    break;

                case UcGrammarParser.RPAREN:
                    if (parenthesisDepth == 0)
                    {
                        PushConditional(result);
                        return;
                    }

                    parenthesisDepth--;
                    break;

                // After more than 15 newlines inside the condition, it gives up without pushing a
                // level.
                case UcGrammarParser.NEWLINE:
                    macroParenthesisDepth++;
                    if (macroParenthesisDepth > 15)
                        return;
                    break;

                default:
                    // continue on to the result-building code
                    break;
                }

                // Once true, the result stays true. Plain `if` is true when any non-blank token
                // comes before the closing ')'. `ifcondition` is true only when some token's
                // trimmed text is "true", ignoring case: `ifcondition(TRUE)` gives true, while
                // `ifcondition(false)` and `ifcondition()` give false. The closing ')' returns
                // before reaching this check, so it never counts.
                if (!result)
                {
                    if ((token.Text ?? string.Empty).Trim().Length > 0)
                    {
                        if (booleanConditions)
                        {
                            string tokenText = token.Text;
                            result = tokenText != null && string.Equals(tokenText.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle an <c>`ifdef</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppifdef&gt;: 'IFDEF' '(' &lt;IDENTIFIER&gt; ')' '\n'</c></para>
        /// </remarks>
        private void HandleIfdef()
        {
            HandleIfDefined(false);
        }

        /// <summary>
        /// Handle an `ifndef preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppifndef&gt;: 'IFNDEF' '(' &lt;IDENTIFIER&gt; ')' '\n'</c></para>
        /// </remarks>
        private void HandleIfndef()
        {
            HandleIfDefined(true);
        }

        /// <summary>
        /// After '(' the identifier test is done by HandleIsDefined without consuming parentheses.
        /// A passing test pushes a non-blank string token that the loop below reads before ')',
        /// which makes the result true. Trace for `ifdef(FOO)` with FOO defined: '(' is read, FOO
        /// is read, the string token is pushed, the loop reads it (true), then ')' pushes a true
        /// level.
        /// </summary>
        private void HandleIfDefined(bool invert)
        {
            IToken next = NextNonWhitespaceToken();
            if (next == null || next.Type != UcGrammarParser.LPAREN)
                return;

            HandleIsDefined(invert, false);

            bool result = false;

            // Read to the closing parenthesis. Can possibly be an expression that includes parenthesis..
            int parenthesisDepth = 0;
            int macroParenthesisDepth = 0;
            for (; ; )
            {
                IToken token = NextToken();
                if (token == null || token.Type == UcGrammarParser.EOF)
                    return;

                switch (token.Type)
                {
                case UcGrammarParser.LPAREN:
                    parenthesisDepth++;
                    break;

                case UcGrammarParser.RPAREN:
                    if (parenthesisDepth == 0)
                    {
                        PushConditional(result);
                        return;
                    }

                    parenthesisDepth--;
                    break;

                case UcGrammarParser.NEWLINE:
                    macroParenthesisDepth++;
                    if (macroParenthesisDepth > 15)
                        return;
                    break;

                default:
                    // continue on to the result-building code
                    break;
                }

                if (!result)
                {
                    if ((token.Text ?? string.Empty).Trim().Length > 0)
                        result = true;
                }
            }
        }

        /// <summary>
        /// A block is live only inside a live enclosing block. The depths of the levels whose
        /// chain has taken a branch are kept, so later `elseif and `else branches stay hidden.
        /// </summary>
        private void PushConditional(bool active)
        {
            // Worked example: `if(A)` with A true and an empty stack pushes true at depth 1 and
            // records depth 1 as taken. Inside an inactive parent, the new level is false whatever
            // the condition. A false push removes any stale entry left at the same depth by an
            // earlier chain.
            active = active && (_conditionalCode.Count == 0 || _conditionalCode.Peek());
            _conditionalCode.Push(active);
            if (active)
                _takenBranches.Add(_conditionalCode.Count);
            else
                _takenBranches.Remove(_conditionalCode.Count);
        }

        /// <summary>
        /// Handle an <c>`elseif</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppelseif&gt; : 'ELSEIF' &lt;macro_invocation&gt; '\n' (.)*?
        /// &lt;ppendif&gt;</c></para>
        /// </remarks>
        private void HandleElseIf()
        {
            // With no open conditional, a stray `elseif` is ignored without reading its condition.
            if (_conditionalCode.Count <= 0)
                return;

            // A branch that is already taken forces every later `elseif to false. The level
            // stays on the stack for `endif to pop.
            bool taken = _takenBranches.Contains(_conditionalCode.Count);
            // The taken flag is read before Pop because the set is keyed by the depth that
            // includes this level.
            if (_conditionalCode.Pop() || taken)
            {
                // one of the previous if/elseif directives triggered
                _conditionalCode.Push(false);
                return;
            }

            // Neither this branch nor an earlier one in the chain was taken. The popped level is
            // replaced by whatever HandleIf pushes at the same depth. Example: `if(false)` puts
            // false at depth 1; then `elseif(x)` pops it and HandleIf pushes true, marking depth 1
            // as taken.
            HandleIf();
        }

        /// <summary>
        /// Handle an <c>`else</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppelse&gt; : 'ELSE' '\n' (.)*? &lt;ppendif&gt;</c></para>
        /// </remarks>
        private void HandleElse()
        {
            if (_conditionalCode.Count > 0)
            {
                // Depth is read before Pop so that it matches the key PushConditional used.
                bool taken = _takenBranches.Contains(_conditionalCode.Count);
                bool value = _conditionalCode.Pop();
                // The `else` branch is live only when the current branch was inactive, no earlier
                // branch in the chain was taken, and the parent is live. Example: `if(A)` with A
                // true leaves true and taken at depth 1, so `else` pushes false.
                _conditionalCode.Push(!value && !taken && (_conditionalCode.Count == 0 || _conditionalCode.Peek()));
            }
        }

        /// <summary>
        /// Handle an <c>`endif</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppendif&gt; : 'ENDIF' '\n'</c></para>
        /// </remarks>
        private void HandleEndif()
        {
            // An `endif` with no open level is ignored. The taken entry for this depth stays in
            // the set until the next PushConditional at that depth overwrites or removes it.
            if (_conditionalCode.Count > 0)
                _conditionalCode.Pop();
        }

        /// <summary>
        /// Handle an <c>`include</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppinclude&gt;: 'INCLUDE' '(' &lt;PATH|IDENTIFIER&gt; ')' '\n'</c></para>
        /// <para>&nbsp;</para>
        /// <para><c>&lt;PATH&gt;: (IDENTIFIER | '.' | '/' | '\\' | '-')+</c></para>
        /// </remarks>
        private void HandleInclude()
        {
            // NextToken has already stored the `include token as the current token, so this is the
            // directive itself.
            IToken directive = _position.Peek().CurrentToken;
            IToken token = NextNonWhitespaceToken();
            if (token == null || token.Type != UcGrammarParser.LPAREN)
                return;

            string filename = string.Empty;
            TextSpan span = new TextSpan();
            // TextSpan lines are zero-based while token lines are one-based. The span starts at
            // the directive's column and is closed just past ')' below.
            span.iStartLine = span.iEndLine = directive.Line - 1;
            span.iStartIndex = directive.CharPositionInLine;

            // read to the next right paren
            for (; ; )
            {
                token = NextToken();
                // A newline or EOF before ')' abandons the directive and includes nothing.
                if (token == null || token.Type == UcGrammarParser.NEWLINE || token.Type == UcGrammarParser.EOF)
                    return;

                if (token.Type == UcGrammarParser.RPAREN)
                {
                    span.iEndIndex = token.CharPositionInLine + 1;
                    break;
                }

                // Raw token texts are joined, so a path that the lexer splits into several tokens
                // is rebuilt as written. Inner whitespace is kept; only the ends are trimmed.
                filename += token.Text;
            }

            filename = filename.Trim();
            if (string.IsNullOrEmpty(filename))
                return;

            IncludeFile(filename, span);
        }

        /// <summary>
        /// Handle an <c>`isdefined</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppisdefined&gt;: 'ISDEFINED' &lt;macro_invocation&gt; '\n'</c></para>
        /// </remarks>
        private void HandleIsDefined()
        {
            HandleIsDefined(false, true);
        }

        /// <summary>
        /// Handle an <c>`notdefined</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppnotdefined&gt;: 'NOTDEFINED' &lt;macro_invocation&gt; '\n'</c></para>
        /// </remarks>
        private void HandleNotDefined()
        {
            HandleIsDefined(true, true);
        }

        /// <summary>
        /// A symbol counts as defined here when some definition sits at or before the current
        /// position and is either still live or was undefined at a later position. The first such
        /// definition settles it.
        /// </summary>
        private void HandleIsDefined(bool invert, bool consumeParens)
        {
            if (consumeParens)
            {
                IToken token = NextNonWhitespaceToken();
                if (token == null || token.Type != UcGrammarParser.LPAREN)
                    return;
            }

            bool result = false;

            IToken identifier = NextNonWhitespaceToken();
            if (identifier == null || !IsIdentifier(identifier))
                return;

            List<PreprocessorSymbol> list;
            if (_symbols.TryGetValue(identifier.Text, out list))
            {
                IncludeStackPositionComparer cmp = IncludeStackPositionComparer.Default;
                result = list.FirstOrDefault(
                    sym => cmp.Compare(sym.DefinedPosition, _position) <= 0
                        && (sym.UndefinedPosition == null || cmp.Compare(sym.UndefinedPosition, _position) > 0))
                    != null;
            }

            // defer until parameter is cleared from the queue, so the symbol can be properly
            // diagnosed as in-use
            if (consumeParens)
                NextNonWhitespaceToken();

            // The token is pushed when the test passes: `isdefined` of a defined name, or
            // `notdefined` of an undefined one. Example: `notdefined(X)` with X undefined gives
            // result false and invert true, so it pushes. A failing test expands to nothing.
            if (result == !invert)
            {
                // Needs to be inserted so the evaluation doesn't discover a previous usage of the
                // symbol that would negate the result
                _tokenQueue.Push(new Queue<IToken>(Enumerable.Repeat<IToken>(new CommonToken(UcGrammarParser.STRING, "\"1\""), 1)));
                // Sentinel position with no token. NextToken pops it together with its queue once
                // the queue is empty.
                _position.Push(new SourcePosition(InternalIncludeFilename, null));
            }
        }

        /// <summary>
        /// Handle an <c>`undefine</c> preprocessor directive.
        /// </summary>
        /// <remarks>
        /// <para><c>&lt;ppundefine&gt; :
        /// 'UNDEFINE' '(' macro_name ')' '\n'</c></para>
        /// </remarks>
        private void HandleUndefine()
        {
            // Marks the first earlier, still-live definition as ending at the current position. A
            // name with no entry changes nothing.
            IToken token = NextNonWhitespaceToken();
            if (token == null || token.Type != UcGrammarParser.LPAREN)
                return;

            IToken id = NextNonWhitespaceToken();
            if (id == null || !IsIdentifier(id))
                return;

            List<PreprocessorSymbol> list;
            if (_symbols.TryGetValue(id.Text, out list))
            {
                IncludeStackPositionComparer cmp = IncludeStackPositionComparer.Default;
                PreprocessorSymbol prev = list.FirstOrDefault(
                    sym => cmp.Compare(sym.DefinedPosition, _position) <= 0
                        && sym.UndefinedPosition == null);

                if (prev != null)
                    prev.UndefinedPosition = _position;
            }

            // Consumes the token after the name, which is expected to be ')' but is not checked.
            NextNonWhitespaceToken();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Sentinel file names for the positions of synthetic tokens and of macro expansions.
        /// </summary>
        private static readonly string InternalIncludeFilename = "NFRINGE_INTERNAL";
        private static readonly string UnknownIncludeFilename = "MACRO_EXPANSION";
        /// <summary>
        /// Matches text that starts with a word character other than a digit (a letter or
        /// underscore) and continues with word characters to the end.
        /// </summary>
        private static readonly Regex IdentifierRegex = new Regex(@"^[^\W\d][\w]*$", RegexOptions.Compiled);

        /// <summary>
        /// Token arrays of lexed include files, keyed by full path. The dictionary is static, so it
        /// is shared by all instances, and every access goes through a lock on it.
        /// </summary>
        private static Dictionary<string, IToken[]> _includesCache = new Dictionary<string, IToken[]>();

        private readonly ITokenSource _tokenSource;
        private readonly IAntlrErrorHandler _errorHandler;

        /// <summary>
        /// Per name, every definition in the order it was seen. The comparer set in the constructor
        /// makes names ignore case.
        /// </summary>
        private readonly Dictionary<string, List<PreprocessorSymbol>> _symbols;
        /// <summary>
        /// Pending token streams, with the top queue read first. Above the base entry, each queue
        /// pairs one-to-one with an entry in _position.
        /// </summary>
        private readonly Stack<Queue<IToken>> _tokenQueue;
        /// <summary>
        /// One entry per open conditional level. True means tokens at this level are live.
        /// </summary>
        private readonly Stack<bool> _conditionalCode;
        /// <summary>
        /// Depths whose if/elseif chain has already taken a branch.
        /// </summary>
        private readonly HashSet<int> _takenBranches;
        /// <summary>
        /// The bottom entry stands for the main source. The top entry's CurrentToken is replaced
        /// each time a token is read from its level.
        /// </summary>
        private readonly Stack<SourcePosition> _position;

        /// <summary>
        /// Set while capturing a macro body or skipping a line, so directive tokens are not
        /// evaluated.
        /// </summary>
        private bool _preventEvaluation;

        public PreprocessorState(ITokenSource source, IAntlrErrorHandler errorHandler)
        {
            _tokenSource = source;
            _errorHandler = errorHandler;
            _symbols = new Dictionary<string, List<PreprocessorSymbol>>(StringComparer.OrdinalIgnoreCase);
            _tokenQueue = new Stack<Queue<IToken>>();
            _conditionalCode = new Stack<bool>();
            _takenBranches = new HashSet<int>();
            _position = new Stack<SourcePosition>();
            // The base entry keeps _position non-empty, so NextToken's Pop/Push on the top entry
            // works even when no queue is pending.
            _position.Push(new SourcePosition(source.SourceName, null));
        }

        /// <summary>
        /// The live position stack, enumerated top (innermost) first.
        /// </summary>
        public IEnumerable<SourcePosition> Position
        {
            get
            {
                return _position;
            }
        }

        /// <summary>
        /// Resolves the file in this order: next to the current source; then, when the source lies
        /// in a folder named "classes", next to that folder's grandparent; then in the solution's
        /// "Core" folder; then in the solution folder; then under a few built-in names. A path that
        /// resolves to the current source returns without including anything. Found text is lexed
        /// once, cached, and pushed as a token queue. Anything else produces a warning.
        /// </summary>
        public void IncludeFile(string filename, TextSpan sourceSpan)
        {
            string fullPathFilename = null;

            // For a rooted name, Path.Combine in the later probes returns the name itself, so
            // those probes test it directly.
            if (!Path.IsPathRooted(filename))
            {
                UcGrammarLexer lexer = _tokenSource as UcGrammarLexer;
                if (lexer != null && lexer.SourceName != null)
                {
                    string path = Path.Combine(Path.GetDirectoryName(lexer.SourceName), filename);
                    if (File.Exists(path))
                    {
                        filename = path;
                        fullPathFilename = Path.GetFullPath(filename);
                        if (fullPathFilename.Equals(Path.GetFullPath(lexer.SourceName), StringComparison.OrdinalIgnoreCase))
                            return;
                    }
                }
            }

            try
            {
                UcGrammarLexer lexer = _tokenSource as UcGrammarLexer;
                if (lexer != null && lexer.SourceName != null)
                {
                    string currentDirectory = Path.GetDirectoryName(lexer.SourceName);
                    if (Path.GetFileName(currentDirectory).Equals("classes", StringComparison.OrdinalIgnoreCase))
                    {
                        // Example: for a source at root\Pkg\Classes\A.uc, currentDirectory is
                        // root\Pkg\Classes, and this probes root\filename. A hit here replaces the
                        // result of the first probe.
                        string path = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(currentDirectory)), filename);
                        if (File.Exists(path))
                        {
                            filename = path;
                            fullPathFilename = Path.GetFullPath(filename);
                            if (fullPathFilename.Equals(Path.GetFullPath(lexer.SourceName), StringComparison.OrdinalIgnoreCase))
                                return;
                        }
                    }
                }
            }
            catch
            {
            }

            // Without a solution, or when GetSolutionInfo fails, solutionDirectory stays null and
            // both solution probes are skipped.
            if (fullPathFilename == null)
            {
                string solutionDirectory = null;

                IVsSolution pSolution = VSServices.Solution;
                if (pSolution != null)
                {
                    string solutionFile, userOptionsFile;
                    if (ErrorHandler.Failed(pSolution.GetSolutionInfo(out solutionDirectory, out solutionFile, out userOptionsFile)))
                        solutionDirectory = null;
                }

                if (solutionDirectory != null)
                {
                    string coreDirectory = Path.Combine(solutionDirectory, "Core");
                    if (File.Exists(Path.Combine(coreDirectory, filename)))
                        fullPathFilename = Path.GetFullPath(Path.Combine(coreDirectory, filename));

                    if (fullPathFilename == null)
                    {
                        if (File.Exists(Path.Combine(solutionDirectory, filename)))
                            fullPathFilename = Path.GetFullPath(Path.Combine(solutionDirectory, filename));
                    }
                }
            }

            string contents = null;
            IToken[] cachedTokenStream = null;

            if (fullPathFilename != null)
            {
                bool usedCache;
                lock (_includesCache)
                {
                    // The lock covers only the lookup. On a hit the file is not read again.
                    usedCache = _includesCache.TryGetValue(fullPathFilename, out cachedTokenStream);
                }

                if (!usedCache)
                {
                    if (File.Exists(fullPathFilename))
                        contents = File.ReadAllText(fullPathFilename);
                }
            }
            else if (filename == "Globals.uci")
            {
                contents = Resources.Globals;
            }
            else if (filename == "nFringeGlobals.uci")
            {
                contents = Resources.ImplicitGlobals;
            }
            else if (filename == @"..\Globals.uci")
            {
                contents = string.Empty;
            }

            if (cachedTokenStream != null)
            {
                // A new Queue is filled from the cached array, so reading from it leaves the cache
                // entry intact.
                _tokenQueue.Push(new Queue<IToken>(cachedTokenStream));
                _position.Push(new SourcePosition(fullPathFilename ?? filename, null));
            }
            else if (contents != null)
            {
                UcGrammarLexer lexer = new UcGrammarLexer(new ANTLRStringStream(contents, fullPathFilename));
                Queue<IToken> tokenStream = new Queue<IToken>();

                for (; ; )
                {
                    IToken next = lexer.NextToken();
                    // The EOF token of the included text is not queued, so only the outer source
                    // ends the stream.
                    if (next == null || next.Type == UcGrammarParser.EOF)
                        break;

                    // remap token offset
                    next.Line = sourceSpan.iStartLine + 1;
                    next.CharPositionInLine = sourceSpan.iStartIndex;

                    tokenStream.Enqueue(next);
                }

                // Only resolved files are cached. Resource-backed contents are lexed again on each
                // include.
                if (!string.IsNullOrEmpty(fullPathFilename))
                {
                    lock (_includesCache)
                    {
                        _includesCache[fullPathFilename] = tokenStream.ToArray();
                    }
                }

                _tokenQueue.Push(tokenStream);
                _position.Push(new SourcePosition(fullPathFilename ?? filename, null));
            }
            else
            {
                if (_errorHandler != null)
                {
                    int line = sourceSpan.iStartLine + 1;
                    int column = sourceSpan.iStartIndex;
                    int underlineLength = sourceSpan.iEndIndex - sourceSpan.iStartIndex;

                    // The warning is added only when the span has a positive width, since
                    // iEndIndex is set only once ')' is found.
                    if (underlineLength > 0)
                        _errorHandler.AddError(string.Format("Could not find `include file '{0}'", filename), line, column, underlineLength, Microsoft.VisualStudio.Package.Severity.Warning, false);
                }
            }
        }

        /// <summary>
        /// Steps: drop exhausted queues, take a token from the top queue or else from the source,
        /// record it as the current position, evaluate directives, and finally hide tokens in
        /// inactive blocks. Handlers call back into this method to read their arguments, and each
        /// directive case returns a further NextToken, so the directive token itself is never
        /// returned.
        /// </summary>
        public IToken NextToken()
        {
            // Queues and positions are popped together to keep them paired.
            while (_tokenQueue.Count > 0 && _tokenQueue.Peek().Count == 0)
            {
                _tokenQueue.Pop();
                _position.Pop();
            }

            IToken result = null;
            while (result == null && _tokenQueue.Count > 0)
            {
                result = _tokenQueue.Peek().Dequeue();
                // Null entries in a queue are skipped. If one empties its queue, that queue and
                // its position are dropped.
                if (result == null)
                {
                    if (_tokenQueue.Peek().Count == 0)
                    {
                        _tokenQueue.Pop();
                        _position.Pop();
                    }
                }
                else
                {
                    _position.Push(new SourcePosition(_position.Pop().FileName, result));
                }
            }

            if (result == null)
            {
                result = _tokenSource.NextToken();
                // The queue stack is empty at this point, so the top of _position is the base
                // entry for the main source.
                _position.Push(new SourcePosition(_position.Pop().FileName, result));
            }

            // this is a quick-and-dirty preprocessor implementation. The pseudo-preprocessor rules
            // in UnrealScript.g are still present as fallback handling for the situations where
            // 'if is terminated by ')' ... etc.
            if (!_preventEvaluation && result.Type == UcGrammarParser.DIRECTIVE)
            {
                // unrealscript identifiers are case-insensitive
                string resultDirective = result.Text.ToUpperInvariant();
                switch (resultDirective)
                {
                case "DEFINE":
                    // A `define in an inactive block is skipped to the end of its line with
                    // evaluation off, so its body is not evaluated.
                    if (!_preventEvaluation && (_conditionalCode.Count == 0 || _conditionalCode.Peek()))
                    {
                        // `define introduces a new macro replacement, which is moved to the queue
                        // for immediate expansion
                        HandleDefine();
                    }
                    else
                    {
                        ScanToToken(UcGrammarParser.NEWLINE, true);
                    }

                    Queue<IToken> directiveQueue = new Queue<IToken>();
                    // Whichever branch ran, one hidden empty token is queued with a sentinel
                    // position.
                    directiveQueue.Enqueue(new CommonToken(6, string.Empty) { Channel = Lexer.Hidden }); // hidden token for zero-width replacement
                    _tokenQueue.Push(directiveQueue);
                    _position.Push(new SourcePosition(InternalIncludeFilename, null));

                    return NextToken();

                // Conditionals are evaluated even inside inactive blocks, so `endif` pairs stay
                // balanced. PushConditional forces nested levels false.
                case "IF":
                    if (!_preventEvaluation)
                        HandleIf();

                    return NextToken();

                case "IFDEF":
                    if (!_preventEvaluation)
                        HandleIfdef();

                    return NextToken();

                case "IFNDEF":
                    if (!_preventEvaluation)
                        HandleIfndef();

                    return NextToken();

                case "ELSEIF":
                    if (!_preventEvaluation)
                        HandleElseIf();

                    return NextToken();

                case "IFCONDITION":
                    if (!_preventEvaluation)
                        HandleIfCondition();

                    return NextToken();

                case "ELSE":
                    if (!_preventEvaluation)
                        HandleElse();

                    return NextToken();

                case "ENDIF":
                    if (!_preventEvaluation)
                        HandleEndif();

                    return NextToken();

                case "INCLUDE":
                    if (!_preventEvaluation && (_conditionalCode.Count == 0 || _conditionalCode.Peek()))
                        HandleInclude();
                    else
                        ScanToToken(UcGrammarParser.NEWLINE, true);

                    return NextToken();

                case "ISDEFINED":
                    if (!_preventEvaluation)
                        HandleIsDefined();

                    return NextToken();

                case "NOTDEFINED":
                    if (!_preventEvaluation)
                        HandleNotDefined();

                    return NextToken();

                case "UNDEFINE":
                    if (!_preventEvaluation && (_conditionalCode.Count == 0 || _conditionalCode.Peek()))
                        HandleUndefine();
                    else
                        ScanToToken(UcGrammarParser.NEWLINE, true);

                    return NextToken();

                default:
                    // In an inactive block a macro reference is hidden, not expanded.
                    if (_conditionalCode.Count > 0 && !_conditionalCode.Peek())
                    {
                        result.Channel = Lexer.Hidden;
                        return result;
                    }

                    List<PreprocessorSymbol> list;
                    // An unknown name gets an empty list, so sym is null and the reference is
                    // dropped.
                    if (!_symbols.TryGetValue(result.Text, out list))
                        list = new List<PreprocessorSymbol>();

                    IncludeStackPositionComparer cmp = IncludeStackPositionComparer.Default;

                    // The definition must lie strictly before the reference.
                    PreprocessorSymbol sym = list.FirstOrDefault(
                        item => cmp.Compare(item.DefinedPosition, _position) < 0
                            && (item.UndefinedPosition == null || cmp.Compare(item.UndefinedPosition, _position) > 0));

                    if (sym == null)
                        return NextToken();

                    // begin macro replacement
                    IEnumerable<IToken>[] parameters = null;
                    // For a macro with a parameter list, the invocation's `(...)` is read here,
                    // right after the name.
                    if (sym._parameters != null)
                        parameters = ReadArguments(sym._parameters.Count);

                    // The expansion is pushed so that its tokens are read before anything after
                    // the invocation. Its sentinel position is popped when the queue empties.
                    _tokenQueue.Push(new Queue<IToken>(sym.Expand((CommonToken)result, parameters)));
                    _position.Push(new SourcePosition(UnknownIncludeFilename, null));

                    // continue to the first token of the macro replacement
                    return NextToken();
                }
            }

            // EOF is never hidden. A new token is built instead of changing result's Channel, so
            // the token object, which may be held in the include cache, keeps its channel.
            if (_conditionalCode.Count > 0 && !_conditionalCode.Peek() && result.Type != UcGrammarParser.EOF && result.Channel != Lexer.Hidden)
            {
                result = new CommonToken(result) { Channel = Lexer.Hidden };
                return result;
            }

            return result;
        }

        private bool ScanToToken(int type)
        {
            return ScanToToken(type, false);
        }

        /// <summary>
        /// Reads tokens through the target type or EOF; the target token is consumed. It returns
        /// true only when the target was found. Passing true for preventEvaluations leaves
        /// directives on the skipped span unevaluated, and the finally block restores the caller's
        /// flag.
        /// </summary>
        private bool ScanToToken(int type, bool preventEvaluations)
        {
            bool oldPreventEvaluation = _preventEvaluation;
            _preventEvaluation |= preventEvaluations;
            try
            {
                IToken token = NextToken();
                while (token != null && token.Type != UcGrammarParser.EOF && token.Type != type)
                    token = NextToken();

                return token != null && token.Type == type;
            }
            finally
            {
                _preventEvaluation = oldPreventEvaluation;
            }
        }

        /// <summary>
        /// Hidden tokens and directives are rejected before the text is matched, so whitespace and
        /// directive names never count as identifiers.
        /// </summary>
        private static bool IsIdentifier(IToken token)
        {
            if (token == null)
                return false;

            if (token.Channel == Lexer.Hidden)
                return false;

            if (token.Type == UcGrammarParser.DIRECTIVE)
                return false;

            if (token.Text == null)
                return false;

            return IdentifierRegex.IsMatch(token.Text);
        }

        #endregion
    }
}

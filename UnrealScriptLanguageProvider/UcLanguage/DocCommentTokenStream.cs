/*
 * Wraps the parser's token stream to attach documentation comments to the code that follows them.
 * As tokens are skipped or consumed, each DOC_COMMENT token is appended to a comment in progress,
 * and the next LBRACE, RBRACE, SEMI or SF_COMPARE_OPERATOR_ID token closes it through MakeReadOnly
 * and stores it. SkipOffTokenChannels handles hidden tokens and Consume handles on-channel ones,
 * while _lastProcessedTokenIndex keeps each token from being handled twice under repeated
 * lookahead. The DocComment property then finds which stored comment covers the parser's next
 * token.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    [Serializable]
    public class DocCommentTokenStream : AntlrTokenStream
    {
        /// <summary>
        /// DOC_COMMENT tokens are collected into the comment in progress, which is ended by a
        /// LBRACE, RBRACE or SEMI token or by the token type kept in SF_COMPARE_OPERATOR_ID. That
        /// number must match the token type of the lexer in use.
        /// </summary>
        private const int SF_COMPARE_OPERATOR_ID = 6;

        /// <summary>
        /// Comment gathering DOC_COMMENT tokens and not yet closed; null between comments.
        /// </summary>
        private DocComment _currentComment;
        /// <summary>
        /// Closed comments in closing order, which is also start order, keeping the list sorted for
        /// BinarySearch.
        /// </summary>
        private readonly List<DocComment> _comments = new List<DocComment>();
        /// <summary>
        /// Highest token index already handled; -1 before any token.
        /// </summary>
        private int _lastProcessedTokenIndex = -1;

        internal DocCommentTokenStream()
        {
        }

        public DocCommentTokenStream(ITokenSource lexer)
            : base(lexer)
        {
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public DocComment DocComment
        {
            get
            {
                if (_currentComment != null)
                    return _currentComment;

                IToken next = LT(1);
                var fakeComment = DocCommentLocationComparer.FromEndPoint(next.Line - 1, next.CharPositionInLine);
                int index = _comments.BinarySearch(fakeComment, DocCommentLocationComparer.Default);
                if (index < 0)
                    index = ~index - 1;
                if (index < 0)
                    return null;

                DocComment result = _comments[index];
                if (!TextSpanHelper.ContainsInclusive(result.ApplicableSpan, next.Line - 1, next.CharPositionInLine))
                    return null;

                return result;
            }
        }

        /// <summary>
        /// Before moving past the current token, a closing token not yet handled ends the open
        /// comment; other tokens only raise the watermark.
        /// </summary>
        public override void Consume()
        {
            if (_p < Tokens.Count)
            {
                var comparerToken = Tokens[_p];
                switch (comparerToken.Type)
                {
                case SF_COMPARE_OPERATOR_ID:
                case UcGrammarParser.LBRACE:
                case UcGrammarParser.RBRACE:
                case UcGrammarParser.SEMI:
                    if (comparerToken.TokenIndex > _lastProcessedTokenIndex)
                    {
                        FinalizeComment(comparerToken);
                        _lastProcessedTokenIndex = comparerToken.TokenIndex;
                    }
                    break;

                default:
                    _lastProcessedTokenIndex = Math.Max(_lastProcessedTokenIndex, comparerToken.TokenIndex);
                    break;
                }

                base.Consume();
            }
        }

        /// <summary>
        /// Tokens are walked only when i directly follows the last handled token, so a walk
        /// starting further ahead handles nothing. The walk covers tokens from i up to the next
        /// on-channel one, which is left to Consume.
        /// </summary>
        protected override int SkipOffTokenChannels(int i)
        {
            int next = base.SkipOffTokenChannels(i);

            if (i > _lastProcessedTokenIndex + 1)
                return next;

            for (int index = i; index < next; index++)
            {
                var token = Tokens[index];
                switch (token.Type)
                {
                case UcGrammarParser.DOC_COMMENT:
                    // The index check keeps a token reached again through lookahead from being
                    // added twice.
                    if (token.TokenIndex > _lastProcessedTokenIndex)
                    {
                        if (_currentComment == null)
                            _currentComment = new DocComment();
                        // A token that is not a CommonToken arrives as null, which AddText
                        // ignores.
                        _currentComment.AddText(token as CommonToken);
                        _lastProcessedTokenIndex = token.TokenIndex;
                    }
                    break;

                case SF_COMPARE_OPERATOR_ID:
                case UcGrammarParser.LBRACE:
                case UcGrammarParser.RBRACE:
                case UcGrammarParser.SEMI:
                    if (token.TokenIndex > _lastProcessedTokenIndex)
                    {
                        FinalizeComment(token);
                        _lastProcessedTokenIndex = token.TokenIndex;
                    }
                    break;

                default:
                    _lastProcessedTokenIndex = Math.Max(_lastProcessedTokenIndex, token.TokenIndex);
                    break;
                }
            }

            return next;
        }

        /// <summary>
        /// The closing token's line and column become the end of the comment's applicable span, so
        /// the comment covers everything from its start up to that token; with no open comment
        /// nothing happens.
        /// </summary>
        private void FinalizeComment(IToken lastToken)
        {
            if (_currentComment != null)
            {
                _currentComment.MakeReadOnly(lastToken.Line, lastToken.CharPositionInLine);
                _comments.Add(_currentComment);
                _currentComment = null;
            }
        }

        /// <summary>
        /// Orders comments by start position, then by end, using CommentSpan, which both probes and
        /// closed comments have.
        /// </summary>
        private sealed class DocCommentLocationComparer : Comparer<DocComment>
        {
            private static readonly DocCommentLocationComparer _default = new DocCommentLocationComparer();
            /// <summary>
            /// Probes placed before and after any real position.
            /// </summary>
            private static readonly DocComment _minValue = FromEndPoint(-1, -1);
            private static readonly DocComment _maxValue = FromEndPoint(Int32.MaxValue, Int32.MaxValue);

            public static DocCommentLocationComparer Default
            {
                get
                {
                    return _default;
                }
            }

            public static DocComment MinValue
            {
                get
                {
                    return _minValue;
                }
            }

            public static DocComment MaxValue
            {
                get
                {
                    return _maxValue;
                }
            }

            /// <summary>
            /// Builds a zero-width read-only probe at one point for BinarySearch.
            /// </summary>
            public static DocComment FromEndPoint(int line, int column)
            {
                TextSpan span = new TextSpan { iStartLine = line, iStartIndex = column, iEndLine = line, iEndIndex = column };
                return DocComment.FromSpan(span);
            }

            public override int Compare(DocComment x, DocComment y)
            {
                if (TextSpanHelper.StartsBeforeStartOf(x.CommentSpan, y.CommentSpan))
                    return -1;

                if (TextSpanHelper.StartsBeforeStartOf(y.CommentSpan, x.CommentSpan))
                    return 1;

                if (TextSpanHelper.EndsBeforeEndOf(x.CommentSpan, y.CommentSpan))
                    return -1;

                if (TextSpanHelper.EndsBeforeEndOf(y.CommentSpan, x.CommentSpan))
                    return 1;

                return 0;
            }
        }
    }
}

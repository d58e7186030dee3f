using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Walks the colorizer's tokens of a source forwards and backwards across lines. Made at a
    /// column, the walker stands on the token that holds the column, or between tokens (Current is
    /// null) when none does; made with a null token, it stands before the first token of the line.
    /// MoveNext and MovePrevious step over whitespace and comments unless told otherwise, and leave
    /// the walker where it was when there is no token to move to.
    /// </summary>
    public class TokenInfoWalker
    {
        private readonly Source _source;
        private int _line;
        private TokenInfo[] _tokens;
        /// <summary>
        /// The index of Current in the line's tokens or, when Current is null, of the token after
        /// the walker's position.
        /// </summary>
        private int _index;
        private TokenInfo _current;

        public TokenInfoWalker(Source source, int line, int col)
            : this(source, line)
        {
            while (_index < _tokens.Length && _tokens[_index].EndIndex < col)
                _index++;
            if (_index < _tokens.Length && _tokens[_index].StartIndex <= col)
                _current = _tokens[_index];
        }

        public TokenInfoWalker(Source source, int line, TokenInfo token)
            : this(source, line)
        {
            if (token == null)
                return;
            for (int i = 0; i < _tokens.Length; i++)
            {
                if (_tokens[i].StartIndex == token.StartIndex)
                {
                    _index = i;
                    _current = _tokens[i];
                    return;
                }
            }
        }

        private TokenInfoWalker(Source source, int line)
        {
            _source = source;
            IgnoreComments = true;
            IgnoreWhitespace = true;
            _line = line;
            _tokens = GetTokens(line);
        }

        public bool IgnoreComments { get; set; }

        public bool IgnoreWhitespace { get; set; }

        public TokenInfo Current
        {
            get { return _current; }
        }

        public int Line
        {
            get { return _line; }
        }

        public bool IsValid
        {
            get { return _current != null; }
        }

        /// <summary>
        /// The span of the current token, its end exclusive; an empty span at the line without one.
        /// </summary>
        public TextSpan CurrentSpan
        {
            get
            {
                if (_current == null)
                    return new TextSpan { iStartLine = _line, iEndLine = _line };
                return new TextSpan { iStartLine = _line, iStartIndex = _current.StartIndex, iEndLine = _line, iEndIndex = _current.EndIndex + 1 };
            }
        }

        public string CurrentText
        {
            get
            {
                if (_current == null)
                    return null;
                return _source.GetText(_line, _current.StartIndex, _line, _current.EndIndex + 1);
            }
        }

        public TokenInfoWalker Next
        {
            get
            {
                TokenInfoWalker next = Clone();
                next.MoveNext();
                return next;
            }
        }

        public TokenInfoWalker Previous
        {
            get
            {
                TokenInfoWalker previous = Clone();
                previous.MovePrevious();
                return previous;
            }
        }

        public TokenInfoWalker Clone()
        {
            return (TokenInfoWalker)MemberwiseClone();
        }

        public bool MoveNext()
        {
            return Move(true);
        }

        public bool MovePrevious()
        {
            return Move(false);
        }

        private bool Move(bool forward)
        {
            int line = _line;
            TokenInfo[] tokens = _tokens;
            int index = forward ? (_current != null ? _index + 1 : _index) : _index - 1;
            int lineCount = _source.GetLineCount();
            while (true)
            {
                if (index < 0 || index >= tokens.Length)
                {
                    line += forward ? 1 : -1;
                    if (line < 0 || line >= lineCount)
                        return false;
                    tokens = GetTokens(line);
                    index = forward ? 0 : tokens.Length - 1;
                    continue;
                }
                if (!IsSkipped(tokens[index]))
                    break;
                index += forward ? 1 : -1;
            }
            _line = line;
            _tokens = tokens;
            _index = index;
            _current = tokens[index];
            return true;
        }

        private bool IsSkipped(TokenInfo token)
        {
            if (IgnoreWhitespace && token.Type == TokenType.WhiteSpace)
                return true;
            return IgnoreComments && (token.Type == TokenType.Comment || token.Type == TokenType.LineComment);
        }

        private TokenInfo[] GetTokens(int line)
        {
            if (_source == null || line < 0 || line >= _source.GetLineCount())
                return new TokenInfo[0];
            TokenInfo[] tokens = _source.GetColorizer().GetLineInfo(_source.GetTextLines(), line, _source.ColorState);
            return tokens ?? new TokenInfo[0];
        }
    }
}

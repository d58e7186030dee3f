using System;
using System.Collections;
using System.Collections.Generic;
using Antlr.Runtime;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A token stream over the default channel that can also be enumerated. Enumeration reads the
    /// whole source and yields its tokens up to end of file: those on the default channel, or every
    /// token when the stream was made with includeHidden.
    /// </summary>
    [Serializable]
    public class AntlrTokenStream : CommonTokenStream, IEnumerable<IToken>
    {
        private readonly bool _includeHidden;

        public AntlrTokenStream()
        {
        }

        public AntlrTokenStream(ITokenSource tokenSource)
            : this(tokenSource, false)
        {
        }

        public AntlrTokenStream(ITokenSource tokenSource, bool includeHidden)
            : base(tokenSource)
        {
            _includeHidden = includeHidden;
        }

        protected IList<IToken> Tokens
        {
            get { return _tokens; }
        }

        public IEnumerator<IToken> GetEnumerator()
        {
            Fill();
            foreach (IToken token in _tokens)
            {
                if (token.Type == CharStreamConstants.EndOfFile)
                    yield break;
                if (_includeHidden || token.Channel == Channel)
                    yield return token;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

/*
 * An ANTLR character stream whose lookahead can ignore case while the stored text keeps its
 * original case. LA reads from a separate lookahead string, which is lowercased with the invariant
 * culture when case-insensitive. The base stream's data keeps the text as given. Reset swaps in
 * new text on the same stream object and rewinds it, optionally seeking to an offset.
 */
using System;
using Antlr.Runtime;
using ANTLRStringStream = Antlr.Runtime.ANTLRStringStream;

namespace Antlr.VisualStudio.Package
{
    public class MutableStringStream : ANTLRStringStream
    {
        private string _lastring;

        public MutableStringStream(string input)
            : this(input, 0, false)
        {
        }

        public MutableStringStream(string input, int offset, bool caseInsensitiveLookahead, string sourceName = null)
            : base(input, sourceName)
        {

            CaseInsensitiveLookAhead = caseInsensitiveLookahead;

            this.Seek(offset);
            
            if (CaseInsensitiveLookAhead)
                _lastring = input.ToLowerInvariant();
            else
                _lastring = input;
        }

        /// <summary>
        /// A change after construction takes effect only at the next Reset, which rebuilds the
        /// lookahead string.
        /// </summary>
        public bool CaseInsensitiveLookAhead { get; set; }
                
        public override int LA(int i)
        {
            if (i == 0)
            {
                return 0; // undefined
            }

            // LA counts from 1 at position p, and negative values look back. With p = 5, LA(1)
            // reads index 5 and LA(-1) reads index 4. At p = 0, LA(-1) yields EndOfFile.
            if (i < 0)
            {
                i++; // e.g., translate LA(-1) to use offset 0
                if ((p + i - 1) < 0)
                {
                    return CharStreamConstants.EndOfFile; // invalid; no char before first char
                }
            }

            if ((p + i - 1) >= n)
            {
                return CharStreamConstants.EndOfFile;
            }
            return _lastring[p + i - 1];
        }

        public void Reset(string source)
        {
            if (CaseInsensitiveLookAhead)
                _lastring = source.ToLowerInvariant();
            else
                _lastring = source;

            // Data and n are replaced together, so LA's bounds check against n matches the new
            // text.
            this.data = source.ToCharArray();
            this.n = source.Length;
            base.Reset();
        }

        public void Reset(string source, int offset)
        {
            Reset(source);
            this.Seek(offset);
        }
    }
}

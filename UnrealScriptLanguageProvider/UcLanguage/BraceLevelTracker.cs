/*
 * Keeps, for each line of a Visual Studio text buffer, the brace nesting depth and block-comment
 * nesting depth in effect at the start of that line, so callers can ask for the depth at a line or
 * at any position. The constructor runs one synthetic change over the whole buffer to build the
 * table, then subscribes to the buffer's line-text events so later edits update it incrementally.
 * Each change re-scans only the edited lines through AnalyzeNewText and ProcessLine, splices the
 * results in with ReplaceRange, and shifts every later entry by how much the edit moved the end
 * state. A reader-writer lock keeps those updates apart from queries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    public class BraceLevelTracker : IVsTextLinesEvents, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Connection to the buffer's IVsTextLinesEvents; disposing it stops change notifications,
        /// and it is null once Dispose has run.
        /// </summary>
        private ConnectionPointCookie _textLinesEvents;

        /// <summary>
        /// Entry i holds the state at the start of line i, so the list has one more entry than the
        /// buffer has lines, and its last entry is the state after the final line. The two starting
        /// zero entries describe a one-line buffer, which the constructor's first update then
        /// resizes.
        /// </summary>
        private readonly List<BraceLevelData> _braceLevels = new List<BraceLevelData>() { new BraceLevelData(0, 0), new BraceLevelData(0, 0) };

        /// <summary>
        /// Guards _braceLevels: change handling holds the write lock for the whole splice and
        /// shift, and queries take the read lock.
        /// </summary>
        private readonly ReaderWriterLockSlim _braceLevelUpdateLock = new ReaderWriterLockSlim();

        #endregion

        public BraceLevelTracker(IVsTextLines textLines, char openBrace, char closeBrace)
        {
            if (textLines == null)
            {
                throw new ArgumentNullException("textLines");
            }

            TextLines = textLines;
            OpenBraceCharacter = openBrace;
            CloseBraceCharacter = closeBrace;

            int lastLineIndex = 0;
            int lastLineLength = 0;
            ErrorHandler.ThrowOnFailure(textLines.GetLastLineIndex(out lastLineIndex, out lastLineLength));

            TextLineChange[] changes = new[] { new TextLineChange() { iStartLine = 0, iStartIndex = 0, iOldEndLine = 0, iOldEndIndex = 0, iNewEndLine = lastLineIndex, iNewEndIndex = lastLineLength } };
            ((IVsTextLinesEvents)this).OnChangeLineText(changes, 0);

            // Tie into the text change events so the tracked brace levels remain accurate
            _textLinesEvents = new ConnectionPointCookie(textLines, this, typeof(IVsTextLinesEvents));
        }

        public IVsTextLines TextLines { get; private set; }

        public char OpenBraceCharacter { get; private set; }

        public char CloseBraceCharacter { get; private set; }

        public bool IsDisposed { get; private set; }

        public bool IsDisposing { get; private set; }

        #region Public methods

        /// <summary>
        /// Throws if called again while disposal is in progress; a call after disposal has finished
        /// is allowed and finds the cookie already null. IsDisposed is set even when Dispose(true)
        /// throws.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposing)
            {
                throw new InvalidOperationException();
            }

            try
            {
                IsDisposing = true;
                Dispose(true);
            }
            finally
            {
                IsDisposed = true;
                IsDisposing = false;
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Reads the stored entry under the read lock; the infinite timeout makes TryEnterReadLock
        /// wait, and the flag keeps ExitReadLock from running if the lock was not taken. A line
        /// outside 0 to line count raises ArgumentOutOfRangeException from the list.
        /// </summary>
        public int GetBraceLevelAtStartOfLine(int line)
        {
            bool isReadLock = false;
            try
            {
                isReadLock = _braceLevelUpdateLock.TryEnterReadLock(Timeout.Infinite);
                return _braceLevels[line].BraceLevel;
            }
            finally
            {
                if (isReadLock)
                {
                    _braceLevelUpdateLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Converts a buffer offset to a line and column through the text buffer, then uses the
        /// line/column overload.
        /// </summary>
        public int GetBraceLevelAtPosition(int position)
        {
            int line, column;
            ErrorHandler.ThrowOnFailure(TextLines.GetLineIndexOfPosition(position, out line, out column));
            return GetBraceLevelAtPosition(line, column);
        }

        public int GetBraceLevelAtPosition(int line, int column)
        {
            int braceLevel = GetBraceLevelAtStartOfLine(line);

            // for a column of 0, we have brace level at the start of the line
            if (column == 0)
            {
                return braceLevel;
            }

            string prefixLine;
            ErrorHandler.ThrowOnFailure(TextLines.GetLineText(line, 0, line, column, out prefixLine));
            // Counts every brace character in the text before the column and adds the difference
            // to the line's start level, without looking at strings or comments. For a start level
            // of 1 and the prefix "{ a } {", the result is 1 + 2 - 1 = 2.
            int openBraceCount = prefixLine.Count(c => c == OpenBraceCharacter);
            int closeBraceCount = prefixLine.Count(c => c == CloseBraceCharacter);
            return braceLevel + openBraceCount - closeBraceCount;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the managed path does work: it disconnects from the buffer's events so no further
        /// changes reach this tracker.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_textLinesEvents != null)
                {
                    _textLinesEvents.Dispose();
                    _textLinesEvents = null;
                }
            }
        }

        #endregion

        #region IVsTextLinesEvents Members

        void IVsTextLinesEvents.OnChangeLineAttributes(int iFirstLine, int iLastLine)
        {
        }

        /// <summary>
        /// Each change is handled on its own: the text of lines iStartLine through iNewEndLine is
        /// read back from the buffer, newlines are normalized and split into one string per line,
        /// and those lines are analyzed starting from the state stored at the start of iStartLine.
        /// </summary>
        void IVsTextLinesEvents.OnChangeLineText(TextLineChange[] pTextLineChange, int fLast)
        {
            if (pTextLineChange == null)
                return;

            foreach (var changeInternal in pTextLineChange)
            {
                var change = changeInternal;

                // Ignore the column of the change and recalculate each affected line fully below in AnalyzeNewText
                change.iStartIndex = 0;

                // Get text for lines affected by the change
                int lineLength;
                TextLines.GetLengthOfLine(change.iNewEndLine, out lineLength);

                string changedLines;
                TextLines.GetLineText(change.iStartLine, 0, change.iNewEndLine, lineLength, out changedLines);

                bool isUpdateLock = false;

                try
                {
                    // The write lock covers reading the old end state, the splice and the shift,
                    // so a query never sees a half-updated table.
                    isUpdateLock = _braceLevelUpdateLock.TryEnterWriteLock(Timeout.Infinite);

                    // Save original brace level at end of region being changed
                    BraceLevelData originalEndData = _braceLevels[change.iOldEndLine + 1];

                    // Get the new brace levels for the changed lines
                    string[] lines = NormalizeNewLines(changedLines).Split('\n');
                    // The result has one entry per new line, each the state after that line;
                    // ReplaceRange then swaps these in for entries iStartLine + 1 through
                    // iOldEndLine + 1.
                    BraceLevelData[] newBraceLevels = AnalyzeNewText(lines, _braceLevels[change.iStartLine]);

                    // Replace the brace levels for the changed lines with the new brace levels
                    ReplaceRange(_braceLevels, change.iStartLine + 1, change.iOldEndLine - change.iStartLine + 1, newBraceLevels);

                    // Propagate change in uncertainty too
                    BraceLevelData newEndData = _braceLevels[change.iNewEndLine + 1];
                    // originalEndData (the old state after the edited region) and the entry now
                    // after iNewEndLine describe the same boundary. If they differ, every later
                    // entry is shifted by the difference: if the old end state was 2/0 and the new
                    // one 3/0, each following line gains one brace level.
                    if (!originalEndData.Equals(newEndData))
                    {
                        BraceLevelData difference = newEndData - originalEndData;
                        // Starts past iNewEndLine + 1, because that entry already holds the new
                        // end state.
                        for (int i = change.iNewEndLine + 2; i < _braceLevels.Count; i++)
                        {
                            _braceLevels[i] += difference;
                        }
                    }
                }
                finally
                {
                    if (isUpdateLock)
                    {
                        _braceLevelUpdateLock.ExitWriteLock();
                    }
                }
            }
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Overwrites the overlapping part in place, then inserts the surplus or removes the
        /// excess, so the list length changes by replacement.Count - count. With index 3, count 2
        /// and four replacement items, entries 3 and 4 are overwritten and two items are inserted
        /// at 5. With one item, entry 3 is overwritten and entry 4 is removed.
        /// </summary>
        private static void ReplaceRange<T>(List<T> list, int index, int count, IList<T> replacement)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            if (replacement == null)
                throw new ArgumentNullException("replacement");

            if (index < 0)
                throw new ArgumentOutOfRangeException("index");

            if (count < 0)
                throw new ArgumentOutOfRangeException("count");

            if (index + count > list.Count)
                throw new ArgumentException();

            // copy overlapping
            int copyCount = Math.Min(count, replacement.Count);
            for (int i = 0; i < copyCount; i++)
                list[index + i] = replacement[i];

            // copy sizing differential
            if (replacement.Count > count)
                list.InsertRange(index + count, replacement.Skip(count));
            else if (replacement.Count < count)
                list.RemoveRange(index + replacement.Count, count - replacement.Count);
        }

        /// <summary>
        /// Turns CRLF and lone CR into LF so the later split yields one element per line; CRLF must
        /// be replaced first, or each one would become two line breaks.
        /// </summary>
        private static string NormalizeNewLines(string text)
        {
            return text.Replace("\r\n", "\n").Replace('\r', '\n');
        }

        private BraceLevelData[] AnalyzeNewText(string[] lines, BraceLevelData initialState)
        {
            BraceLevelData[] result = new BraceLevelData[lines.Length];
            if (lines.Length == 0)
                return result;

            result[0] = ProcessLine(lines[0], initialState);
            for (int i = 1; i < result.Length; i++)
                result[i] = ProcessLine(lines[i], result[i - 1]);

            return result;
        }

        /// <summary>
        /// Computes the state after one line by handling the first construct it meets (a block
        /// comment delimiter, a quoted literal, a line comment, or plain text up to the next of
        /// those) and recursing on the rest of the line with the updated state. The incoming state
        /// is copied before any change, since it may be an entry of _braceLevels.
        /// </summary>
        private BraceLevelData ProcessLine(string line, BraceLevelData initialState)
        {
            if (line == null)
                throw new ArgumentNullException("line");

            if (initialState == null)
                throw new ArgumentNullException("initialState");

            // An empty remainder, or a line comment outside a block comment, leaves the state
            // unchanged.
            if (line.Length == 0 || (initialState.CommentLevel == 0 && line.StartsWith("//")))
                return new BraceLevelData(initialState);

            int multilineCommentOpen = line.IndexOf("/*");
            if (initialState.CommentLevel > 0)
            {
                int multilineCommentClose = line.IndexOf("*/");
                if (multilineCommentOpen >= 0)
                {
                    if (multilineCommentClose < 0 || multilineCommentClose > multilineCommentOpen)
                    {
                        // the multiline comment was opened and not closed on the same line
                        BraceLevelData newData = new BraceLevelData(initialState);
                        newData.CommentLevel++;
                        return ProcessLine(line.Substring(multilineCommentOpen + 2), newData);
                    }
                }

                if (multilineCommentClose >= 0)
                {
                    // the current multiline comment was closed on this line
                    BraceLevelData newData = new BraceLevelData(initialState);
                    newData.CommentLevel--;
                    return ProcessLine(line.Substring(multilineCommentClose + 2), newData);
                }

                // the-current comment was not terminated in this line
                return new BraceLevelData(initialState);
            }

            // A leading quote begins a string or character literal. The scan looks for the same
            // quote character, skipping each character after a backslash, and resumes after the
            // closing quote with the state unchanged. An unterminated literal ends the line
            // without touching the state, so braces after it on this line are not counted.
            if (line[0] == '\'' || line[0] == '"')
            {
                for (int i = 1; i < line.Length; i++)
                {
                    if (line[i] == '\\')
                    {
                        // skip the next character
                        i++;
                        continue;
                    }

                    if (line[i] == line[0])
                    {
                        // string constant is terminated at this position
                        return ProcessLine(line.Substring(i + 1), initialState);
                    }
                }

                // string constant is not terminated in this line
                return new BraceLevelData(initialState);
            }

            if (line.StartsWith("/*"))
            {
                // skip the '/*' and open a multiline comment
                BraceLevelData newData = new BraceLevelData(initialState);
                newData.CommentLevel++;
                return ProcessLine(line.Substring(2), newData);
            }

            int dblQuoteIndex = line.IndexOf('"');
            int sglQuoteIndex = line.IndexOf('\'');
            int singleLineCommentOpen = line.IndexOf("//");
            int limit = line.Length;

            if (sglQuoteIndex >= 0)
                limit = Math.Min(limit, sglQuoteIndex);

            if (multilineCommentOpen >= 0)
                limit = Math.Min(limit, multilineCommentOpen);

            if (dblQuoteIndex >= 0)
                limit = Math.Min(limit, dblQuoteIndex);

            if (singleLineCommentOpen >= 0)
                limit = Math.Min(limit, singleLineCommentOpen);

            string restrictedLine = limit == line.Length ? line : line.Substring(0, limit);
            // The brace delta of the plain text is added to the incoming level, and the comment
            // depth is kept. For the line { "}" } the text before the quote is "{ ", giving +1;
            // the string branch then skips "}", and the final " }" gives -1, so the net change is
            // 0.
            BraceLevelData result = new BraceLevelData(restrictedLine.Count(c => c == OpenBraceCharacter) - restrictedLine.Count(c => c == CloseBraceCharacter) + initialState.BraceLevel, initialState.CommentLevel);
            if (limit == line.Length)
                return result;

            return ProcessLine(line.Substring(limit), result);
        }

        #endregion

        #region Private Types

        /// <summary>
        /// Mutable pair of brace depth and block-comment depth. Because it is a reference type,
        /// ProcessLine copies a state before changing it, and table updates replace entries with
        /// new instances from the operators instead of editing shared ones.
        /// </summary>
        private sealed class BraceLevelData
        {
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            public BraceLevelData(BraceLevelData other)
                : this(other.BraceLevel, other.CommentLevel)
            {
            }

            public BraceLevelData(int braceLevel, int commentLevel)
            {
                BraceLevel = braceLevel;
                CommentLevel = commentLevel;
            }

            public int BraceLevel
            {
                get;
                set;
            }

            public int CommentLevel
            {
                get;
                set;
            }

            /// <summary>
            /// Component-wise sum and difference; OnChangeLineText takes the difference of two end
            /// states and adds it to later entries.
            /// </summary>
            public static BraceLevelData operator +(BraceLevelData left, BraceLevelData right)
            {
                return new BraceLevelData(left.BraceLevel + right.BraceLevel, left.CommentLevel + right.CommentLevel);
            }

            public static BraceLevelData operator -(BraceLevelData left, BraceLevelData right)
            {
                return new BraceLevelData(left.BraceLevel - right.BraceLevel, left.CommentLevel - right.CommentLevel);
            }

            /// <summary>
            /// Value equality on both levels, which OnChangeLineText uses to detect whether an edit
            /// changed the end state.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
            public override bool Equals(object obj)
            {
                BraceLevelData other = obj as BraceLevelData;
                if (other == null)
                    return false;

                return BraceLevel == other.BraceLevel && CommentLevel == other.CommentLevel;
            }

            /// <summary>
            /// Consistent with Equals, since equal objects have equal levels and therefore equal
            /// hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return BraceLevel ^ CommentLevel;
            }

            public override string ToString()
            {
                return string.Format("Brace/Comment Level: {0}/{1}", BraceLevel, CommentLevel);
            }
        }

        #endregion
    }
}

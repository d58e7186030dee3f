/*
 * Records one syntax error or warning from an ANTLR parse: its message, line, column, length and a
 * warning flag. Errors are ordered, and count as equal, by position alone, line first and then
 * column. Message, length and the warning flag play no part in either.
 */
using System;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Defines an ANTLR syntax error.
    /// </summary>
    public class ParseError : IComparable<ParseError>
    {
        /// <summary>
        /// Codes starting from this number are errors.
        /// </summary>
        internal const int minErr = 50;
        /// <summary>
        /// Codes starting from this number are warnings.
        /// </summary>
        internal const int minWrn = 100;
        public string message;
        public int line, column;
        public int length;
        public bool isWarn;

        internal ParseError(string msg, int lin, int col, int len, bool warningOnly)
        {
            isWarn = warningOnly;
            message = msg;
            line = lin;
            column = col;
            length = len;
        }

        #region IComparable<ParseError> Members

        public int CompareTo(ParseError r)
        {
            if (line < r.line) return -1;
            if (line > r.line) return 1;
            if (column < r.column) return -1;
            if (column > r.column) return 1;

            return 0;
        }

        #endregion

        #region IEquatable<ParseError> Members

        public bool Equals(ParseError r)
        {
            // Matches CompareTo: two errors at the same line and column are equal even if their
            // messages differ.
            return line == r.line && column == r.column;
        }

        #endregion

        /// <summary>
        /// Writes the error to the console with its line and column.
        /// </summary>
        public void Report()
        {
            Console.WriteLine("Line " + line + ", column  " + column + ": " + message);
        }
    }
}

using Microsoft.VisualStudio.Debugger.Interop;
using System;

namespace DebugBase
{
    /// <summary>
    /// Represents an error encountered while parsing an expression.
    /// </summary>
    public class DebugExpressionParseException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebugExpressionParseException"/> class.
        /// </summary>
        /// <param name="parseText">The text to parse.</param>
        /// <param name="flags">Values from the <see cref="enum_PARSEFLAGS"/> enumeration that specify how to
        /// interpret the text.</param>
        /// <param name="radix">The radix to use to interpret any numeric values.</param>
        /// <param name="message">The exception message.</param>
        /// <param name="errorIndex">The index in <see cref="ParseText"/> where the error occurred.</param>
        public DebugExpressionParseException(string parseText, enum_PARSEFLAGS flags, int radix, string message, int errorIndex)
            : base(message)
        {
            // Values are stored exactly as passed. ParseText may be null, errorIndex is not
            // checked against the length of parseText, and radix is not checked against any range.
            ParseText = parseText;
            Flags = flags;
            Radix = radix;
            ErrorIndex = errorIndex;
        }

        /// <summary>
        /// Gets the text to parse.
        /// </summary>
        public string ParseText { get; private set; }

        /// <summary>
        /// Gets values from the <see cref="enum_PARSEFLAGS"/> enumeration that specify how the text should have been
        /// interpreted.
        /// </summary>
        public enum_PARSEFLAGS Flags { get; private set; }

        /// <summary>
        /// Gets the radix to use when interpreting numeric values.
        /// </summary>
        public int Radix { get; private set; }

        /// <summary>
        /// Gets the index in <c>ParseText</c> where the error occurred.
        /// </summary>
        public int ErrorIndex { get; private set; }
    }
}

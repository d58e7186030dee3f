/*
 * Carries a failed parse's message, text, flags, radix and error position;
 * DebugExpressionContext.ParseText catches it and returns the message and ErrorIndex in place of
 * an expression.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    public class DebugExpressionParseException: Exception {
        public DebugExpressionParseException(string parseText, enum_PARSEFLAGS flags, int radix, string message, int errorIndex)
            : base(message) {
            ParseText = parseText;
            this.Flags = flags;
            this.Radix = radix;
            ErrorIndex = errorIndex;
        }

        public string ParseText { get; private set; }
        public enum_PARSEFLAGS Flags { get; private set; }
        public int Radix { get; private set; }
        /// <summary>
        /// ParseText casts this to uint when it fills pichError.
        /// </summary>
        public int ErrorIndex { get; private set; }
    }
}

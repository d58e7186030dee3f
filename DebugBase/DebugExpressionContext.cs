using System;

using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// Supports the debugger's interpretation of language-specific statements and expressions
    /// </summary>
    public abstract class DebugExpressionContext : IDebugExpressionContext2 {
        #region Base Class
        /// <summary>
        /// Parses a statement
        /// </summary>
        /// <param name="text">Statement to parse</param>
        /// <param name="flags">Flags specifying how to parse</param>
        /// <param name="radix">Radix to use</param>
        /// <returns>Parsed expression</returns>
        public abstract IDebugExpression2 Parse(string text, enum_PARSEFLAGS flags, int radix);
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        protected DebugExpressionContext() {
        }

        /// <summary>
        /// Gets the expression&apos;s name
        /// </summary>
        public virtual string Name {
            // The default empty name makes GetName return E_FAIL. Override this to supply a name.
            get { return string.Empty; }
        }


        int IDebugExpressionContext2.GetName(out string pbstrName) {
            pbstrName = this.Name;
            if(string.IsNullOrEmpty(pbstrName))
                return DebugConstants.E_FAIL;
            return 0;
        }

        /// <summary>
        /// Only DebugExpressionParseException is turned into error text and a position. Other
        /// exceptions propagate to the caller.
        /// </summary>
        int IDebugExpressionContext2.ParseText(string pszCode, enum_PARSEFLAGS dwFlags, uint nRadix, out IDebugExpression2 ppExpr, out string pbstrError, out uint pichError) {
            try {
                ppExpr = Parse(pszCode, dwFlags, (int)nRadix);
                pbstrError = null;
                pichError = 0;
                // A null result without an exception gives E_FAIL with no error message and index
                // 0.
                if(ppExpr == null)
                    return DebugConstants.E_FAIL;
                return 0;
            }
            catch(DebugExpressionParseException e) {
                ppExpr = null;
                pbstrError = e.Message;
                // ErrorIndex is cast to uint, so a negative index wraps to a large value.
                pichError = (uint)e.ErrorIndex;
                return DebugConstants.E_FAIL;
            }
        }
    }
}

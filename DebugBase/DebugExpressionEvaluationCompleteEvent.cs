using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// Event representing the completion of an asynchronous expression evaluation
    /// </summary>
    public class DebugExpressionEvaluationCompleteEvent : DebugEventBase, IDebugExpressionEvaluationCompleteEvent2 {
        /// <summary>
        /// There are no setters, so both values are fixed at construction. Either may be null.
        /// </summary>
        private IDebugExpression2 _expression;
        private IDebugProperty2 _result;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="expression">Expression that was evaluated</param>
        /// <param name="result">Property representing the result of evaluation</param>
        public DebugExpressionEvaluationCompleteEvent(IDebugExpression2 expression, IDebugProperty2 result)
            : base(typeof(IDebugExpressionEvaluationCompleteEvent2)) {
            this._expression = expression;
            this._result = result;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="expression">Expression that was evaluated</param>
        /// <param name="result">Property representing the result of evaluation</param>
        /// <param name="attributes">Event flags</param>
        public DebugExpressionEvaluationCompleteEvent(IDebugExpression2 expression, IDebugProperty2 result, DebugEventAttributes attributes)
            : base(typeof(IDebugExpressionEvaluationCompleteEvent2), attributes) {
            this._expression = expression;
            this._result = result;
        }

        int IDebugExpressionEvaluationCompleteEvent2.GetExpression(out IDebugExpression2 ppExpr) {
            // A null expression comes back as null together with E_FAIL.
            ppExpr = this._expression;
            if(ppExpr == null)
                return DebugConstants.E_FAIL;
            return 0;
        }

        int IDebugExpressionEvaluationCompleteEvent2.GetResult(out IDebugProperty2 ppResult) {
            // A null result is reported as E_FAIL, with null in the out parameter.
            ppResult = this._result;
            if(ppResult == null)
                return DebugConstants.E_FAIL;
            return 0;
        }
    }
}

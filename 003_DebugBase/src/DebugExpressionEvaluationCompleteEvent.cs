using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    /// <summary>
    /// Represents an event that occurs after an expression evaluation completes.
    /// </summary>
    public class DebugExpressionEvaluationCompleteEvent : DebugEventBase, IDebugExpressionEvaluationCompleteEvent2
    {
        /// <summary>
        /// Both references are held as given and may be null. The getters below report a null
        /// reference as E_FAIL.
        /// </summary>
        private IDebugExpression2 _expression;
        private IDebugProperty2 _result;

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugExpressionEvaluationCompleteEvent"/> class.
        /// </summary>
        /// <param name="expression">An <see cref="IDebugExpression2"/> object representing an expression to evaluate.</param>
        /// <param name="result">An <see cref="IDebugProperty2"/> representing the result of the expression evaluation.</param>
        public DebugExpressionEvaluationCompleteEvent(IDebugExpression2 expression, IDebugProperty2 result)
            : base(typeof(IDebugExpressionEvaluationCompleteEvent2))
        {
            // Uses the base constructor that takes no attributes, so the event attributes are left
            // to DebugEventBase.
            _expression = expression;
            _result = result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugExpressionEvaluationCompleteEvent"/> class.
        /// </summary>
        /// <param name="expression">An <see cref="IDebugExpression2"/> object representing an expression to evaluate.</param>
        /// <param name="result">An <see cref="IDebugProperty2"/> representing the result of the expression evaluation.</param>
        /// <param name="attributes">Flags that define attributes of this event.</param>
        public DebugExpressionEvaluationCompleteEvent(IDebugExpression2 expression, IDebugProperty2 result,
            DebugEventAttributes attributes)
            : base(typeof(IDebugExpressionEvaluationCompleteEvent2), attributes)
        {
            _expression = expression;
            _result = result;
        }

        /// <summary>
        /// Gets the expression that was being evaluated.
        /// </summary>
        /// <param name="ppExpr">Receives an <see cref="IDebugExpression2"/> object representing the expression.</param>
        /// <returns>If successful, returns S_OK, otherwise returns an error code.</returns>
        int IDebugExpressionEvaluationCompleteEvent2.GetExpression(out IDebugExpression2 ppExpr)
        {
            // The out parameter is assigned before the null check, so on E_FAIL the caller
            // receives null rather than an unassigned value.
            ppExpr = _expression;
            if (ppExpr == null)
            {
                return Constants.E_FAIL;
            }
            return Constants.S_OK;
        }

        /// <summary>
        /// Gets the result of the expression evaluation.
        /// </summary>
        /// <param name="ppResult">Receives an <see cref="IDebugProperty2"/> containing the expression result.</param>
        /// <returns>If successful, returns S_OK, otherwise returns an error code.</returns>
        int IDebugExpressionEvaluationCompleteEvent2.GetResult(out IDebugProperty2 ppResult)
        {
            // As with GetExpression, a null result is handed out together with E_FAIL, so callers
            // must check the return code before using ppResult.
            ppResult = _result;
            if (ppResult == null)
            {
                return Constants.E_FAIL;
            }
            return Constants.S_OK;
        }
    }
}

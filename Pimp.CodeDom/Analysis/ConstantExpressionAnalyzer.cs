/*
 * Wraps an EvaluateConstantExpressionHandler bound to this analyzer, and returns the literal that
 * handler folds an expression to, or null when it is not constant.
 */
namespace Pimp.CodeDom.Analysis
{
    public class ConstantExpressionAnalyzer
    {
        public EvaluateConstantExpressionHandler ExpressionHandler { get; set; }
        public ConstantExpressionAnalyzer() => ExpressionHandler = new EvaluateConstantExpressionHandler(this);
        public ILiteralExpression AnalyzeExpression(IExpression expression) => ExpressionHandler.HandleExpression(expression);
    }
}

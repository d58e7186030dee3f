/*
 * Extension methods on IExpression; each call builds a new analyzer and returns its
 * AnalyzeExpression result, a literal for EvaluateAsConstant or a bool for IsResolved.
 */
namespace Pimp.CodeDom.Analysis.Extensions
{
    public static class IExpressionExtensions
    {
        public static ILiteralExpression EvaluateAsConstant(this IExpression expression)
        {
            return new ConstantExpressionAnalyzer().AnalyzeExpression(expression);
        }
        public static bool IsResolved(this IExpression expression)
        {
            return new IsResolvedAnalyzer().AnalyzeExpression(expression);
        }
    }
}

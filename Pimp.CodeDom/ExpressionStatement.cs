/*
 * Statement node that wraps one expression used as a statement. The one-argument constructor sets
 * it directly.
 */
namespace Pimp.CodeDom
{
    public sealed class ExpressionStatement : Statement, IExpressionStatement
    {
        public ExpressionStatement()
        {
        }

        public ExpressionStatement(IExpression expression)
        {
            Expression = expression;
        }

        public IExpression Expression
        {
            get;
            set;
        }
    }
}

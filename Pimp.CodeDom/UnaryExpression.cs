/*
 * One UnaryOperator applied to an operand. The parameterless constructor leaves Expression null
 * and Operator at the enum's default value.
 */
namespace Pimp.CodeDom
{
    public sealed class UnaryExpression : Expression, IUnaryExpression
    {
        public UnaryExpression()
        {
        }

        public UnaryExpression(IExpression expression, UnaryOperator op)
        {
            this.Expression = expression;
            this.Operator = op;
        }

        public IExpression Expression { get; set; }

        public UnaryOperator Operator { get; set; }
    }
}

/*
 * Expression node that converts an operand to a target type. The two-argument constructor sets
 * both parts, and the empty one leaves them null.
 */
namespace Pimp.CodeDom
{
    public sealed class CastExpression : Expression, ICastExpression
    {
        public CastExpression()
        {
        }

        public CastExpression(IExpression expression, IType targetType)
        {
            Expression = expression;
            TargetType = targetType;
        }

        public IExpression Expression
        {
            get;
            set;
        }

        public IType TargetType
        {
            get;
            set;
        }
    }
}

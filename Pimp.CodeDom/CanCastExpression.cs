/*
 * Expression node that tests whether an expression can be cast to a target type.
 */
namespace Pimp.CodeDom
{
    public sealed class CanCastExpression : Expression, ICanCastExpression
    {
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

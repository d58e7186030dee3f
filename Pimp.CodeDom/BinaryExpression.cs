/*
 * Expression node that combines a left and a right operand with a binary operator. The
 * three-argument constructor sets all parts in one step, and the empty one leaves them at their
 * defaults.
 */
namespace Pimp.CodeDom
{
    public sealed class BinaryExpression : Expression, IBinaryExpression
    {
        public BinaryExpression()
        {
        }

        public BinaryExpression(
            IExpression left, BinaryOperator op, IExpression right)
        {
            Left = left;
            Operator = op;
            Right = right;
        }

        public IExpression Left
        {
            get;
            set;
        }

        public BinaryOperator Operator
        {
            get;
            set;
        }

        public IExpression Right
        {
            get;
            set;
        }
    }
}

/*
 * Holds the two operands of a null-coalescing expression, Condition first and Expression second,
 * in the order the two-argument constructor takes them.
 */
namespace Pimp.CodeDom
{
    public sealed class NullCoalescingExpression : Expression, INullCoalescingExpression
    {
        public NullCoalescingExpression()
        {
        }

        public NullCoalescingExpression(IExpression condition, IExpression expression)
        {
            this.Condition = condition;
            this.Expression = expression;
        }

        public IExpression Condition { get; set; }

        public IExpression Expression { get; set; }
    }
}

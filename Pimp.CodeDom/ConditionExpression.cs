/*
 * Expression node that chooses between two expressions by a condition. The three-argument
 * constructor fills Condition, Then and Else in that order. The parameter is written @else because
 * else is a keyword.
 */
namespace Pimp.CodeDom
{
    public sealed class ConditionExpression : Expression, IConditionExpression
    {
        public ConditionExpression()
        {
        }

        public ConditionExpression(
            IExpression condition, IExpression then, IExpression @else)
        {
            Condition = condition;
            Then = then;
            Else = @else;
        }

        public IExpression Condition
        {
            get;
            set;
        }

        public IExpression Then
        {
            get;
            set;
        }

        public IExpression Else
        {
            get;
            set;
        }
    }
}

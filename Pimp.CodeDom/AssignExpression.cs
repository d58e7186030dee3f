/*
 * Expression node that pairs an assignment target with its value expression. It can be built
 * empty, or with both parts set at once.
 */
namespace Pimp.CodeDom
{
    public sealed class AssignExpression : Expression, IAssignExpression
    {
        public AssignExpression()
        {
        }

        public AssignExpression(IExpression target, IExpression expression)
        {
            Target = target;
            Expression = expression;
        }

        public IExpression Target
        {
            get;
            set;
        }

        public IExpression Expression
        {
            get;
            set;
        }
    }
}

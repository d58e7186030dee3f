/*
 * Statement node with a condition expression, a block for when the condition holds, and an else
 * block.
 */
namespace Pimp.CodeDom
{
    public sealed class ConditionStatement : Statement, IConditionStatement
    {
        public IExpression Condition
        {
            get;
            set;
        }

        public IBlockStatement Then
        {
            get;
            set;
        }

        public IBlockStatement Else
        {
            get;
            set;
        }
    }
}

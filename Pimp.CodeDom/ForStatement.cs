/*
 * Statement node for a loop, made of an initializer statement, a condition expression, an
 * increment statement and a body block. The initializer and the increment are statements, not
 * expressions.
 */
namespace Pimp.CodeDom
{
    public sealed class ForStatement : Statement, IForStatement
    {
        public IStatement Initializer
        {
            get;
            set;
        }

        public IExpression Condition
        {
            get;
            set;
        }

        public IStatement Increment
        {
            get;
            set;
        }

        public IBlockStatement Body
        {
            get;
            set;
        }
    }
}

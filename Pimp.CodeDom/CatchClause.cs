/*
 * Catch clause model with a body block, a filter condition expression and the variable declared
 * for the caught exception.
 */
namespace Pimp.CodeDom
{
    public class CatchClause : ICatchClause
    {
        public IBlockStatement Body
        {
            get;
            set;
        }

        public IExpression Condition
        {
            get;
            set;
        }

        public IVariableDeclaration Variable
        {
            get;
            set;
        }
    }
}

/*
 * Query clause that binds a variable declaration to a source expression.
 */
namespace Pimp.CodeDom
{
    public class FromClause : IFromClause
    {
        public IExpression Expression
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

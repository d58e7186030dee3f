/*
 * Query let clause that binds a variable declaration to an expression.
 */
namespace Pimp.CodeDom
{
    public class LetClause : ILetClause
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

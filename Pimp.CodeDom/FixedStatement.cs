/*
 * Statement node that declares a variable bound to an expression for the span of a body block.
 */
namespace Pimp.CodeDom
{
    public sealed class FixedStatement : Statement, IFixedStatement
    {
        public IBlockStatement Body
        {
            get;
            set;
        }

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

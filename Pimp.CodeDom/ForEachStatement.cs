/*
 * Statement node that runs a body block over an expression. A variable declaration receives each
 * element.
 */
namespace Pimp.CodeDom
{
    public sealed class ForEachStatement : Statement, IForEachStatement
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

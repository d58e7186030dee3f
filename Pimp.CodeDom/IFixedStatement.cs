/*
 * Fixed statement: a variable, its expression, and the block body.
 */
namespace Pimp.CodeDom
{
    public interface IFixedStatement : IStatement
    {
        IBlockStatement Body { get; set; }
        IExpression Expression { get; set; }
        IVariableDeclaration Variable { get; set; }
    }
}

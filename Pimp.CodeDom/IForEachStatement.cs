/*
 * Foreach loop: iteration variable, source expression, and block body.
 */
namespace Pimp.CodeDom
{
    public interface IForEachStatement : IStatement
    {
        IBlockStatement Body { get; set; }
        IExpression Expression { get; set; }
        IVariableDeclaration Variable { get; set; }
    }
}

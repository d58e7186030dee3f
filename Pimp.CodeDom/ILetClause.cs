/*
 * Query let clause binding a variable to an expression.
 */
namespace Pimp.CodeDom
{
    public interface ILetClause : IQueryClause
    {
        IExpression Expression { get; set; }
        IVariableDeclaration Variable { get; set; }
    }
}

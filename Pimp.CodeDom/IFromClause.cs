/*
 * Query from clause binding a variable over a source expression.
 */
namespace Pimp.CodeDom
{
    public interface IFromClause : IQueryClause
    {
        IExpression Expression { get; set; }
        IVariableDeclaration Variable { get; set; }
    }
}

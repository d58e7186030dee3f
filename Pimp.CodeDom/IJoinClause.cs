/*
 * Query join clause: joined variable, In, On and Equality expressions, and an Into variable
 * declaration.
 */
namespace Pimp.CodeDom
{
    public interface IJoinClause : IQueryClause
    {
        IExpression Equality { get; set; }
        IExpression In { get; set; }
        IVariableDeclaration Into { get; set; }
        IExpression On { get; set; }
        IVariableDeclaration Variable { get; set; }
    }
}

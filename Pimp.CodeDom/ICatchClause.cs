/*
 * Catch clause: handler body, filter Condition expression, and caught variable declaration.
 */
namespace Pimp.CodeDom
{
    public interface ICatchClause
    {
        IBlockStatement Body { get; set; }
        IExpression Condition { get; set; }
        IVariableDeclaration Variable { get; set; }
    }
}

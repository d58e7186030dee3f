/*
 * Lambda node: an expression body and a get-only collection of variable parameters.
 */
namespace Pimp.CodeDom
{
    public interface ILambdaExpression : IExpression
    {
        IExpression Body { get; set; }
        System.Collections.Generic.ICollection<IVariableDeclaration> Parameters { get; }
    }
}

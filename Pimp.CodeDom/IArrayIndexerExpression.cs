/*
 * Indexing node: a target expression plus a get-only collection of index expressions.
 */
namespace Pimp.CodeDom
{
    public interface IArrayIndexerExpression : IExpression
    {
        IExpression Target { get; set; }
        System.Collections.Generic.ICollection<IExpression> Indices { get; }
    }
}

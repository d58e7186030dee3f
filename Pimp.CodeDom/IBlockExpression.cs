/*
 * Expression that groups other expressions in a get-only collection.
 */
namespace Pimp.CodeDom
{
    public interface IBlockExpression : IExpression
    {
        System.Collections.Generic.ICollection<IExpression> Expressions { get; }
    }
}

/*
 * Array creation node with a type, size expressions in a get-only Dimensions collection, and an
 * initializer block expression.
 */
namespace Pimp.CodeDom
{
    public interface IArrayCreateExpression : IExpression
    {
        System.Collections.Generic.ICollection<IExpression> Dimensions { get; }
        IBlockExpression Initializer { get; set; }
        IType Type { get; set; }
    }
}

/*
 * Reference-address expression node wrapping one settable operand expression.
 */
namespace Pimp.CodeDom
{
    public interface IAddressReferenceExpression : IExpression
    {
        IExpression Expression { get; set; }
    }
}

/*
 * Out-address expression node holding one settable operand expression.
 */
namespace Pimp.CodeDom
{
    public interface IAddressOutExpression : IExpression
    {
        IExpression Expression { get; set; }
    }
}

/*
 * Address-of expression node holding one settable operand expression.
 */
namespace Pimp.CodeDom
{
    public interface IAddressOfExpression : IExpression
    {
        IExpression Expression { get; set; }
    }
}

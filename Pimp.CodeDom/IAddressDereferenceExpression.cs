/*
 * Address-dereference expression node holding one settable operand expression.
 */
namespace Pimp.CodeDom
{
    public interface IAddressDereferenceExpression : IExpression
    {
        IExpression Expression { get; set; }
    }
}

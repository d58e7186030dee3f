/*
 * Expression node holding one operand that is passed as an out address.
 */
namespace Pimp.CodeDom
{
    public sealed class AddressOutExpression : Expression, IAddressOutExpression
    {
        public IExpression Expression
        {
            get;
            set;
        }
    }
}

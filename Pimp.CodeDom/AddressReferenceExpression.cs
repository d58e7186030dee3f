/*
 * Expression node holding one operand that is passed by reference as an address.
 */
namespace Pimp.CodeDom
{
    public sealed class AddressReferenceExpression : Expression, IAddressReferenceExpression
    {
        public IExpression Expression
        {
            get;
            set;
        }
    }
}

/*
 * Expression node holding the one operand whose address is taken.
 */
namespace Pimp.CodeDom
{
    public sealed class AddressOfExpression : Expression, IAddressOfExpression
    {
        public IExpression Expression
        {
            get;
            set;
        }
    }
}

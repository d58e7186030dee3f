/*
 * Expression node holding the one operand expression to be dereferenced.
 */
namespace Pimp.CodeDom
{
    public sealed class AddressDereferenceExpression : Expression, IAddressDereferenceExpression
    {
        public IExpression Expression
        {
            get;
            set;
        }
    }
}

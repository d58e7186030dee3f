/*
 * Creates a typed reference from the operand held in Expression.
 */
namespace Pimp.CodeDom
{
    public sealed class TypedReferenceCreateExpression : Expression, ITypedReferenceCreateExpression
    {
        public IExpression Expression { get; set; }
    }
}

/*
 * A type-of-typed-reference expression over its single operand, Expression.
 */
namespace Pimp.CodeDom
{
    public sealed class TypeOfTypedReferenceExpression : Expression, ITypeOfTypedReferenceExpression
    {
        public IExpression Expression { get; set; }
    }
}

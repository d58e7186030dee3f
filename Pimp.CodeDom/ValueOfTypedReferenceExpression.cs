/*
 * Holds a typed-reference Expression and the TargetType its value is read as.
 */
namespace Pimp.CodeDom
{
    public sealed class ValueOfTypedReferenceExpression : Expression, IValueOfTypedReferenceExpression
    {
        public IExpression Expression { get; set; }

        public IType TargetType { get; set; }
    }
}

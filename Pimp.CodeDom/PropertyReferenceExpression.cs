/*
 * Pairs a property reference with the Target expression it is accessed through.
 */
namespace Pimp.CodeDom
{
    public sealed class PropertyReferenceExpression : Expression, IPropertyReferenceExpression
    {
        public IPropertyReference Property { get; set; }

        public IExpression Target { get; set; }
    }
}

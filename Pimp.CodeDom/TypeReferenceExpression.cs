/*
 * Uses a type reference as an expression. Type stays null when the parameterless constructor is
 * used.
 */
namespace Pimp.CodeDom
{
    public sealed class TypeReferenceExpression : Expression, ITypeReferenceExpression
    {
        public TypeReferenceExpression()
        {
        }

        public TypeReferenceExpression(ITypeReference type)
        {
            this.Type = type;
        }

        public ITypeReference Type { get; set; }
    }
}

/*
 * Pairs ElementType with the type reference in Modifier, as an optional modifier.
 */
namespace Pimp.CodeDom
{
    public class OptionalModifier : CodeModelType, IOptionalModifier
    {
        public IType ElementType { get; set; }

        public ITypeReference Modifier { get; set; }
    }
}

/*
 * Pairs ElementType with the type reference in Modifier, as a required modifier.
 */
using System.Diagnostics.CodeAnalysis;

namespace Pimp.CodeDom
{
    public class RequiredModifier : CodeModelType, IRequiredModifier
    {
        public IType ElementType { get; set; }

        public ITypeReference Modifier { get; set; }
    }
}

/*
 * A pointer type whose pointed-to type is ElementType.
 */
namespace Pimp.CodeDom
{
    public class PointerType : CodeModelType, IPointerType
    {
        public IType ElementType { get; set; }
    }
}

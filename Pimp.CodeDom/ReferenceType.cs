/*
 * A by-reference type whose referenced type is ElementType.
 */
namespace Pimp.CodeDom
{
    public class ReferenceType : CodeModelType, IReferenceType
    {
        public IType ElementType { get; set; }
    }
}

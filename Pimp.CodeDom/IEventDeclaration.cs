/*
 * Event declaration: references to its add, invoke and remove methods plus special-name flags.
 * These are layered on the event reference, member, attribute and documentation interfaces.
 */
namespace Pimp.CodeDom
{
    public interface IEventDeclaration : IMemberDeclaration, IMemberReference, System.IComparable<IMemberReference>, ICustomAttributeProvider, IDocumentationProvider, IEventReference
    {
        IMethodReference AddMethod { get; set; }
        IMethodReference InvokeMethod { get; set; }
        IMethodReference RemoveMethod { get; set; }
        bool RuntimeSpecialName { get; set; }
        bool SpecialName { get; set; }
    }
}

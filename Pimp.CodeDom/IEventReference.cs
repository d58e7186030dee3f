/*
 * Event reference: event type, a generic event link, and Resolve returning the declaration.
 */
namespace Pimp.CodeDom
{
    public interface IEventReference : IMemberReference, System.IComparable<IMemberReference>
    {
        ITypeReference EventType { get; set; }
        IEventReference GenericEvent { get; set; }

        IEventDeclaration Resolve();
    }
}

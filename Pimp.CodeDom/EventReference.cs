/*
 * Reference to an event that adds its event type and a generic event reference to the member data.
 */
namespace Pimp.CodeDom
{
    public partial class EventReference : MemberReference, IEventReference
    {
        public ITypeReference EventType
        {
            get;
            set;
        }

        public IEventReference GenericEvent
        {
            get;
            set;
        }
    }
}

/*
 * Removes the Listener expression from the event named by Event.
 */
namespace Pimp.CodeDom
{
    public sealed class RemoveEventStatement : Statement, IRemoveEventStatement
    {
        public IEventReferenceExpression Event { get; set; }

        public IExpression Listener { get; set; }
    }
}

/*
 * Expression node that names an event reference on a target expression.
 */
namespace Pimp.CodeDom
{
    public sealed class EventReferenceExpression : Expression, IEventReferenceExpression
    {
        public IEventReference Event
        {
            get;
            set;
        }

        public IExpression Target
        {
            get;
            set;
        }
    }
}

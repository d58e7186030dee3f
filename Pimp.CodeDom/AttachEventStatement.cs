/*
 * Statement node that attaches a listener expression to an event reference expression.
 */
namespace Pimp.CodeDom
{
    public sealed class AttachEventStatement : Statement, IAttachEventStatement
    {
        public IEventReferenceExpression Event
        {
            get;
            set;
        }

        public IExpression Listener
        {
            get;
            set;
        }
    }
}

/*
 * Statement attaching a listener expression to an event reference expression.
 */
namespace Pimp.CodeDom
{
    public interface IAttachEventStatement : IStatement
    {
        IEventReferenceExpression Event { get; set; }
        IExpression Listener { get; set; }
    }
}

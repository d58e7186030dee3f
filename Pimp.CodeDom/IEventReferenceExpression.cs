/*
 * Expression naming an event through a reference plus a target expression.
 */
namespace Pimp.CodeDom
{
    public interface IEventReferenceExpression : IExpression
    {
        IEventReference Event { get; set; }
        IExpression Target { get; set; }
    }
}

/*
 * Assignment node pairing a target expression with the assigned value expression.
 */
namespace Pimp.CodeDom
{
    public interface IAssignExpression : IExpression
    {
        IExpression Target { get; set; }
        IExpression Expression { get; set; }
    }
}

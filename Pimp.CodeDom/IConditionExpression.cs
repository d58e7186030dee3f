/*
 * Conditional node choosing between Then and Else expressions by Condition.
 */
namespace Pimp.CodeDom
{
    public interface IConditionExpression : IExpression
    {
        IExpression Condition { get; set; }
        IExpression Then { get; set; }
        IExpression Else { get; set; }
    }
}

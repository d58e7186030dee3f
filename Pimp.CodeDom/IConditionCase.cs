/*
 * Switch case extended with a settable Condition expression.
 */
namespace Pimp.CodeDom
{
    public interface IConditionCase : ISwitchCase
    {
        IExpression Condition { get; set; }
    }
}

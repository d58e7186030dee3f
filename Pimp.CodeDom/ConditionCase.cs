/*
 * Switch case whose match is given by a condition expression.
 */
namespace Pimp.CodeDom
{
    public class ConditionCase : SwitchCase, IConditionCase
    {
        public IExpression Condition
        {
            get;
            set;
        }
    }
}

/*
 * Query group operation that pairs an item expression with a key expression.
 */
namespace Pimp.CodeDom
{
    public class GroupOperation : IGroupOperation
    {
        public IExpression Item
        {
            get;
            set;
        }

        public IExpression Key
        {
            get;
            set;
        }
    }
}

/*
 * The query operation that selects the value of Expression.
 */
namespace Pimp.CodeDom
{
    public class SelectOperation : QueryOperation, ISelectOperation
    {
        public IExpression Expression { get; set; }
    }
}

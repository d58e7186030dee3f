/*
 * One ordering key in a query: the key expression and its Direction.
 */
namespace Pimp.CodeDom
{
    public class OrderClause : QueryClause, IOrderClause
    {
        public OrderDirection Direction { get; set; }

        public IExpression Expression { get; set; }
    }
}

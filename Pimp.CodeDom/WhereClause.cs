/*
 * A query clause holding its condition in Expression.
 */
namespace Pimp.CodeDom
{
    public class WhereClause : QueryClause, IWhereClause
    {
        public IExpression Expression { get; set; }
    }
}

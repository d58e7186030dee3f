/*
 * A query expression: its first from clause and the body that follows it.
 */
namespace Pimp.CodeDom
{
    public sealed class QueryExpression : Expression, IQueryExpression
    {
        public IQueryBody Body { get; set; }

        public IFromClause From { get; set; }
    }
}

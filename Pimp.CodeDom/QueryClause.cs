/*
 * Common base for query clauses such as OrderClause and WhereClause; it adds no members.
 */
namespace Pimp.CodeDom
{
    public class QueryClause : IQueryClause
    {
    }
}

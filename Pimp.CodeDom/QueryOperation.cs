/*
 * Base for a query's operation, such as SelectOperation; it holds no members.
 */
namespace Pimp.CodeDom
{
    public class QueryOperation : IQueryOperation
    {
    }
}

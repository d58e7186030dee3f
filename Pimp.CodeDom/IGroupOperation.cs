/*
 * Query group operation pairing an item expression with a key expression.
 */
namespace Pimp.CodeDom
{
    public interface IGroupOperation : IQueryOperation
    {
        IExpression Item { get; set; }
        IExpression Key { get; set; }
    }
}

/*
 * Statement that wraps a single settable expression.
 */
namespace Pimp.CodeDom
{
    public interface IExpressionStatement : IStatement
    {
        IExpression Expression { get; set; }
    }
}

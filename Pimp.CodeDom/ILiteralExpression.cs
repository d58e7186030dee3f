/*
 * Literal node holding its constant as an untyped object Value.
 */
namespace Pimp.CodeDom
{
    public interface ILiteralExpression : IExpression
    {
        object Value { get; set; }
    }
}

/*
 * Binary operation node: left and right operands joined by a BinaryOperator.
 */
namespace Pimp.CodeDom
{
    public interface IBinaryExpression : IExpression
    {
        IExpression Left { get; set; }
        BinaryOperator Operator { get; set; }
        IExpression Right { get; set; }
    }
}

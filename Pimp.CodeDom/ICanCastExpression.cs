/*
 * Type-test node pairing an operand expression with a target type.
 */
namespace Pimp.CodeDom
{
    public interface ICanCastExpression : IExpression
    {
        IExpression Expression { get; set; }
        IType TargetType { get; set; }
    }
}

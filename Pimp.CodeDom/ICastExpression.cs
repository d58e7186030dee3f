/*
 * Cast node pairing an operand expression with its target type.
 */
namespace Pimp.CodeDom
{
    public interface ICastExpression : IExpression
    {
        IExpression Expression { get; set; }
        IType TargetType { get; set; }
    }
}

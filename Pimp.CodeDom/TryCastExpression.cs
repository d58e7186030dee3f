/*
 * A try-cast of Expression to TargetType; it holds those two and nothing else.
 */
namespace Pimp.CodeDom
{
    public sealed class TryCastExpression : Expression, ITryCastExpression
    {
        public IExpression Expression { get; set; }

        public IType TargetType { get; set; }
    }
}

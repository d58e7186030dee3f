/*
 * Delegate creation node: delegate type, method reference, and target expression.
 */
namespace Pimp.CodeDom
{
    public interface IDelegateCreateExpression : IExpression
    {
        ITypeReference DelegateType { get; set; }
        IMethodReference Method { get; set; }
        IExpression Target { get; set; }
    }
}

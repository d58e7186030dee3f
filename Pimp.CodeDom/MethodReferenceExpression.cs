/*
 * Pairs the expression a method is reached through (Target) with the method reference itself. The
 * parameterless constructor leaves both null.
 */
namespace Pimp.CodeDom
{
    public sealed class MethodReferenceExpression : Expression, IMethodReferenceExpression
    {
        public MethodReferenceExpression()
        {
        }

        public MethodReferenceExpression(IExpression target, IMethodReference method)
        {
            this.Target = target;
            this.Method = method;
        }

        public IExpression Target { get; set; }

        public IMethodReference Method { get; set; }
    }
}

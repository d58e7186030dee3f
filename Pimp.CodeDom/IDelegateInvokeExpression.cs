/*
 * Delegate invocation node: a target expression and a get-only collection of argument expressions.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public interface IDelegateInvokeExpression : IExpression
    {
        System.Collections.Generic.ICollection<IExpression> Arguments { get; }
        IExpression Target { get; set; }
    }
}

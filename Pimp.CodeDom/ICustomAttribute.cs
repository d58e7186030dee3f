/*
 * Custom attribute: a constructor reference plus a get-only collection of argument expressions.
 */
namespace Pimp.CodeDom
{
    using System.Collections.Generic;

    public interface ICustomAttribute
    {
        System.Collections.Generic.ICollection<IExpression> Arguments { get; }
        IMethodReference Constructor { get; set; }
    }
}

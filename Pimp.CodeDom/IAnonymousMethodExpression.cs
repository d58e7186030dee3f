/*
 * Anonymous method node with a block body, delegate and return types, and a get-only parameter
 * collection that callers fill in place.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public interface IAnonymousMethodExpression : IExpression
    {
        IBlockStatement Body { get; set; }
        IType DelegateType { get; set; }
        System.Collections.Generic.ICollection<IParameterDeclaration> Parameters { get; }
        IMethodReturnType ReturnType { get; set; }
    }
}

/*
 * Constructor declaration: a method declaration plus an Initializer invocation expression. It
 * inherits the full method, member, generic, attribute and documentation interface set.
 */
using System;

namespace Pimp.CodeDom
{
    public interface IConstructorDeclaration : IMethodDeclaration, IMethodReference, IMemberReference, System.IComparable<IMemberReference>, IMethodSignature, IGenericArgumentProvider, System.IComparable<IGenericArgumentProvider>, IMemberDeclaration, ICustomAttributeProvider, IDocumentationProvider
    {
        IMethodInvokeExpression Initializer { get; set; }
    }
}

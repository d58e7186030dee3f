using System;

namespace Pimp.CodeDom.Analysis
{
    public partial class LowerLockStatementHandler
    {
        /// <summary>
        /// Counts the temporaries made by this handler, so each gets its own name.
        /// </summary>
        private int _temporaryCount;

        /// <summary>
        /// A new local of type object that will hold the value of expression.
        /// </summary>
        private IVariableDeclaration CreateTemporaryVariable(IExpression expression)
        {
            VariableDeclaration variable = new VariableDeclaration();
            variable.Identifier = _temporaryCount++;
            variable.Name = "__lockTemp" + variable.Identifier;
            variable.VariableType = CreateTypeReference(typeof(object));
            return variable;
        }

        private ITypeReference CreateTypeReference(Type type)
        {
            TypeReference reference = new TypeReference();
            reference.Namespace = type.Namespace;
            reference.Name = type.Name;
            reference.ValueType = type.IsValueType;
            return reference;
        }

        private IMethodReference CreateMethodReference(Type type, string methodName)
        {
            MethodReference reference = new MethodReference();
            reference.DeclaringType = CreateTypeReference(type);
            reference.Name = methodName;
            return reference;
        }
    }
}

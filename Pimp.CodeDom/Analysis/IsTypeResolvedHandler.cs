namespace Pimp.CodeDom.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An <see cref="TypeHandler{TResult}"/> that determines whether a type has been resolved.
    /// </summary>
    public class IsTypeResolvedHandler : TypeHandler<bool>
    {
        /// <summary>
        /// This is the same registry scheme as the statement handler, keyed on IType
        /// implementations; the whole registry is static and shared by every instance.
        /// </summary>
        private static List<KeyValuePair<Type, Func<IType, bool>>> _customTypeHandlers;
        private static Dictionary<Type, Func<IType, bool>> _typeHandlerMap;

        /// <summary>
        /// Static constructor for <see cref="IsTypeResolvedHandler"/>
        /// </summary>
        static IsTypeResolvedHandler()
        {
            _customTypeHandlers = new List<KeyValuePair<Type, Func<IType, bool>>>();
            _typeHandlerMap = new Dictionary<Type, Func<IType, bool>>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsTypeResolvedHandler"/> class.
        /// </summary>
        /// <param name="analyzer">
        /// The <see cref="IsResolvedAnalyzer"/> owning this instance.
        /// </param>
        public IsTypeResolvedHandler(IsResolvedAnalyzer analyzer)
        {
            this.Analyzer = analyzer;
        }

        /// <summary>
        /// Gets the <see cref="IsResolvedAnalyzer"/> owning this instance.
        /// </summary>
        public IsResolvedAnalyzer Analyzer { get; private set; }

        /// <summary>
        /// Invokes <see cref="IsStatementResolvedHandler.HandleStatement"/> on <see cref="Analyzer"/>'s <see cref="IsResolvedAnalyzer.StatementHandler"/>.
        /// </summary>
        /// <param name="statement">
        /// The <see cref="IStatement"/> to handle.
        /// </param>
        /// <returns>
        /// A value indicating whether a statement has been resolved.
        /// </returns>
        private bool HandleStatement(IStatement statement)
        {
            return this.Analyzer.StatementHandler.HandleStatement(statement);
        }

        /// <summary>
        /// Invokes <see cref="IsExpressionResolvedHandler.HandleExpression"/> on <see cref="Analyzer"/>'s <see cref="IsResolvedAnalyzer.ExpressionHandler"/>.
        /// </summary>
        /// <param name="expression">
        /// The <see cref="IExpression"/> to handle.
        /// </param>
        /// <returns>
        /// A value indicating whether the expression has been resolved.
        /// </returns>
        private bool HandleExpression(IExpression expression)
        {
            return this.Analyzer.ExpressionHandler.HandleExpression(expression);
        }

        /// <summary>
        /// Registers a handler method.
        /// </summary>
        /// <typeparam name="T">
        /// The <see cref="IExpression"/> type to handle.
        /// </typeparam>
        /// <param name="handler">
        /// The method to call when <typeparamref name="T"/> is handled.
        /// </param>
        private static void RegisterCustomExpressionHandler<T>(Func<T, bool> handler) where T : IExpression
        {
            // The cast through object lets a handler typed on an IExpression type be stored under
            // an IType signature; it succeeds only if the runtime object implements both.
            RegisterCustomExpressionHandler(
                typeof(T),
                (IType expression) => handler((T)(object)expression));
        }

        /// <summary>
        /// Registers a handler method.
        /// </summary>
        /// <param name="typeType">
        /// The <see cref="IExpression"/> type to handle.
        /// </param>
        /// <param name="handler">
        /// The method to call when <paramref name="typeType"/> is handled.
        /// </param>
        private static void RegisterCustomExpressionHandler(Type typeType, Func<IType, bool> handler)
        {
            // Replacement happens only when the registered type is exactly the same Type; base and
            // derived types get separate entries.
            int index =
                _customTypeHandlers.FindIndex(
                    h => (object)h.Key == (object)typeType);

            if (index != -1)
            {
                _customTypeHandlers[index] =
                    new KeyValuePair<Type, Func<IType, bool>>(
                        typeType,
                        handler);
            }
            else
            {
                _customTypeHandlers.Add(
                    new KeyValuePair<Type, Func<IType, bool>>(
                        typeType,
                        handler));
            }

            // Removes every cached choice the new handler could serve, so lookups pick the best
            // handler again. The copy keeps the dictionary from being changed during enumeration.
            foreach (var pair in _typeHandlerMap.Where(p => typeType.IsAssignableFrom(p.Key)).ToArray())
            {
                _typeHandlerMap.Remove(pair.Key);
            }
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IType"/> instances.
        /// </summary>
        protected override bool HandleNullType()
        {
            // A missing type, such as an absent modifier, is treated as resolved.
            return true;
        }

        /// <summary>
        /// Handlers custom <see cref="IType"/> instances.
        /// </summary>
        /// <remarks>
        /// Searches for a matching type, caching the result afterward.
        /// </remarks>
        protected override bool HandleCustomType(IType type)
        {
            Type typeType = type.GetType();

            Func<IType, bool> handler;
            // A cached null does not stop the search from running again, so later registrations
            // are still seen.
            if (!_typeHandlerMap.TryGetValue(typeType, out handler) || handler == null)
            {
                // The most derived registered match is picked first. If nothing matches, the
                // default pair gives a null handler, and that null is both cached and thrown on
                // below.
                handler =
                    _customTypeHandlers.Where(p => p.Key.IsAssignableFrom(typeType))
                    .OrderBy(p => p.Key, new BestHandler(typeType)).FirstOrDefault().Value;

                _typeHandlerMap[typeType] = handler;
            }

            if (handler == null)
            {
                throw new NotSupportedException("No handler is registered for this type.");
            }

            return handler(type);
        }

        /// <summary>
        /// Handles <see cref="IArrayType"/> instances.
        /// </summary>
        protected override bool OnArrayType(IArrayType type)
        {
            return this.HandleType(type.ElementType);
        }

        /// <summary>
        /// Handles <see cref="IDefaultConstructorConstraint"/> instances.
        /// </summary>
        protected override bool OnDefaultConstructorConstraint(IDefaultConstructorConstraint type)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="IFunctionPointer"/> instances.
        /// </summary>
        protected override bool OnFunctionPointer(IFunctionPointer type)
        {
            // Resolved when the return type and every parameter type are.
            return (type.ReturnType == null || this.HandleType(type.ReturnType.Type))
                && type.Parameters.All(p => this.HandleType(p.ParameterType));
        }

        /// <summary>
        /// Handles <see cref="IGenericArgument"/> instances.
        /// </summary>
        protected override bool OnGenericArgument(IGenericArgument type)
        {
            // A generic argument stands for a declared parameter.
            return true;
        }

        /// <summary>
        /// Handles <see cref="IOptionalModifier"/> instances.
        /// </summary>
        protected override bool OnOptionalModifier(IOptionalModifier type)
        {
            // Modified types are resolved only when both the modifier and the element type are
            // resolved.
            return this.HandleType(type.Modifier) && this.HandleType(type.ElementType);
        }

        /// <summary>
        /// Handles <see cref="IPointerType"/> instances.
        /// </summary>
        protected override bool OnPointerType(IPointerType type)
        {
            return this.HandleType(type.ElementType);
        }

        /// <summary>
        /// Handles <see cref="IReferenceType"/> instances.
        /// </summary>
        protected override bool OnReferenceType(IReferenceType type)
        {
            return this.HandleType(type.ElementType);
        }

        /// <summary>
        /// Handles <see cref="IReferenceTypeConstraint"/> instances.
        /// </summary>
        protected override bool OnReferenceTypeConstraint(IReferenceTypeConstraint type)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="IRequiredModifier"/> instances.
        /// </summary>
        protected override bool OnRequiredModifier(IRequiredModifier type)
        {
            return this.HandleType(type.Modifier) && this.HandleType(type.ElementType);
        }

        /// <summary>
        /// Handles <see cref="ITypeReference"/> instances.
        /// </summary>
        protected override bool OnTypeReference(ITypeReference type)
        {
            // A type reference counts as resolved only when the same object is also a type
            // declaration; a bare reference is unresolved.
            return type as ITypeDeclaration != null;
        }

        /// <summary>
        /// Handles <see cref="IValueTypeConstraint"/> instances.
        /// </summary>
        protected override bool OnValueTypeConstraint(IValueTypeConstraint type)
        {
            return true;
        }

        /// <summary>
        /// A comparer for sorting types based on how good a match they are.
        /// </summary>
        private class BestHandler : IComparer<Type>
        {
            private Type _type;

            public BestHandler(Type type)
            {
                _type = type;
            }

            /// <inheritdoc />
            public int Compare(Type x, Type y)
            {
                // Same ordering as the statement comparer: derived before base, with unrelated
                // types left in registration order.
                if (x.IsAssignableFrom(y))
                {
                    return y.IsAssignableFrom(x) ? 0 : 1;
                }
                else
                {
                    return y.IsAssignableFrom(x) ? -1 : 0;
                }
            }
        }
    }
}

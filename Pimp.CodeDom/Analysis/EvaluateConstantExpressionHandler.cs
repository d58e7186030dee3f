/*
 * Folds an expression tree into a single literal value, or into null when the expression cannot be
 * treated as a constant. A literal comes back as it is, and a unary operator is evaluated with
 * C#-style numeric promotion on its operand, which is folded recursively first. Every other
 * built-in expression kind yields null. An expression that matches none of the built-in interfaces
 * goes to a static registry of type-keyed handlers shared by all instances. The most derived
 * registered type that the runtime type is assignable to wins, and that choice is cached per
 * runtime type in a second static map, which registration invalidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pimp.CodeDom.Analysis {
    public class EvaluateConstantExpressionHandler : ExpressionHandler<ILiteralExpression> {
        /// <summary>
        /// Sorts candidate handler types so the more derived ones come first. Compare returns 1
        /// when x is a strict base of y, -1 when y is a strict base of x, and 0 for the same type
        /// or unrelated types. For example, with registered types A and B where B derives from A,
        /// Compare(A, B) is 1, so B sorts ahead of A and wins for any expression assignable to
        /// both.
        /// </summary>
        private class BestHandler : IComparer<Type> {
            private Type _type;
            public BestHandler(Type type) => _type = type;
            public int Compare(Type x, Type y) {
                if (x.IsAssignableFrom(y)) {
                    if (y.IsAssignableFrom(x))
                        return 0;
                    return 1;
                } else if (y.IsAssignableFrom(x))
                    return -1;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Registered handlers keyed by expression type, with at most one entry per type. The list
        /// is static, so a registration affects every instance.
        /// </summary>
        private static List<KeyValuePair<Type, Func<IExpression, ILiteralExpression>>> _customExpressionHandlers = new List<KeyValuePair<Type, Func<IExpression, ILiteralExpression>>>();
        /// <summary>
        /// Caches the handler chosen for an expression's exact runtime type. An entry can hold null
        /// when no candidate matched, and such an entry is searched again on the next lookup.
        /// </summary>
        private static Dictionary<Type, Func<IExpression, ILiteralExpression>> _expressionHandlerMap = new Dictionary<Type, Func<IExpression, ILiteralExpression>>();
        public EvaluateConstantExpressionHandler(ConstantExpressionAnalyzer analyzer) => Analyzer = analyzer;
        private ConstantExpressionAnalyzer Analyzer { get; set; }
        /// <summary>
        /// The wrapper casts to T before calling the handler. The cast holds because lookup only
        /// picks a handler whose key type is assignable from the expression's runtime type.
        /// </summary>
        private static void RegisterCustomExpressionHandler<T>(Func<T, ILiteralExpression> handler) where T : IExpression => RegisterCustomExpressionHandler(typeof(T), expression => handler((T)expression));
        private static void RegisterCustomExpressionHandler(Type expressionType, Func<IExpression, ILiteralExpression> handler) {
            // Registering the same type twice replaces the earlier handler in place and keeps its
            // position in the list.
            var index = _customExpressionHandlers.FindIndex(h => h.Key == expressionType);
            if (index != -1)
                _customExpressionHandlers[index] = new KeyValuePair<Type, Func<IExpression, ILiteralExpression>>(expressionType, handler);
            else
                _customExpressionHandlers.Add(new KeyValuePair<Type, Func<IExpression, ILiteralExpression>>(expressionType, handler));
            // Drops cached choices for the new type and for every type deriving from it, since the
            // new handler may now be a closer match. For example, registering B evicts cached
            // entries for B and for any C deriving from B, while an entry for A stays. ToArray
            // copies the matches first so the dictionary is not modified while it is being
            // enumerated.
            foreach (var item in _expressionHandlerMap.Where(p => expressionType.IsAssignableFrom(p.Key)).ToArray()) {
                _expressionHandlerMap.Remove(item.Key);
            }
        }
        protected override ILiteralExpression HandleNullExpression() => null;
        protected override ILiteralExpression HandleCustomExpression(IExpression expression) {
            var expressionType = expression.GetType();
            // A missing or null cache entry triggers a fresh search of the registry.
            if (!_expressionHandlerMap.TryGetValue(expressionType, out Func<IExpression, ILiteralExpression> handler) || handler == null) {
                // Keeps the handlers whose key type the expression is assignable to, with the most
                // derived first through BestHandler. With no candidates, FirstOrDefault yields a
                // default pair whose Value is null.
                handler = _customExpressionHandlers.Where(p => p.Key.IsAssignableFrom(expressionType)).OrderBy(p => p.Key, new BestHandler(expressionType)).FirstOrDefault().Value;
                _expressionHandlerMap[expressionType] = handler;
            }
            // Reached when no registered type matches; that null result has already been cached
            // above.
            if (handler == null)
                throw new NotSupportedException("No handler is registered for this expression type.");
            return handler(expression);
        }
        /// <summary>
        /// Each On* method that returns null marks that expression kind as not constant. Only
        /// literals and unary operators are folded.
        /// </summary>
        protected override ILiteralExpression OnAddressDereferenceExpression(IAddressDereferenceExpression expression) => null;
        protected override ILiteralExpression OnAddressOfExpression(IAddressOfExpression expression) => null;
        protected override ILiteralExpression OnAddressOutExpression(IAddressOutExpression expression) => null;
        protected override ILiteralExpression OnAddressReferenceExpression(IAddressReferenceExpression expression) => null;
        protected override ILiteralExpression OnAnonymousMethodExpression(IAnonymousMethodExpression expression) => null;
        protected override ILiteralExpression OnArgumentListExpression(IArgumentListExpression expression) => null;
        protected override ILiteralExpression OnArgumentReferenceExpression(IArgumentReferenceExpression expression) => null;
        protected override ILiteralExpression OnArrayCreateExpression(IArrayCreateExpression expression) => null;
        protected override ILiteralExpression OnArrayIndexerExpression(IArrayIndexerExpression expression) => null;
        protected override ILiteralExpression OnAssignExpression(IAssignExpression expression) => null;
        protected override ILiteralExpression OnBaseReferenceExpression(IBaseReferenceExpression expression) => null;
        protected override ILiteralExpression OnBinaryExpression(IBinaryExpression expression) => null;
        protected override ILiteralExpression OnBlockExpression(IBlockExpression expression) => null;
        protected override ILiteralExpression OnCanCastExpression(ICanCastExpression expression) => null;
        protected override ILiteralExpression OnCastExpression(ICastExpression expression) => null;
        protected override ILiteralExpression OnConditionExpression(IConditionExpression expression) => null;
        protected override ILiteralExpression OnDelegateCreateExpression(IDelegateCreateExpression expression) => null;
        protected override ILiteralExpression OnDelegateInvokeExpression(IDelegateInvokeExpression expression) => null;
        protected override ILiteralExpression OnEventReferenceExpression(IEventReferenceExpression expression) => null;
        protected override ILiteralExpression OnFieldOfExpression(IFieldOfExpression expression) => null;
        protected override ILiteralExpression OnFieldReferenceExpression(IFieldReferenceExpression expression) => null;
        protected override ILiteralExpression OnGenericDefaultExpression(IGenericDefaultExpression expression) => null;
        protected override ILiteralExpression OnLambdaExpression(ILambdaExpression expression) => null;
        /// <summary>
        /// A literal is already constant and is returned as the same instance, which makes it the
        /// base case of the recursion.
        /// </summary>
        protected override ILiteralExpression OnLiteralExpression(ILiteralExpression expression) => expression;
        protected override ILiteralExpression OnMemberInitializerExpression(IMemberInitializerExpression expression) => null;
        protected override ILiteralExpression OnMethodInvokeExpression(IMethodInvokeExpression expression) => null;
        protected override ILiteralExpression OnMethodOfExpression(IMethodOfExpression expression) => null;
        protected override ILiteralExpression OnMethodReferenceExpression(IMethodReferenceExpression expression) => null;
        protected override ILiteralExpression OnNullCoalescingExpression(INullCoalescingExpression expression) => null;
        protected override ILiteralExpression OnObjectCreateExpression(IObjectCreateExpression expression) => null;
        protected override ILiteralExpression OnPropertyIndexerExpression(IPropertyIndexerExpression expression) => null;
        protected override ILiteralExpression OnPropertyReferenceExpression(IPropertyReferenceExpression expression) => null;
        protected override ILiteralExpression OnQueryExpression(IQueryExpression expression) => null;
        protected override ILiteralExpression OnSizeOfExpression(ISizeOfExpression expression) => null;
        protected override ILiteralExpression OnSnippetExpression(ISnippetExpression expression) => null;
        protected override ILiteralExpression OnStackAllocateExpression(IStackAllocateExpression expression) => null;
        protected override ILiteralExpression OnThisReferenceExpression(IThisReferenceExpression expression) => null;
        protected override ILiteralExpression OnTryCastExpression(ITryCastExpression expression) => null;
        protected override ILiteralExpression OnTypedReferenceCreateExpression(ITypedReferenceCreateExpression expression) => null;
        protected override ILiteralExpression OnTypeOfExpression(ITypeOfExpression expression) => null;
        protected override ILiteralExpression OnTypeOfTypedReferenceExpression(ITypeOfTypedReferenceExpression expression) => null;
        protected override ILiteralExpression OnTypeReferenceExpression(ITypeReferenceExpression expression) => null;
        protected override ILiteralExpression OnUnaryExpression(IUnaryExpression expression) {
            // The operand is folded first through the full dispatch, so nested operators work:
            // -(-5) folds 5, then -5, then 5. A non-constant operand makes the whole expression
            // non-constant.
            ILiteralExpression operand = HandleExpression(expression.Expression);
            if (operand == null)
                return null;
            object value;
            switch (expression.Operator) {
                // Unary plus keeps the operand's value and type unchanged, so a byte stays a byte.
                // Negate is called only to check that the value is numeric, and ulong is accepted
                // separately because Negate has no ulong case.
                case UnaryOperator.Plus:
                    // Any number is its own unary plus.
                    value = operand.Value is ulong || Negate(operand.Value) != null ? operand.Value : null;
                    break;
                case UnaryOperator.Negate:
                    value = Negate(operand.Value);
                    break;
                case UnaryOperator.BooleanNot:
                    // Only a bool value can be logically inverted; any other value gives null.
                    value = operand.Value is bool ? (object)!(bool)operand.Value : null;
                    break;
                case UnaryOperator.BitwiseNot:
                    value = Complement(operand.Value);
                    break;
                // Increments and decrements change a variable, so they are never constant.
                case UnaryOperator.PreIncrement:
                case UnaryOperator.PreDecrement:
                case UnaryOperator.PostIncrement:
                case UnaryOperator.PostDecrement:
                // Any other operator value also falls through to null.
                default:
                    return null;
            }
            // The folded value is wrapped in a new literal. A null value means the operator did
            // not apply to the operand's type.
            return value == null ? null : new LiteralExpression(value);
        }
        /// <summary>
        /// The negated number, with C#'s promotion of small integers to int and uint to long; null
        /// for a value that is not a number.
        /// </summary>
        private static object Negate(object value) {
            // Smaller integral types and char promote to int, so (byte)200 gives int -200 and 'A'
            // gives -65. uint widens to long, so 3u gives -3L. ulong, bool and non-numeric values
            // fall to default and give null.
            switch (value) {
                case int i: return -i;
                case long l: return -l;
                case float f: return -f;
                case double d: return -d;
                case decimal m: return -m;
                case uint u: return -(long)u;
                case short s: return -s;
                case ushort us: return -us;
                case sbyte sb: return -sb;
                case byte b: return -b;
                case char c: return -c;
                default: return null;
            }
        }
        /// <summary>
        /// The bitwise complement of an integer, with the same promotions; null for anything else.
        /// </summary>
        private static object Complement(object value) {
            // Uses the same promotions as Negate: ~5 gives -6 and ~(byte)1 gives int -2, while
            // uint and ulong stay unsigned, so ~0u gives 4294967295u. float, double, decimal and
            // bool give null.
            switch (value) {
                case int i: return ~i;
                case uint u: return ~u;
                case long l: return ~l;
                case ulong ul: return ~ul;
                case short s: return ~s;
                case ushort us: return ~us;
                case sbyte sb: return ~sb;
                case byte b: return ~b;
                case char c: return ~c;
                default: return null;
            }
        }
        protected override ILiteralExpression OnValueOfTypedReferenceExpression(IValueOfTypedReferenceExpression expression) => null;
        protected override ILiteralExpression OnVariableDeclarationExpression(IVariableDeclarationExpression expression) => null;
        protected override ILiteralExpression OnVariableReferenceExpression(IVariableReferenceExpression expression) => null;
    }
}

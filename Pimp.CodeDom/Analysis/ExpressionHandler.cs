/*
 * Dispatches an expression object to a method chosen by which expression interface it implements,
 * producing a result of type T. HandleExpression sends null to HandleNullExpression. It then tests
 * the 46 interfaces in the order the abstract methods are declared, and calls the first matching
 * On* method with the expression already cast. Anything unmatched goes to HandleCustomExpression.
 * Subclasses supply every On* method and HandleCustomExpression, and they fold subexpressions by
 * calling HandleExpression again, as EvaluateConstantExpressionHandler does for unary operands.
 * The non-generic interface is implemented explicitly and discards the result.
 */
namespace Pimp.CodeDom.Analysis {
    /// <summary>
    /// A subclass must implement all 46 On* methods and the custom fallback, even when most return
    /// a fixed value. EvaluateConstantExpressionHandler, for example, returns null from all but two
    /// of them.
    /// </summary>
    public abstract class ExpressionHandler<T> : IExpressionHandler {
        /// <summary>
        /// Fallback for an expression that implements none of the listed interfaces. An expression
        /// interface that has no test in HandleExpression lands here, together with a matching
        /// abstract method, until a test for it is added to the chain.
        /// </summary>
        protected abstract T HandleCustomExpression(IExpression expression);
        /// <summary>
        /// Each On* method below receives an expression that HandleExpression has already matched
        /// and cast, so implementations need no type checks of their own. The argument is never
        /// null, because null is routed to HandleNullExpression first.
        /// </summary>
        protected abstract T OnAddressDereferenceExpression(IAddressDereferenceExpression expression);
        protected abstract T OnAddressOfExpression(IAddressOfExpression expression);
        protected abstract T OnAddressOutExpression(IAddressOutExpression expression);
        protected abstract T OnAddressReferenceExpression(IAddressReferenceExpression expression);
        protected abstract T OnAnonymousMethodExpression(IAnonymousMethodExpression expression);
        protected abstract T OnArgumentListExpression(IArgumentListExpression expression);
        protected abstract T OnArgumentReferenceExpression(IArgumentReferenceExpression expression);
        protected abstract T OnArrayCreateExpression(IArrayCreateExpression expression);
        protected abstract T OnArrayIndexerExpression(IArrayIndexerExpression expression);
        protected abstract T OnAssignExpression(IAssignExpression expression);
        protected abstract T OnBaseReferenceExpression(IBaseReferenceExpression expression);
        protected abstract T OnBinaryExpression(IBinaryExpression expression);
        protected abstract T OnBlockExpression(IBlockExpression expression);
        protected abstract T OnCanCastExpression(ICanCastExpression expression);
        protected abstract T OnCastExpression(ICastExpression expression);
        protected abstract T OnConditionExpression(IConditionExpression expression);
        protected abstract T OnDelegateCreateExpression(IDelegateCreateExpression expression);
        protected abstract T OnDelegateInvokeExpression(IDelegateInvokeExpression expression);
        protected abstract T OnEventReferenceExpression(IEventReferenceExpression expression);
        protected abstract T OnFieldOfExpression(IFieldOfExpression expression);
        protected abstract T OnFieldReferenceExpression(IFieldReferenceExpression expression);
        protected abstract T OnGenericDefaultExpression(IGenericDefaultExpression expression);
        protected abstract T OnLambdaExpression(ILambdaExpression expression);
        /// <summary>
        /// The literal test comes after the lambda test and before the member initializer test. An
        /// object implementing several of these interfaces reaches only the method for whichever
        /// one is tested first.
        /// </summary>
        protected abstract T OnLiteralExpression(ILiteralExpression expression);
        protected abstract T OnMemberInitializerExpression(IMemberInitializerExpression expression);
        protected abstract T OnMethodInvokeExpression(IMethodInvokeExpression expression);
        protected abstract T OnMethodOfExpression(IMethodOfExpression expression);
        protected abstract T OnMethodReferenceExpression(IMethodReferenceExpression expression);
        protected abstract T OnNullCoalescingExpression(INullCoalescingExpression expression);
        protected abstract T OnObjectCreateExpression(IObjectCreateExpression expression);
        protected abstract T OnPropertyIndexerExpression(IPropertyIndexerExpression expression);
        protected abstract T OnPropertyReferenceExpression(IPropertyReferenceExpression expression);
        protected abstract T OnQueryExpression(IQueryExpression expression);
        protected abstract T OnSizeOfExpression(ISizeOfExpression expression);
        protected abstract T OnSnippetExpression(ISnippetExpression expression);
        protected abstract T OnStackAllocateExpression(IStackAllocateExpression expression);
        protected abstract T OnThisReferenceExpression(IThisReferenceExpression expression);
        protected abstract T OnTryCastExpression(ITryCastExpression expression);
        protected abstract T OnTypedReferenceCreateExpression(ITypedReferenceCreateExpression expression);
        protected abstract T OnTypeOfExpression(ITypeOfExpression expression);
        protected abstract T OnTypeOfTypedReferenceExpression(ITypeOfTypedReferenceExpression expression);
        protected abstract T OnTypeReferenceExpression(ITypeReferenceExpression expression);
        /// <summary>
        /// Implementations that need the operand's result call HandleExpression on its Expression
        /// property, re-entering this dispatch recursively.
        /// </summary>
        protected abstract T OnUnaryExpression(IUnaryExpression expression);
        protected abstract T OnValueOfTypedReferenceExpression(IValueOfTypedReferenceExpression expression);
        protected abstract T OnVariableDeclarationExpression(IVariableDeclarationExpression expression);
        protected abstract T OnVariableReferenceExpression(IVariableReferenceExpression expression);
        /// <summary>
        /// Returns whatever the chosen method returns, unchanged. Exceptions thrown by an On*
        /// method or by HandleCustomExpression propagate to the caller, such as the
        /// NotSupportedException for an unregistered custom type.
        /// </summary>
        public T HandleExpression(IExpression expression) {
            // The null test must stay first, because every is-check fails on null and null would
            // otherwise reach HandleCustomExpression. The interface tests run from top to bottom
            // and stop at the first match. So an object implementing both ICastExpression and
            // ITryCastExpression would reach OnCastExpression only, and moving a test changes
            // which method such an object reaches.
            if (expression == null)
                return HandleNullExpression();
            else if (expression is IAddressDereferenceExpression addressDereferenceExpression)
                return OnAddressDereferenceExpression(addressDereferenceExpression);
            else if (expression is IAddressOfExpression addressOfExpression)
                return OnAddressOfExpression(addressOfExpression);
            else if (expression is IAddressOutExpression addressOutExpression)
                return OnAddressOutExpression(addressOutExpression);
            else if (expression is IAddressReferenceExpression addressReferenceExpression)
                return OnAddressReferenceExpression(addressReferenceExpression);
            else if (expression is IAnonymousMethodExpression anonymousMethodExpression)
                return OnAnonymousMethodExpression(anonymousMethodExpression);
            else if (expression is IArgumentListExpression argumentListExpression)
                return OnArgumentListExpression(argumentListExpression);
            else if (expression is IArgumentReferenceExpression argumentReferenceExpression)
                return OnArgumentReferenceExpression(argumentReferenceExpression);
            else if (expression is IArrayCreateExpression arrayCreateExpression)
                return OnArrayCreateExpression(arrayCreateExpression);
            else if (expression is IArrayIndexerExpression arrayIndexerExpression)
                return OnArrayIndexerExpression(arrayIndexerExpression);
            else if (expression is IAssignExpression assignExpression)
                return OnAssignExpression(assignExpression);
            else if (expression is IBaseReferenceExpression baseReferenceExpression)
                return OnBaseReferenceExpression(baseReferenceExpression);
            else if (expression is IBinaryExpression binaryExpression)
                return OnBinaryExpression(binaryExpression);
            else if (expression is IBlockExpression blockExpression)
                return OnBlockExpression(blockExpression);
            else if (expression is ICanCastExpression canCastExpression)
                return OnCanCastExpression(canCastExpression);
            else if (expression is ICastExpression castExpression)
                return OnCastExpression(castExpression);
            else if (expression is IConditionExpression conditionExpression)
                return OnConditionExpression(conditionExpression);
            else if (expression is IDelegateCreateExpression delegateCreateExpression)
                return OnDelegateCreateExpression(delegateCreateExpression);
            else if (expression is IDelegateInvokeExpression delegateInvokeExpression)
                return OnDelegateInvokeExpression(delegateInvokeExpression);
            else if (expression is IEventReferenceExpression eventReferenceExpression)
                return OnEventReferenceExpression(eventReferenceExpression);
            else if (expression is IFieldOfExpression fieldOfExpression)
                return OnFieldOfExpression(fieldOfExpression);
            else if (expression is IFieldReferenceExpression fieldReferenceExpression)
                return OnFieldReferenceExpression(fieldReferenceExpression);
            else if (expression is IGenericDefaultExpression genericDefaultExpression)
                return OnGenericDefaultExpression(genericDefaultExpression);
            else if (expression is ILambdaExpression lambdaExpression)
                return OnLambdaExpression(lambdaExpression);
            else if (expression is ILiteralExpression literalExpression)
                return OnLiteralExpression(literalExpression);
            else if (expression is IMemberInitializerExpression memberInitializerExpression)
                return OnMemberInitializerExpression(memberInitializerExpression);
            else if (expression is IMethodInvokeExpression methodInvokeExpression)
                return OnMethodInvokeExpression(methodInvokeExpression);
            else if (expression is IMethodOfExpression methodOfExpression)
                return OnMethodOfExpression(methodOfExpression);
            else if (expression is IMethodReferenceExpression methodReferenceExpression)
                return OnMethodReferenceExpression(methodReferenceExpression);
            else if (expression is INullCoalescingExpression nullCoalescingExpression)
                return OnNullCoalescingExpression(nullCoalescingExpression);
            else if (expression is IObjectCreateExpression objectCreateExpression)
                return OnObjectCreateExpression(objectCreateExpression);
            else if (expression is IPropertyIndexerExpression propertyIndexerExpression)
                return OnPropertyIndexerExpression(propertyIndexerExpression);
            else if (expression is IPropertyReferenceExpression propertyReferenceExpression)
                return OnPropertyReferenceExpression(propertyReferenceExpression);
            else if (expression is IQueryExpression queryExpression)
                return OnQueryExpression(queryExpression);
            else if (expression is ISizeOfExpression sizeOfExpression)
                return OnSizeOfExpression(sizeOfExpression);
            else if (expression is ISnippetExpression snippetExpression)
                return OnSnippetExpression(snippetExpression);
            else if (expression is IStackAllocateExpression stackAllocateExpression)
                return OnStackAllocateExpression(stackAllocateExpression);
            else if (expression is IThisReferenceExpression thisReferenceExpression)
                return OnThisReferenceExpression(thisReferenceExpression);
            else if (expression is ITryCastExpression tryCastExpression)
                return OnTryCastExpression(tryCastExpression);
            else if (expression is ITypedReferenceCreateExpression typedReferenceCreateExpression)
                return OnTypedReferenceCreateExpression(typedReferenceCreateExpression);
            else if (expression is ITypeOfExpression typeOfExpression)
                return OnTypeOfExpression(typeOfExpression);
            else if (expression is ITypeOfTypedReferenceExpression typeOfTypedReferenceExpression)
                return OnTypeOfTypedReferenceExpression(typeOfTypedReferenceExpression);
            else if (expression is ITypeReferenceExpression typeReferenceExpression)
                return OnTypeReferenceExpression(typeReferenceExpression);
            else if (expression is IUnaryExpression unaryExpression)
                return OnUnaryExpression(unaryExpression);
            else if (expression is IValueOfTypedReferenceExpression valueOfTypedReferenceExpression)
                return OnValueOfTypedReferenceExpression(valueOfTypedReferenceExpression);
            else if (expression is IVariableDeclarationExpression variableDeclarationExpression)
                return OnVariableDeclarationExpression(variableDeclarationExpression);
            else if (expression is IVariableReferenceExpression variableReferenceExpression)
                return OnVariableReferenceExpression(variableReferenceExpression);
            else
                return HandleCustomExpression(expression);
        }
        /// <summary>
        /// This method is virtual, unlike the abstract On* methods, so subclasses may keep the
        /// default(T) result for null input. That result is null for reference types such as
        /// ILiteralExpression.
        /// </summary>
        protected virtual T HandleNullExpression() => default(T);
        /// <summary>
        /// Runs the same dispatch and drops the T result, so callers holding only an
        /// IExpressionHandler can drive any subclass.
        /// </summary>
        void IExpressionHandler.HandleExpression(IExpression expression) => HandleExpression(expression);
    }
}

/*
 * Routes a type node to a per-kind method, with the same shape as the statement handlers. Null
 * goes to HandleNullType, eleven interfaces are tested in a fixed order with the first match
 * winning, and anything unmatched reaches HandleCustomType. TypeHandler<T> returns a T from each
 * handler, while TypeHandler returns nothing. Constraint kinds and custom modifiers are dispatched
 * alongside ordinary types, so a subclass that walks type signatures has to override handlers for
 * them as well.
 */
namespace Pimp.CodeDom.Analysis
{
    /// <summary>
    /// Value-returning base: a subclass overrides all eleven On methods and HandleCustomType, and
    /// may override HandleNullType. Through ITypeHandler the same dispatch runs, but the result is
    /// dropped.
    /// </summary>
    public abstract class TypeHandler<T> : ITypeHandler
    {
        protected abstract T HandleCustomType(IType type);
        protected abstract T OnArrayType(IArrayType type);
        protected abstract T OnDefaultConstructorConstraint(IDefaultConstructorConstraint type);
        protected abstract T OnFunctionPointer(IFunctionPointer type);
        protected abstract T OnGenericArgument(IGenericArgument type);
        protected abstract T OnOptionalModifier(IOptionalModifier type);
        protected abstract T OnPointerType(IPointerType type);
        protected abstract T OnReferenceType(IReferenceType type);
        protected abstract T OnReferenceTypeConstraint(IReferenceTypeConstraint type);
        protected abstract T OnRequiredModifier(IRequiredModifier type);
        protected abstract T OnTypeReference(ITypeReference type);
        protected abstract T OnValueTypeConstraint(IValueTypeConstraint type);
        /// <summary>
        /// Tests run top to bottom and return on the first hit, so earlier tests outrank later
        /// ones. An object implementing both IArrayType and ITypeReference goes to OnArrayType. A
        /// type matching none of the eleven interfaces costs eleven failed tests before
        /// HandleCustomType runs.
        /// </summary>
        public T HandleType(IType type)
        {
            // Without this check every as-cast would give null, and the call would end in
            // HandleCustomType with a null argument. Instead HandleNullType's value is returned,
            // which is default(T) unless overridden.
            if(type == null)
                return HandleNullType();
            IArrayType result_array = type as IArrayType;
            if(result_array != null)
                return OnArrayType(result_array);
            IDefaultConstructorConstraint result_defaultconstructorconstraint = type as IDefaultConstructorConstraint;
            if(result_defaultconstructorconstraint != null)
                return OnDefaultConstructorConstraint(result_defaultconstructorconstraint);
            IFunctionPointer result_functionpointer = type as IFunctionPointer;
            if(result_functionpointer != null)
                return OnFunctionPointer(result_functionpointer);
            // IGenericArgument does not derive from IType, so this branch is taken only by an
            // object that implements both interfaces.
            IGenericArgument result_genericargument = type as IGenericArgument;
            if(result_genericargument != null)
                return OnGenericArgument(result_genericargument);
            IOptionalModifier result_optionalmodifier = type as IOptionalModifier;
            if(result_optionalmodifier != null)
                return OnOptionalModifier(result_optionalmodifier);
            IPointerType result_pointer = type as IPointerType;
            if(result_pointer != null)
                return OnPointerType(result_pointer);
            IReferenceType result_reference = type as IReferenceType;
            if(result_reference != null)
                return OnReferenceType(result_reference);
            IReferenceTypeConstraint result_referencetypeconstraint = type as IReferenceTypeConstraint;
            if(result_referencetypeconstraint != null)
                return OnReferenceTypeConstraint(result_referencetypeconstraint);
            IRequiredModifier result_requiredmodifier = type as IRequiredModifier;
            if(result_requiredmodifier != null)
                return OnRequiredModifier(result_requiredmodifier);
            ITypeReference result_typereference = type as ITypeReference;
            if(result_typereference != null)
                return OnTypeReference(result_typereference);
            IValueTypeConstraint result_valuetypeconstraint = type as IValueTypeConstraint;
            if(result_valuetypeconstraint != null)
                return OnValueTypeConstraint(result_valuetypeconstraint);
            // Reached when all eleven tests fail. A new type interface needs an abstract method
            // and a test added in both classes, placed according to its intended precedence.
            return HandleCustomType(type);
        }
        /// <summary>
        /// Virtual default for null: returns default(T), for example null for a reference T or
        /// false for bool.
        /// </summary>
        protected virtual T HandleNullType()
        {
            return default(T);
        }
        /// <summary>
        /// Explicit interface implementation that forwards to the typed method and discards its T
        /// result, so callers going through ITypeHandler cannot read it.
        /// </summary>
        void ITypeHandler.HandleType(IType type)
        {
            HandleType(type);
        }
    }

    /// <summary>
    /// Void twin of TypeHandler&lt;T&gt;, with an identical test order and identical null and
    /// fallback routing, but handlers that return nothing. Its public HandleType satisfies
    /// ITypeHandler directly.
    /// </summary>
    public abstract class TypeHandler : ITypeHandler
    {
        protected abstract void HandleCustomType(IType type);
        protected abstract void OnArrayType(IArrayType type);
        protected abstract void OnDefaultConstructorConstraint(IDefaultConstructorConstraint type);
        protected abstract void OnFunctionPointer(IFunctionPointer type);
        protected abstract void OnGenericArgument(IGenericArgument type);
        protected abstract void OnOptionalModifier(IOptionalModifier type);
        protected abstract void OnPointerType(IPointerType type);
        protected abstract void OnReferenceType(IReferenceType type);
        protected abstract void OnReferenceTypeConstraint(IReferenceTypeConstraint type);
        protected abstract void OnRequiredModifier(IRequiredModifier type);
        protected abstract void OnTypeReference(ITypeReference type);
        protected abstract void OnValueTypeConstraint(IValueTypeConstraint type);
        /// <summary>
        /// Each branch runs one handler and returns, so at most one handler fires per call, even
        /// for an object implementing several tested interfaces.
        /// </summary>
        public void HandleType(IType type)
        {
            if(type == null)
            {
                HandleNullType();
                return;
            }

            IArrayType result_array = type as IArrayType;
            if(result_array != null)
            {
                OnArrayType(result_array);
                return;
            }
            IDefaultConstructorConstraint result_defaultconstructorconstraint = type as IDefaultConstructorConstraint;
            if(result_defaultconstructorconstraint != null)
            {
                OnDefaultConstructorConstraint(result_defaultconstructorconstraint);
                return;
            }
            IFunctionPointer result_functionpointer = type as IFunctionPointer;
            if(result_functionpointer != null)
            {
                OnFunctionPointer(result_functionpointer);
                return;
            }
            IGenericArgument result_genericargument = type as IGenericArgument;
            if(result_genericargument != null)
            {
                OnGenericArgument(result_genericargument);
                return;
            }
            IOptionalModifier result_optionalmodifier = type as IOptionalModifier;
            if(result_optionalmodifier != null)
            {
                OnOptionalModifier(result_optionalmodifier);
                return;
            }
            IPointerType result_pointer = type as IPointerType;
            if(result_pointer != null)
            {
                OnPointerType(result_pointer);
                return;
            }
            IReferenceType result_reference = type as IReferenceType;
            if(result_reference != null)
            {
                OnReferenceType(result_reference);
                return;
            }
            IReferenceTypeConstraint result_referencetypeconstraint = type as IReferenceTypeConstraint;
            if(result_referencetypeconstraint != null)
            {
                OnReferenceTypeConstraint(result_referencetypeconstraint);
                return;
            }
            IRequiredModifier result_requiredmodifier = type as IRequiredModifier;
            if(result_requiredmodifier != null)
            {
                OnRequiredModifier(result_requiredmodifier);
                return;
            }
            ITypeReference result_typereference = type as ITypeReference;
            if(result_typereference != null)
            {
                OnTypeReference(result_typereference);
                return;
            }
            IValueTypeConstraint result_valuetypeconstraint = type as IValueTypeConstraint;
            if(result_valuetypeconstraint != null)
            {
                OnValueTypeConstraint(result_valuetypeconstraint);
                return;
            }
            HandleCustomType(type);
        }
        /// <summary>
        /// No-op by default, so a null type is skipped silently unless a subclass overrides this.
        /// </summary>
        protected virtual void HandleNullType()
        {
        }
    }
}

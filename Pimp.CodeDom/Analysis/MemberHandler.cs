namespace Pimp.CodeDom.Analysis
{
    /// <summary>
    /// Handles <see cref="IMemberReference"/>s.
    /// </summary>
    /// <typeparam name="T">
    /// May be <see langword="void"/>; otherwise the result type of the derived class.
    /// </typeparam>
    public abstract class MemberHandler<T> : IMemberHandler
    {
        /// <summary>
        /// Handlers custom <see cref="IMemberReference"/> instances.
        /// </summary>
        protected abstract T HandleCustomMember(IMemberReference member);

        /// <summary>
        /// Handles <see cref="IEventDeclaration"/> instances.
        /// </summary>
        protected abstract T OnEventDeclaration(IEventDeclaration member);

        /// <summary>
        /// Handles <see cref="IFieldDeclaration"/> instances.
        /// </summary>
        protected abstract T OnFieldDeclaration(IFieldDeclaration member);

        /// <summary>
        /// Handles <see cref="IMethodDeclaration"/> instances.
        /// </summary>
        protected abstract T OnMethodDeclaration(IMethodDeclaration member);

        /// <summary>
        /// Handles <see cref="IPropertyDeclaration"/> instances.
        /// </summary>
        protected abstract T OnPropertyDeclaration(IPropertyDeclaration member);

        /// <summary>
        /// Handles <see cref="IEventReference"/> instances.
        /// </summary>
        protected abstract T OnEventReference(IEventReference member);

        /// <summary>
        /// Handles <see cref="IFieldReference"/> instances.
        /// </summary>
        protected abstract T OnFieldReference(IFieldReference member);

        /// <summary>
        /// Handles <see cref="IMethodReference"/> instances.
        /// </summary>
        protected abstract T OnMethodReference(IMethodReference member);

        /// <summary>
        /// Handles <see cref="IPropertyReference"/> instances.
        /// </summary>
        protected abstract T OnPropertyReference(IPropertyReference member);

        /// <summary>
        /// Calls the appropriate handler method and returns the <see cref="IMemberReference"/>, if appropriate.
        /// </summary>
        public T HandleMember(IMemberReference member)
        {
            // A null member goes to HandleNullMember, which returns default(T) unless overridden.
            if (member == null)
                return HandleNullMember();

            // Declarations are tested before references, so an object that implements both a
            // declaration and a reference interface goes to the declaration handler. The earlier
            // tests take precedence over later ones.
            var eventDecl = member as IEventDeclaration;
            if (eventDecl != null)
                return OnEventDeclaration(eventDecl);

            var fieldDecl = member as IFieldDeclaration;
            if (fieldDecl != null)
                return OnFieldDeclaration(fieldDecl);

            var methodDecl = member as IMethodDeclaration;
            if (methodDecl != null)
                return OnMethodDeclaration(methodDecl);

            var propertyDecl = member as IPropertyDeclaration;
            if (propertyDecl != null)
                return OnPropertyDeclaration(propertyDecl);

            var eventRef = member as IEventReference;
            if (eventRef != null)
                return OnEventReference(eventRef);

            var fieldRef = member as IFieldReference;
            if (fieldRef != null)
                return OnFieldReference(fieldRef);

            var methodRef = member as IMethodReference;
            if (methodRef != null)
                return OnMethodReference(methodRef);

            var propertyRef = member as IPropertyReference;
            if (propertyRef != null)
                return OnPropertyReference(propertyRef);

            // Reached only when none of the known interfaces match.
            return HandleCustomMember(member);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IMemberReference"/> instances.
        /// </summary>
        protected virtual T HandleNullMember()
        {
            return default(T);
        }

        /// <inherit-doc />
        void IMemberHandler.HandleMember(IMemberReference member)
        {
            // The non-generic interface call throws the result away.
            HandleMember(member);
        }
    }

    /// <summary>
    /// Handles <see cref="IMemberReference"/>s.
    /// </summary>
    public abstract class MemberHandler : IMemberHandler
    {
        /// <summary>
        /// Handlers custom <see cref="IMemberReference"/> instances.
        /// </summary>
        protected abstract void HandleCustomMember(IMemberReference member);

        /// <summary>
        /// Handles <see cref="IEventDeclaration"/> instances.
        /// </summary>
        protected abstract void OnEventDeclaration(IEventDeclaration member);

        /// <summary>
        /// Handles <see cref="IFieldDeclaration"/> instances.
        /// </summary>
        protected abstract void OnFieldDeclaration(IFieldDeclaration member);

        /// <summary>
        /// Handles <see cref="IMethodDeclaration"/> instances.
        /// </summary>
        protected abstract void OnMethodDeclaration(IMethodDeclaration member);

        /// <summary>
        /// Handles <see cref="IPropertyDeclaration"/> instances.
        /// </summary>
        protected abstract void OnPropertyDeclaration(IPropertyDeclaration member);

        /// <summary>
        /// Handles <see cref="IEventReference"/> instances.
        /// </summary>
        protected abstract void OnEventReference(IEventReference member);

        /// <summary>
        /// Handles <see cref="IFieldReference"/> instances.
        /// </summary>
        protected abstract void OnFieldReference(IFieldReference member);

        /// <summary>
        /// Handles <see cref="IMethodReference"/> instances.
        /// </summary>
        protected abstract void OnMethodReference(IMethodReference member);

        /// <summary>
        /// Handles <see cref="IPropertyReference"/> instances.
        /// </summary>
        protected abstract void OnPropertyReference(IPropertyReference member);

        /// <summary>
        /// Calls the appropriate handler method.
        /// </summary>
        public void HandleMember(IMemberReference member)
        {
            // Same dispatch order as the generic version: null, then declarations, then
            // references, then custom.
            if (member == null)
            {
                HandleNullMember();
                return;
            }

            // A declaration is checked before a reference, so an object implementing both is
            // handled as a declaration.
            var eventDecl = member as IEventDeclaration;
            if (eventDecl != null)
            {
                OnEventDeclaration(eventDecl);
                return;
            }

            var fieldDecl = member as IFieldDeclaration;
            if (fieldDecl != null)
            {
                OnFieldDeclaration(fieldDecl);
                return;
            }

            var methodDecl = member as IMethodDeclaration;
            if (methodDecl != null)
            {
                OnMethodDeclaration(methodDecl);
                return;
            }

            var propertyDecl = member as IPropertyDeclaration;
            if (propertyDecl != null)
            {
                OnPropertyDeclaration(propertyDecl);
                return;
            }

            var eventRef = member as IEventReference;
            if (eventRef != null)
            {
                OnEventReference(eventRef);
                return;
            }

            var fieldRef = member as IFieldReference;
            if (fieldRef != null)
            {
                OnFieldReference(fieldRef);
                return;
            }

            var methodRef = member as IMethodReference;
            if (methodRef != null)
            {
                OnMethodReference(methodRef);
                return;
            }

            var propertyRef = member as IPropertyReference;
            if (propertyRef != null)
            {
                OnPropertyReference(propertyRef);
                return;
            }

            // Called only for members matching none of the eight known interfaces.
            HandleCustomMember(member);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IMemberReference"/> instances.
        /// </summary>
        protected virtual void HandleNullMember()
        {
        }
    }
}

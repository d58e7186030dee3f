namespace Pimp.CodeDom.Analysis
{
    /// <summary>
    /// Handles <see cref="IQueryBody"/> instances.
    /// </summary>
    /// <typeparam name="T">
    /// May be <see langword="void"/>; otherwise the result type of the derived class.
    /// </typeparam>
    public abstract class QueryHandler<T> : IQueryHandler
    {
        /// <summary>
        /// Handles custom <see cref="IQueryClause"/> instances.
        /// </summary>
        protected abstract T HandleCustomQueryClause(IQueryClause clause);

        /// <summary>
        /// Handles custom <see cref="IQueryOperation"/> instances.
        /// </summary>
        protected abstract T HandleCustomQueryOperation(IQueryOperation operation);

        /// <summary>
        /// Handles <see cref="IQueryBody"/> instances.
        /// </summary>
        protected abstract T OnQueryBody(IQueryBody body);

        /// <summary>
        /// Handles <see cref="IQueryContinuation"/> instances.
        /// </summary>
        protected abstract T OnQueryContinuation(IQueryContinuation continuation);

        /// <summary>
        /// Handles <see cref="IFromClause"/> instances.
        /// </summary>
        protected abstract T OnFromClause(IFromClause clause);

        /// <summary>
        /// Handles <see cref="IJoinClause"/> instances.
        /// </summary>
        protected abstract T OnJoinClause(IJoinClause clause);

        /// <summary>
        /// Handles <see cref="ILetClause"/> instances.
        /// </summary>
        protected abstract T OnLetClause(ILetClause clause);

        /// <summary>
        /// Handles <see cref="IOrderClause"/> instances.
        /// </summary>
        protected abstract T OnOrderClause(IOrderClause clause);

        /// <summary>
        /// Handles <see cref="IWhereClause"/> instances.
        /// </summary>
        protected abstract T OnWhereClause(IWhereClause clause);

        /// <summary>
        /// Handles <see cref="IGroupOperation"/> instances.
        /// </summary>
        protected abstract T OnGroupOperation(IGroupOperation operation);

        /// <summary>
        /// Handles <see cref="ISelectOperation"/> instances.
        /// </summary>
        protected abstract T OnSelectOperation(ISelectOperation operation);

        /// <summary>
        /// Calls the appropriate handler method and returns the <see cref="IQueryBody"/>, if appropriate.
        /// </summary>
        public T HandleQueryBody(IQueryBody body)
        {
            // Bodies and continuations have no subtypes to dispatch on; only null is checked for
            // them.
            if (body == null)
                return HandleNullQueryBody();

            return OnQueryBody(body);
        }

        /// <summary>
        /// Calls the appropriate handler method and returns the <see cref="IQueryClause"/>, if appropriate.
        /// </summary>
        public T HandleQueryClause(IQueryClause clause)
        {
            if (clause == null)
                return HandleNullQueryClause();

            // Clause tests run in a fixed order, so an object implementing more than one clause
            // interface goes to the first one that matches.
            var fromClause = clause as IFromClause;
            if (fromClause != null)
                return OnFromClause(fromClause);

            var joinClause = clause as IJoinClause;
            if (joinClause != null)
                return OnJoinClause(joinClause);

            var letClause = clause as ILetClause;
            if (letClause != null)
                return OnLetClause(letClause);

            var orderClause = clause as IOrderClause;
            if (orderClause != null)
                return OnOrderClause(orderClause);

            var whereClause = clause as IWhereClause;
            if (whereClause != null)
                return OnWhereClause(whereClause);

            // Any clause type not listed above goes to the custom handler.
            return HandleCustomQueryClause(clause);
        }

        /// <summary>
        /// Calls the appropriate handler method and returns the <see cref="IQueryContinuation"/>, if appropriate.
        /// </summary>
        public T HandleQueryContinuation(IQueryContinuation continuation)
        {
            if (continuation == null)
                return HandleNullQueryContinuation();

            return OnQueryContinuation(continuation);
        }

        /// <summary>
        /// Calls the appropriate handler method and returns the <see cref="IQueryOperation"/>, if appropriate.
        /// </summary>
        public T HandleQueryOperation(IQueryOperation operation)
        {
            // The group test comes before the select test, so an object implementing both is
            // handled as a group.
            if (operation == null)
                return HandleNullQueryOperation();

            var groupOperation = operation as IGroupOperation;
            if (groupOperation != null)
                return OnGroupOperation(groupOperation);

            var selectOperation = operation as ISelectOperation;
            if (selectOperation != null)
                return this.OnSelectOperation(selectOperation);

            return HandleCustomQueryOperation(operation);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryBody"/> instances.
        /// </summary>
        protected virtual T HandleNullQueryBody()
        {
            // The null handlers return default(T): null for reference types, and false or zero for
            // value types.
            return default(T);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryClause"/> instances.
        /// </summary>
        protected virtual T HandleNullQueryClause()
        {
            return default(T);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryContinuation"/> instances.
        /// </summary>
        protected virtual T HandleNullQueryContinuation()
        {
            return default(T);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryOperation"/> instances.
        /// </summary>
        protected virtual T HandleNullQueryOperation()
        {
            return default(T);
        }

        /// <inherit-doc />
        void IQueryHandler.HandleQueryBody(IQueryBody body)
        {
            // The explicit interface members call the typed versions and drop their results.
            HandleQueryBody(body);
        }

        /// <inherit-doc />
        void IQueryHandler.HandleQueryClause(IQueryClause clause)
        {
            HandleQueryClause(clause);
        }

        /// <inherit-doc />
        void IQueryHandler.HandleQueryContinuation(IQueryContinuation continuation)
        {
            HandleQueryContinuation(continuation);
        }

        /// <inherit-doc />
        void IQueryHandler.HandleQueryOperation(IQueryOperation operation)
        {
            HandleQueryOperation(operation);
        }
    }

    /// <summary>
    /// Handles <see cref="IQueryBody"/> instances.
    /// </summary>
    public abstract class QueryHandler : IQueryHandler
    {
        /// <summary>
        /// Handles custom <see cref="IQueryClause"/> instances.
        /// </summary>
        protected abstract void HandleCustomQueryClause(IQueryClause clause);

        /// <summary>
        /// Handles custom <see cref="IQueryOperation"/> instances.
        /// </summary>
        protected abstract void HandleCustomQueryOperation(IQueryOperation operation);

        /// <summary>
        /// Handles <see cref="IQueryBody"/> instances.
        /// </summary>
        protected abstract void OnQueryBody(IQueryBody body);

        /// <summary>
        /// Handles <see cref="IQueryContinuation"/> instances.
        /// </summary>
        protected abstract void OnQueryContinuation(IQueryContinuation continuation);

        /// <summary>
        /// Handles <see cref="IFromClause"/> instances.
        /// </summary>
        protected abstract void OnFromClause(IFromClause clause);

        /// <summary>
        /// Handles <see cref="IJoinClause"/> instances.
        /// </summary>
        protected abstract void OnJoinClause(IJoinClause clause);

        /// <summary>
        /// Handles <see cref="ILetClause"/> instances.
        /// </summary>
        protected abstract void OnLetClause(ILetClause clause);

        /// <summary>
        /// Handles <see cref="IOrderClause"/> instances.
        /// </summary>
        protected abstract void OnOrderClause(IOrderClause clause);

        /// <summary>
        /// Handles <see cref="IWhereClause"/> instances.
        /// </summary>
        protected abstract void OnWhereClause(IWhereClause clause);

        /// <summary>
        /// Handles <see cref="IGroupOperation"/> instances.
        /// </summary>
        protected abstract void OnGroupOperation(IGroupOperation operation);

        /// <summary>
        /// Handles <see cref="ISelectOperation"/> instances.
        /// </summary>
        protected abstract void OnSelectOperation(ISelectOperation operation);

        /// <summary>
        /// Calls the appropriate handler method.
        /// </summary>
        public void HandleQueryBody(IQueryBody body)
        {
            // Follows the same dispatch order as the generic QueryHandler, with no results
            // returned.
            if (body == null)
            {
                HandleNullQueryBody();
                return;
            }

            OnQueryBody(body);
        }

        /// <summary>
        /// Calls the appropriate handler method.
        /// </summary>
        public void HandleQueryClause(IQueryClause clause)
        {
            if (clause == null)
            {
                HandleNullQueryClause();
                return;
            }

            // First match wins, in the order from, join, let, order, where.
            var fromClause = clause as IFromClause;
            if (fromClause != null)
            {
                OnFromClause(fromClause);
                return;
            }

            var joinClause = clause as IJoinClause;
            if (joinClause != null)
            {
                OnJoinClause(joinClause);
                return;
            }

            var letClause = clause as ILetClause;
            if (letClause != null)
            {
                OnLetClause(letClause);
                return;
            }

            var orderClause = clause as IOrderClause;
            if (orderClause != null)
            {
                OnOrderClause(orderClause);
                return;
            }

            var whereClause = clause as IWhereClause;
            if (whereClause != null)
            {
                OnWhereClause(whereClause);
                return;
            }

            HandleCustomQueryClause(clause);
        }

        /// <summary>
        /// Calls the appropriate handler method.
        /// </summary>
        public void HandleQueryContinuation(IQueryContinuation continuation)
        {
            if (continuation == null)
            {
                HandleNullQueryContinuation();
                return;
            }

            OnQueryContinuation(continuation);
        }

        /// <summary>
        /// Calls the appropriate handler method.
        /// </summary>
        public void HandleQueryOperation(IQueryOperation operation)
        {
            if (operation == null)
            {
                HandleNullQueryOperation();
                return;
            }

            // Group is tested before select; everything else goes to HandleCustomQueryOperation.
            var groupOperation = operation as IGroupOperation;
            if (groupOperation != null)
            {
                OnGroupOperation(groupOperation);
                return;
            }

            var selectOperation = operation as ISelectOperation;
            if (selectOperation != null)
            {
                this.OnSelectOperation(selectOperation);
                return;
            }

            HandleCustomQueryOperation(operation);
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryBody"/> instances.
        /// </summary>
        protected virtual void HandleNullQueryBody()
        {
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryClause"/> instances.
        /// </summary>
        protected virtual void HandleNullQueryClause()
        {
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryContinuation"/> instances.
        /// </summary>
        protected virtual void HandleNullQueryContinuation()
        {
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IQueryOperation"/> instances.
        /// </summary>
        protected virtual void HandleNullQueryOperation()
        {
        }
    }
}

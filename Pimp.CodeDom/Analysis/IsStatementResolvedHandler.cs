namespace Pimp.CodeDom.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An <see cref="StatementHandler{TResult}"/> that determines whether a statement has been resolved.
    /// </summary>
    public class IsStatementResolvedHandler : StatementHandler<bool>
    {
        /// <summary>
        /// Registered handlers in registration order, one entry per exact type key; re-registering
        /// the same type replaces the entry in place rather than adding a second one.
        /// </summary>
        private static List<KeyValuePair<Type, Func<IStatement, bool>>> _customStatementHandlers;
        /// <summary>
        /// Cache from a concrete statement type to the handler chosen for it; a cached null means
        /// no handler matched, and the next lookup searches again.
        /// </summary>
        private static Dictionary<Type, Func<IStatement, bool>> _statementHandlerMap;

        /// <summary>
        /// Static constructor for <see cref="IsStatementResolvedHandler"/>
        /// </summary>
        static IsStatementResolvedHandler()
        {
            // Both collections are static, so registrations and cached choices are shared by every
            // instance and every analyzer.
            _customStatementHandlers = new List<KeyValuePair<Type, Func<IStatement, bool>>>();
            _statementHandlerMap = new Dictionary<Type, Func<IStatement, bool>>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsStatementResolvedHandler"/> class.
        /// </summary>
        /// <param name="analyzer">
        /// The <see cref="IsResolvedAnalyzer"/> owning this instance.
        /// </param>
        public IsStatementResolvedHandler(IsResolvedAnalyzer analyzer)
        {
            this.Analyzer = analyzer;
        }

        /// <summary>
        /// Gets the <see cref="IsResolvedAnalyzer"/> owning this instance.
        /// </summary>
        public IsResolvedAnalyzer Analyzer { get; private set; }

        /// <summary>
        /// Invokes <see cref="IsTypeResolvedHandler.HandleType"/> on <see cref="Analyzer"/>'s <see cref="IsResolvedAnalyzer.TypeHandler"/>.
        /// </summary>
        /// <param name="type">
        /// The <see cref="IType"/> to handle.
        /// </param>
        /// <returns>
        /// A value indicating whether the type has been resolved.
        /// </returns>
        private bool HandleType(IType type)
        {
            return this.Analyzer.TypeHandler.HandleType(type);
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
            // The double cast through object lets the generic handler be stored under the
            // non-generic signature; if the statement passed in is not a T, the cast throws
            // InvalidCastException when the handler runs.
            RegisterCustomExpressionHandler(
                typeof(T),
                (IStatement expression) => handler((T)(object)expression));
        }

        /// <summary>
        /// Registers a handler method.
        /// </summary>
        /// <param name="expressionType">
        /// The <see cref="IExpression"/> type to handle.
        /// </param>
        /// <param name="handler">
        /// The method to call when <paramref name="expressionType"/> is handled.
        /// </param>
        private static void RegisterCustomExpressionHandler(Type expressionType, Func<IStatement, bool> handler)
        {
            // Matches on reference equality of Type objects, so a handler is replaced only for
            // exactly the same type, never for a base or derived type.
            int index =
                _customStatementHandlers.FindIndex(
                    h => (object)h.Key == expressionType);

            if (index != -1)
            {
                _customStatementHandlers[index] =
                    new KeyValuePair<Type, Func<IStatement, bool>>(
                        expressionType,
                        handler);
            }
            else
            {
                _customStatementHandlers.Add(
                    new KeyValuePair<Type, Func<IStatement, bool>>(
                        expressionType,
                        handler));
            }

            // Any cached choice for a type that the new key can handle may now be out of date, so
            // those entries are dropped and chosen again on next use. ToArray copies them first
            // because removing from the dictionary while enumerating it would throw.
            foreach (var pair in
                _statementHandlerMap.Where(p => expressionType.IsAssignableFrom(p.Key)).ToArray())
            {
                _statementHandlerMap.Remove(pair.Key);
            }
        }

        /// <summary>
        /// Handlers <see langword="null"/> <see cref="IStatement"/> instances.
        /// </summary>
        protected override bool HandleNullStatement()
        {
            // A missing statement, such as an absent Else branch or Finally block, counts as
            // resolved, so optional parts never fail the check.
            return true;
        }

        /// <summary>
        /// Handlers custom <see cref="IStatement"/> instances.
        /// </summary>
        /// <remarks>
        /// Searches for a matching statement type, caching the result afterward.
        /// </remarks>
        protected override bool HandleCustomStatement(IStatement statement)
        {
            Type statementType = statement.GetType();

            Func<IStatement, bool> handler;
            // A cached null is treated like a miss, so a handler registered later can still be
            // found for that type.
            if (!_statementHandlerMap.TryGetValue(statementType, out handler) || handler == null)
            {
                // Only keys the runtime type can be assigned to take part. The comparer sorts the
                // most derived of them first, so it wins: for a statement of class C with handlers
                // for IStatement and C, the C handler is chosen. When there is no match,
                // FirstOrDefault gives a default pair whose Value is null.
                handler =
                    _customStatementHandlers.Where(p => p.Key.IsAssignableFrom(statementType))
                    .OrderBy(p => p.Key, new BestHandler(statementType)).FirstOrDefault().Value;

                // The result is cached even when it is null.
                _statementHandlerMap[statementType] = handler;
            }

            if (handler == null)
            {
                // Statements with no registered handler are never treated as resolved; they raise
                // an error instead.
                throw new NotSupportedException("No handler is registered for this statement type.");
            }

            return handler(statement);
        }

        /// <summary>
        /// Handles <see cref="IAttachEventStatement"/> instances.
        /// </summary>
        protected override bool OnAttachEventStatement(IAttachEventStatement statement)
        {
            // The && short-circuits, so the listener is not inspected once the event is found
            // unresolved.
            return this.HandleExpression(statement.Event) && this.HandleExpression(statement.Listener);
        }

        /// <summary>
        /// Handles <see cref="IBlockStatement"/> instances.
        /// </summary>
        protected override bool OnBlockStatement(IBlockStatement statement)
        {
            // All stops at the first unresolved statement, and an empty block counts as resolved.
            return statement.Statements.All(stmt => this.HandleStatement(stmt));
        }

        /// <summary>
        /// Handles <see cref="IBreakStatement"/> instances.
        /// </summary>
        protected override bool OnBreakStatement(IBreakStatement statement)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="ICommentStatement"/> instances.
        /// </summary>
        protected override bool OnCommentStatement(ICommentStatement statement)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="IConditionStatement"/> instances.
        /// </summary>
        protected override bool OnConditionStatement(IConditionStatement statement)
        {
            // The Else branch may be null and still counts as resolved through
            // HandleNullStatement.
            return
                this.HandleExpression(statement.Condition)
                && this.HandleStatement(statement.Then)
                && this.HandleStatement(statement.Else);
        }

        /// <summary>
        /// Handles <see cref="IContinueStatement"/> instances.
        /// </summary>
        protected override bool OnContinueStatement(IContinueStatement statement)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="IDebugBreakStatement"/> instances.
        /// </summary>
        protected override bool OnDebugBreakStatement(IDebugBreakStatement statement)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="IDoStatement"/> instances.
        /// </summary>
        protected override bool OnDoStatement(IDoStatement statement)
        {
            return this.HandleExpression(statement.Condition) && this.HandleStatement(statement.Body);
        }

        /// <summary>
        /// Handles <see cref="IExpressionStatement"/> instances.
        /// </summary>
        protected override bool OnExpressionStatement(IExpressionStatement statement)
        {
            return this.HandleExpression(statement.Expression);
        }

        /// <summary>
        /// Handles <see cref="IFixedStatement"/> instances.
        /// </summary>
        protected override bool OnFixedStatement(IFixedStatement statement)
        {
            return this.HandleExpression(statement.Expression) && this.HandleStatement(statement.Body);
        }

        /// <summary>
        /// Handles <see cref="IForEachStatement"/> instances.
        /// </summary>
        protected override bool OnForEachStatement(IForEachStatement statement)
        {
            return this.HandleExpression(statement.Expression) && this.HandleStatement(statement.Body);
        }
        
        /// <summary>
        /// Handles <see cref="IForStatement"/> instances.
        /// </summary>
        protected override bool OnForStatement(IForStatement statement)
        {
            // Each part of a for statement may be null, and a null part counts as resolved.
            return
                this.HandleStatement(statement.Initializer)
                && this.HandleExpression(statement.Condition)
                && this.HandleStatement(statement.Increment)
                && this.HandleStatement(statement.Body);
        }

        /// <summary>
        /// Handles <see cref="IGotoStatement"/> instances.
        /// </summary>
        protected override bool OnGotoStatement(IGotoStatement statement)
        {
            return true;
        }

        /// <summary>
        /// Handles <see cref="ILabeledStatement"/> instances.
        /// </summary>
        protected override bool OnLabeledStatement(ILabeledStatement statement)
        {
            return this.HandleStatement(statement.Statement);
        }

        /// <summary>
        /// Handles <see cref="ILockStatement"/> instances.
        /// </summary>
        protected override bool OnLockStatement(ILockStatement statement)
        {
            return this.HandleExpression(statement.Expression) && this.HandleStatement(statement.Body);
        }

        /// <summary>
        /// Handles <see cref="IMemoryCopyStatement"/> instances.
        /// </summary>
        protected override bool OnMemoryCopyStatement(IMemoryCopyStatement statement)
        {
            return
                this.HandleExpression(statement.Destination)
                && this.HandleExpression(statement.Source)
                && this.HandleExpression(statement.Length);
        }

        /// <summary>
        /// Handles <see cref="IMemoryInitializeStatement"/> instances.
        /// </summary>
        protected override bool OnMemoryInitializeStatement(IMemoryInitializeStatement statement)
        {
            return
                this.HandleExpression(statement.Offset)
                && this.HandleExpression(statement.Length)
                && this.HandleExpression(statement.Value);
        }

        /// <summary>
        /// Handles <see cref="IMethodReturnStatement"/> instances.
        /// </summary>
        protected override bool OnMethodReturnStatement(IMethodReturnStatement statement)
        {
            return this.HandleExpression(statement.Expression);
        }

        /// <summary>
        /// Handles <see cref="IRemoveEventStatement"/> instances.
        /// </summary>
        protected override bool OnRemoveEventStatement(IRemoveEventStatement statement)
        {
            return this.HandleExpression(statement.Event) && this.HandleExpression(statement.Listener);
        }

        /// <summary>
        /// Handles <see cref="ISwitchStatement"/> instances.
        /// </summary>
        protected override bool OnSwitchStatement(ISwitchStatement statement)
        {
            // A switch with no cases counts as resolved if its expression does.
            return this.HandleExpression(statement.Expression) && statement.Cases.All(c => this.HandleSwitchCase(c));
        }

        /// <summary>
        /// Handles <see cref="IThrowExceptionStatement"/> instances.
        /// </summary>
        protected override bool OnThrowExceptionStatement(IThrowExceptionStatement statement)
        {
            return this.HandleExpression(statement.Expression);
        }

        /// <summary>
        /// Handles <see cref="ITryCatchFinallyStatement"/> instances.
        /// </summary>
        protected override bool OnTryCatchFinallyStatement(ITryCatchFinallyStatement statement)
        {
            // Fault and Finally are optional, and a null one passes. An empty list of catch
            // clauses also passes.
            return
                this.HandleStatement(statement.Try)
                && statement.CatchClauses.All(clause => this.HandleCatchClause(clause))
                && this.HandleStatement(statement.Fault)
                && this.HandleStatement(statement.Finally);
        }

        /// <summary>
        /// Handles <see cref="IUsingStatement"/> instances.
        /// </summary>
        protected override bool OnUsingStatement(IUsingStatement statement)
        {
            return this.HandleExpression(statement.Expression) && this.HandleStatement(statement.Body);
        }

        /// <summary>
        /// Handles <see cref="IWhileStatement"/> instances.
        /// </summary>
        protected override bool OnWhileStatement(IWhileStatement statement)
        {
            return this.HandleExpression(statement.Condition) && this.HandleStatement(statement.Body);
        }

        /// <summary>
        /// Handles <see cref="ISwitchCase"/> instances.
        /// </summary>
        private bool HandleSwitchCase(ISwitchCase c)
        {
            // Only condition cases and default cases are known; any other ISwitchCase
            // implementation throws NotSupportedException.
            IConditionCase conditionCase = c as IConditionCase;
            if (conditionCase != null)
            {
                return this.HandleConditionCase(conditionCase);
            }

            IDefaultCase defaultCase = c as IDefaultCase;
            if (defaultCase != null)
            {
                return this.HandleDefaultCase(defaultCase);
            }

            throw new NotSupportedException("Unknown switch case type.");
        }

        /// <summary>
        /// Handles <see cref="IConditionCase"/> instances.
        /// </summary>
        private bool HandleConditionCase(IConditionCase c)
        {
            return this.HandleExpression(c.Condition) && this.HandleStatement(c.Body);
        }

        /// <summary>
        /// Handles <see cref="IDefaultCase"/> instances.
        /// </summary>
        private bool HandleDefaultCase(IDefaultCase c)
        {
            return this.HandleStatement(c.Body);
        }

        /// <summary>
        /// Handles <see cref="ICatchClause"/> instances.
        /// </summary>
        private bool HandleCatchClause(ICatchClause clause)
        {
            // A catch clause with no condition passes that part through HandleExpression's null
            // handling.
            return this.HandleExpression(clause.Condition) && this.HandleStatement(clause.Body);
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
                // Orders a type that is assignable to another after that other type, so more
                // derived types sort first. Two unrelated types, or two mutually assignable types,
                // compare as equal, and OrderBy keeps them in registration order. The _type field
                // is never read by this comparison.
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
